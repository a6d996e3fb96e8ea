using System;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace PrivoLia.PayRollModel
{
    /// <summary>
    /// One employee row of the payroll listings and attendance.
    /// Each setter stores the value and raises PropertyChanged; nothing is recalculated here.
    /// </summary>
    public class EmployeeInfoListingData : INotifyPropertyChanged
    {
        public ObservableCollection<PayStructureComponentsData> _leavesDataSource = new ObservableCollection<PayStructureComponentsData>();
        public ObservableCollection<PayStructureComponentsData> _otDataSource = new ObservableCollection<PayStructureComponentsData>();

        private string accountName = string.Empty;
        private string accountNo = string.Empty;
        private string address1 = string.Empty;
        private string address2 = string.Empty;
        private long agreementTransId = 0;
        private string attendance = string.Empty;
        private DateTime attendanceDate = DateTime.Now;
        private string balance = string.Empty;
        private string balanceInCC = string.Empty;
        private string bankBranch = string.Empty;
        private string bankName = string.Empty;
        private long basicPayId = 0;
        private string bloodGroup = string.Empty;
        private CommonMstData branch = new CommonMstData();
        private string branchDetails = string.Empty;
        private CommonMstData category = new CommonMstData();
        private string city = string.Empty;
        private DateTime confirmationDate = DateTime.Now;
        private string country = string.Empty;
        private decimal credit = decimal.Zero;
        private decimal creditInCC = decimal.Zero;
        private DateTime dOB = DateTime.Now;
        private DateTime date = DateTime.Now;
        private string day1 = string.Empty;
        private string day10 = string.Empty;
        private string day11 = string.Empty;
        private string day12 = string.Empty;
        private string day13 = string.Empty;
        private string day14 = string.Empty;
        private string day15 = string.Empty;
        private string day16 = string.Empty;
        private string day17 = string.Empty;
        private string day18 = string.Empty;
        private string day19 = string.Empty;
        private string day2 = string.Empty;
        private string day20 = string.Empty;
        private string day21 = string.Empty;
        private string day22 = string.Empty;
        private string day23 = string.Empty;
        private string day24 = string.Empty;
        private string day25 = string.Empty;
        private string day26 = string.Empty;
        private string day27 = string.Empty;
        private string day28 = string.Empty;
        private string day29 = string.Empty;
        private string day3 = string.Empty;
        private string day30 = string.Empty;
        private string day31 = string.Empty;
        private string day4 = string.Empty;
        private string day5 = string.Empty;
        private string day6 = string.Empty;
        private string day7 = string.Empty;
        private string day8 = string.Empty;
        private string day9 = string.Empty;
        private decimal debit = decimal.Zero;
        private decimal debitInCC = decimal.Zero;
        private CommonMstData department = new CommonMstData();
        private CommonMstData designation = new CommonMstData();
        private long eMPLRPFId = 0;
        private long eMPPFId = 0;
        private string eSIDetails = string.Empty;
        private DateTime eSIJoiningDate = DateTime.Now;
        private string eSINo = string.Empty;
        private string eYear = string.Empty;
        private string empEmail = string.Empty;
        private long empId = 0;
        private string empType = string.Empty;
        private string employeeName = string.Empty;
        private CommonMstData executive = new CommonMstData();
        private string familyPFNo = string.Empty;
        private string fatherName = string.Empty;
        private string firstName = string.Empty;
        private CommonMstData gender = new CommonMstData();
        private string iFSCCode = string.Empty;
        private DateTime joiningDate = DateTime.Now;
        private DateTime lWFJoinDate = DateTime.Now;
        private string lastName = string.Empty;
        private string mICRCode = string.Empty;
        private string martialStatus = string.Empty;
        private int menuItemId = 0;
        private string mobileNo = string.Empty;
        private string month = string.Empty;
        private string nationality = string.Empty;
        private string noNeedESI = string.Empty;
        private string noNeedPF = string.Empty;
        private string noticePeriod = string.Empty;
        private string otherDetails = string.Empty;
        private string pANNo = string.Empty;
        private long pFId = 0;
        private DateTime pFJoinDate = DateTime.Now;
        private string pFNumber = string.Empty;
        private CommonMstData payLocation = new CommonMstData();
        private decimal payment = decimal.Zero;
        private CommonMstData periodicity = new CommonMstData();
        private string phone = string.Empty;
        private string pinCode = string.Empty;
        private string placeOfBirth = string.Empty;
        private string probationPeriod = string.Empty;
        private string remarks = string.Empty;
        private string residentialStatus = string.Empty;
        private string selectedMonth = string.Empty;
        private string spouse = string.Empty;
        private string state = string.Empty;
        private string status = string.Empty;
        private long transId = 0;
        private long uAN = 0;
        private string voucherSeriesNo = string.Empty;
        private CommonMstData voucherType = new CommonMstData();
        private int year = 0;

        public string AccountName
        {
            get { return accountName; }
            set { accountName = value; FirePropertyChanged("AccountName"); }
        }

        public string AccountNo
        {
            get { return accountNo; }
            set { accountNo = value; FirePropertyChanged("AccountNo"); }
        }

        public string Address1
        {
            get { return address1; }
            set { address1 = value; FirePropertyChanged("Address1"); }
        }

        public string Address2
        {
            get { return address2; }
            set { address2 = value; FirePropertyChanged("Address2"); }
        }

        public long AgreementTransId
        {
            get { return agreementTransId; }
            set { agreementTransId = value; FirePropertyChanged("AgreementTransId"); }
        }

        public string Attendance
        {
            get { return attendance; }
            set { attendance = value; FirePropertyChanged("Attendance"); }
        }

        public DateTime AttendanceDate
        {
            get { return attendanceDate; }
            set { attendanceDate = value; FirePropertyChanged("AttendanceDate"); }
        }

        public string Balance
        {
            get { return balance; }
            set { balance = value; FirePropertyChanged("Balance"); }
        }

        public string BalanceInCC
        {
            get { return balanceInCC; }
            set { balanceInCC = value; FirePropertyChanged("BalanceInCC"); }
        }

        public string BankBranch
        {
            get { return bankBranch; }
            set { bankBranch = value; FirePropertyChanged("BankBranch"); }
        }

        public string BankName
        {
            get { return bankName; }
            set { bankName = value; FirePropertyChanged("BankName"); }
        }

        public long BasicPayId
        {
            get { return basicPayId; }
            set { basicPayId = value; FirePropertyChanged("BasicPayId"); }
        }

        public string BloodGroup
        {
            get { return bloodGroup; }
            set { bloodGroup = value; FirePropertyChanged("BloodGroup"); }
        }

        public CommonMstData Branch
        {
            get { return branch; }
            set { branch = value; FirePropertyChanged("Branch"); }
        }

        public string BranchDetails
        {
            get { return branchDetails; }
            set { branchDetails = value; FirePropertyChanged("BranchDetails"); }
        }

        public CommonMstData Category
        {
            get { return category; }
            set { category = value; FirePropertyChanged("Category"); }
        }

        public string City
        {
            get { return city; }
            set { city = value; FirePropertyChanged("City"); }
        }

        public DateTime ConfirmationDate
        {
            get { return confirmationDate; }
            set { confirmationDate = value; FirePropertyChanged("ConfirmationDate"); }
        }

        public string Country
        {
            get { return country; }
            set { country = value; FirePropertyChanged("Country"); }
        }

        public decimal Credit
        {
            get { return credit; }
            set { credit = value; FirePropertyChanged("Credit"); }
        }

        public decimal CreditInCC
        {
            get { return creditInCC; }
            set { creditInCC = value; FirePropertyChanged("CreditInCC"); }
        }

        public DateTime DOB
        {
            get { return dOB; }
            set { dOB = value; FirePropertyChanged("DOB"); }
        }

        public DateTime Date
        {
            get { return date; }
            set { date = value; FirePropertyChanged("Date"); }
        }

        public string Day1
        {
            get { return day1; }
            set { day1 = value; FirePropertyChanged("Day1"); }
        }

        public string Day10
        {
            get { return day10; }
            set { day10 = value; FirePropertyChanged("Day10"); }
        }

        public string Day11
        {
            get { return day11; }
            set { day11 = value; FirePropertyChanged("Day11"); }
        }

        public string Day12
        {
            get { return day12; }
            set { day12 = value; FirePropertyChanged("Day12"); }
        }

        public string Day13
        {
            get { return day13; }
            set { day13 = value; FirePropertyChanged("Day13"); }
        }

        public string Day14
        {
            get { return day14; }
            set { day14 = value; FirePropertyChanged("Day14"); }
        }

        public string Day15
        {
            get { return day15; }
            set { day15 = value; FirePropertyChanged("Day15"); }
        }

        public string Day16
        {
            get { return day16; }
            set { day16 = value; FirePropertyChanged("Day16"); }
        }

        public string Day17
        {
            get { return day17; }
            set { day17 = value; FirePropertyChanged("Day17"); }
        }

        public string Day18
        {
            get { return day18; }
            set { day18 = value; FirePropertyChanged("Day18"); }
        }

        public string Day19
        {
            get { return day19; }
            set { day19 = value; FirePropertyChanged("Day19"); }
        }

        public string Day2
        {
            get { return day2; }
            set { day2 = value; FirePropertyChanged("Day2"); }
        }

        public string Day20
        {
            get { return day20; }
            set { day20 = value; FirePropertyChanged("Day20"); }
        }

        public string Day21
        {
            get { return day21; }
            set { day21 = value; FirePropertyChanged("Day21"); }
        }

        public string Day22
        {
            get { return day22; }
            set { day22 = value; FirePropertyChanged("Day22"); }
        }

        public string Day23
        {
            get { return day23; }
            set { day23 = value; FirePropertyChanged("Day23"); }
        }

        public string Day24
        {
            get { return day24; }
            set { day24 = value; FirePropertyChanged("Day24"); }
        }

        public string Day25
        {
            get { return day25; }
            set { day25 = value; FirePropertyChanged("Day25"); }
        }

        public string Day26
        {
            get { return day26; }
            set { day26 = value; FirePropertyChanged("Day26"); }
        }

        public string Day27
        {
            get { return day27; }
            set { day27 = value; FirePropertyChanged("Day27"); }
        }

        public string Day28
        {
            get { return day28; }
            set { day28 = value; FirePropertyChanged("Day28"); }
        }

        public string Day29
        {
            get { return day29; }
            set { day29 = value; FirePropertyChanged("Day29"); }
        }

        public string Day3
        {
            get { return day3; }
            set { day3 = value; FirePropertyChanged("Day3"); }
        }

        public string Day30
        {
            get { return day30; }
            set { day30 = value; FirePropertyChanged("Day30"); }
        }

        public string Day31
        {
            get { return day31; }
            set { day31 = value; FirePropertyChanged("Day31"); }
        }

        public string Day4
        {
            get { return day4; }
            set { day4 = value; FirePropertyChanged("Day4"); }
        }

        public string Day5
        {
            get { return day5; }
            set { day5 = value; FirePropertyChanged("Day5"); }
        }

        public string Day6
        {
            get { return day6; }
            set { day6 = value; FirePropertyChanged("Day6"); }
        }

        public string Day7
        {
            get { return day7; }
            set { day7 = value; FirePropertyChanged("Day7"); }
        }

        public string Day8
        {
            get { return day8; }
            set { day8 = value; FirePropertyChanged("Day8"); }
        }

        public string Day9
        {
            get { return day9; }
            set { day9 = value; FirePropertyChanged("Day9"); }
        }

        public decimal Debit
        {
            get { return debit; }
            set { debit = value; FirePropertyChanged("Debit"); }
        }

        public decimal DebitInCC
        {
            get { return debitInCC; }
            set { debitInCC = value; FirePropertyChanged("DebitInCC"); }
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

        public long EMPLRPFId
        {
            get { return eMPLRPFId; }
            set { eMPLRPFId = value; FirePropertyChanged("EMPLRPFId"); }
        }

        public long EMPPFId
        {
            get { return eMPPFId; }
            set { eMPPFId = value; FirePropertyChanged("EMPPFId"); }
        }

        public string ESIDetails
        {
            get { return eSIDetails; }
            set { eSIDetails = value; FirePropertyChanged("ESIDetails"); }
        }

        public DateTime ESIJoiningDate
        {
            get { return eSIJoiningDate; }
            set { eSIJoiningDate = value; FirePropertyChanged("ESIJoiningDate"); }
        }

        public string ESINo
        {
            get { return eSINo; }
            set { eSINo = value; FirePropertyChanged("ESINo"); }
        }

        public string EYear
        {
            get { return eYear; }
            set { eYear = value; FirePropertyChanged("EYear"); }
        }

        public string EmpEmail
        {
            get { return empEmail; }
            set { empEmail = value; FirePropertyChanged("EmpEmail"); }
        }

        public long EmpId
        {
            get { return empId; }
            set { empId = value; FirePropertyChanged("EmpId"); }
        }

        public string EmpType
        {
            get { return empType; }
            set { empType = value; FirePropertyChanged("EmpType"); }
        }

        public string EmployeeName
        {
            get { return employeeName; }
            set { employeeName = value; FirePropertyChanged("EmployeeName"); }
        }

        public CommonMstData Executive
        {
            get { return executive; }
            set { executive = value; FirePropertyChanged("Executive"); }
        }

        public string FamilyPFNo
        {
            get { return familyPFNo; }
            set { familyPFNo = value; FirePropertyChanged("FamilyPFNo"); }
        }

        public string FatherName
        {
            get { return fatherName; }
            set { fatherName = value; FirePropertyChanged("FatherName"); }
        }

        public string FirstName
        {
            get { return firstName; }
            set { firstName = value; FirePropertyChanged("FirstName"); }
        }

        public CommonMstData Gender
        {
            get { return gender; }
            set { gender = value; FirePropertyChanged("Gender"); }
        }

        public string IFSCCode
        {
            get { return iFSCCode; }
            set { iFSCCode = value; FirePropertyChanged("IFSCCode"); }
        }

        public DateTime JoiningDate
        {
            get { return joiningDate; }
            set { joiningDate = value; FirePropertyChanged("JoiningDate"); }
        }

        public DateTime LWFJoinDate
        {
            get { return lWFJoinDate; }
            set { lWFJoinDate = value; FirePropertyChanged("LWFJoinDate"); }
        }

        public string LastName
        {
            get { return lastName; }
            set { lastName = value; FirePropertyChanged("LastName"); }
        }

        public string MICRCode
        {
            get { return mICRCode; }
            set { mICRCode = value; FirePropertyChanged("MICRCode"); }
        }

        public string MartialStatus
        {
            get { return martialStatus; }
            set { martialStatus = value; FirePropertyChanged("MartialStatus"); }
        }

        public int MenuItemId
        {
            get { return menuItemId; }
            set { menuItemId = value; FirePropertyChanged("MenuItemId"); }
        }

        public string MobileNo
        {
            get { return mobileNo; }
            set { mobileNo = value; FirePropertyChanged("MobileNo"); }
        }

        public string Month
        {
            get { return month; }
            set { month = value; FirePropertyChanged("Month"); }
        }

        public string Nationality
        {
            get { return nationality; }
            set { nationality = value; FirePropertyChanged("Nationality"); }
        }

        public string NoNeedESI
        {
            get { return noNeedESI; }
            set { noNeedESI = value; FirePropertyChanged("NoNeedESI"); }
        }

        public string NoNeedPF
        {
            get { return noNeedPF; }
            set { noNeedPF = value; FirePropertyChanged("NoNeedPF"); }
        }

        public string NoticePeriod
        {
            get { return noticePeriod; }
            set { noticePeriod = value; FirePropertyChanged("NoticePeriod"); }
        }

        public string OtherDetails
        {
            get { return otherDetails; }
            set { otherDetails = value; FirePropertyChanged("OtherDetails"); }
        }

        public string PANNo
        {
            get { return pANNo; }
            set { pANNo = value; FirePropertyChanged("PANNo"); }
        }

        public long PFId
        {
            get { return pFId; }
            set { pFId = value; FirePropertyChanged("PFId"); }
        }

        public DateTime PFJoinDate
        {
            get { return pFJoinDate; }
            set { pFJoinDate = value; FirePropertyChanged("PFJoinDate"); }
        }

        public string PFNumber
        {
            get { return pFNumber; }
            set { pFNumber = value; FirePropertyChanged("PFNumber"); }
        }

        public CommonMstData PayLocation
        {
            get { return payLocation; }
            set { payLocation = value; FirePropertyChanged("PayLocation"); }
        }

        public decimal Payment
        {
            get { return payment; }
            set { payment = value; FirePropertyChanged("Payment"); }
        }

        public CommonMstData Periodicity
        {
            get { return periodicity; }
            set { periodicity = value; FirePropertyChanged("Periodicity"); }
        }

        public string Phone
        {
            get { return phone; }
            set { phone = value; FirePropertyChanged("Phone"); }
        }

        public string PinCode
        {
            get { return pinCode; }
            set { pinCode = value; FirePropertyChanged("PinCode"); }
        }

        public string PlaceOfBirth
        {
            get { return placeOfBirth; }
            set { placeOfBirth = value; FirePropertyChanged("PlaceOfBirth"); }
        }

        public string ProbationPeriod
        {
            get { return probationPeriod; }
            set { probationPeriod = value; FirePropertyChanged("ProbationPeriod"); }
        }

        public string Remarks
        {
            get { return remarks; }
            set { remarks = value; FirePropertyChanged("Remarks"); }
        }

        public string ResidentialStatus
        {
            get { return residentialStatus; }
            set { residentialStatus = value; FirePropertyChanged("ResidentialStatus"); }
        }

        public string SelectedMonth
        {
            get { return selectedMonth; }
            set { selectedMonth = value; FirePropertyChanged("SelectedMonth"); }
        }

        public string Spouse
        {
            get { return spouse; }
            set { spouse = value; FirePropertyChanged("Spouse"); }
        }

        public string State
        {
            get { return state; }
            set { state = value; FirePropertyChanged("State"); }
        }

        public string Status
        {
            get { return status; }
            set { status = value; FirePropertyChanged("Status"); }
        }

        public long TransId
        {
            get { return transId; }
            set { transId = value; FirePropertyChanged("TransId"); }
        }

        public long UAN
        {
            get { return uAN; }
            set { uAN = value; FirePropertyChanged("UAN"); }
        }

        public string VoucherSeriesNo
        {
            get { return voucherSeriesNo; }
            set { voucherSeriesNo = value; FirePropertyChanged("VoucherSeriesNo"); }
        }

        public CommonMstData VoucherType
        {
            get { return voucherType; }
            set { voucherType = value; FirePropertyChanged("VoucherType"); }
        }

        public int Year
        {
            get { return year; }
            set { year = value; FirePropertyChanged("Year"); }
        }

        // The employee report filters (EmployeeInfoReportViewModel's summary row) and the payslip's employee.
        private CommonMstData account, payYear;
        private CommonMstData headerMonth = new CommonMstData();
        private CommonMstData headerYear = new CommonMstData();
        private DateTime fromDate = DateTime.Now;
        private DateTime toDate = DateTime.Now;
        private long employeeId = 0;

        public CommonMstData Account { get { return account; } set { account = value; FirePropertyChanged("Account"); } }
        public CommonMstData PayYear { get { return payYear; } set { payYear = value; FirePropertyChanged("PayYear"); } }
        public CommonMstData HeaderMonth { get { return headerMonth; } set { headerMonth = value; FirePropertyChanged("HeaderMonth"); } }
        public CommonMstData HeaderYear { get { return headerYear; } set { headerYear = value; FirePropertyChanged("HeaderYear"); } }
        public DateTime FromDate { get { return fromDate; } set { fromDate = value; FirePropertyChanged("FromDate"); } }
        public DateTime ToDate { get { return toDate; } set { toDate = value; FirePropertyChanged("ToDate"); } }
        public string FromDateAsyyyyMMdd { get { return fromDate.ToString("yyyy-MM-dd"); } }
        public string ToDateAsyyyyMMdd { get { return toDate.ToString("yyyy-MM-dd"); } }
        public long EmployeeId { get { return employeeId; } set { employeeId = value; FirePropertyChanged("EmployeeId"); } }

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
