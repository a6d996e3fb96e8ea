using System;
using System.ComponentModel;

namespace DorriRio
{
    /// <summary>
    /// A company's licence record as the licence screens show it and send it to the central
    /// service and to dbo.SecurityAuthorization.
    /// </summary>
    public class AuthorizedData : INotifyPropertyChanged
    {
        private string machineId = string.Empty;
        public string MachineId { get { return machineId; } set { machineId = value; FirePropertyChanged("MachineId"); } }
        private string dBId = string.Empty;
        public string DBId { get { return dBId; } set { dBId = value; FirePropertyChanged("DBId"); } }
        private string dBName = string.Empty;
        public string DBName { get { return dBName; } set { dBName = value; FirePropertyChanged("DBName"); } }
        private string companyName = string.Empty;
        public string CompanyName { get { return companyName; } set { companyName = value; FirePropertyChanged("CompanyName"); } }
        private string contactPerson = string.Empty;
        public string ContactPerson { get { return contactPerson; } set { contactPerson = value; FirePropertyChanged("ContactPerson"); } }
        private string mobileNo = string.Empty;
        public string MobileNo { get { return mobileNo; } set { mobileNo = value; FirePropertyChanged("MobileNo"); } }
        private string altMobileNo = string.Empty;
        public string AltMobileNo { get { return altMobileNo; } set { altMobileNo = value; FirePropertyChanged("AltMobileNo"); } }
        private string email = string.Empty;
        public string Email { get { return email; } set { email = value; FirePropertyChanged("Email"); } }
        private string address = string.Empty;
        public string Address { get { return address; } set { address = value; FirePropertyChanged("Address"); } }
        private string remarks = string.Empty;
        public string Remarks { get { return remarks; } set { remarks = value; FirePropertyChanged("Remarks"); } }
        private string paymentDetails = string.Empty;
        public string PaymentDetails { get { return paymentDetails; } set { paymentDetails = value; FirePropertyChanged("PaymentDetails"); } }
        private string narration1 = string.Empty;
        public string Narration1 { get { return narration1; } set { narration1 = value; FirePropertyChanged("Narration1"); } }
        private string narration2 = string.Empty;
        public string Narration2 { get { return narration2; } set { narration2 = value; FirePropertyChanged("Narration2"); } }
        private string narration3 = string.Empty;
        public string Narration3 { get { return narration3; } set { narration3 = value; FirePropertyChanged("Narration3"); } }
        private EnumData module;
        public EnumData Module { get { return module; } set { module = value; FirePropertyChanged("Module"); } }
        private string moduleString = string.Empty;
        public string ModuleString { get { return moduleString; } set { moduleString = value; FirePropertyChanged("ModuleString"); } }
        private int lanUsers;
        public int LanUsers { get { return lanUsers; } set { lanUsers = value; FirePropertyChanged("LanUsers"); } }
        private string lANUsersString = string.Empty;
        public string LANUsersString { get { return lANUsersString; } set { lANUsersString = value; FirePropertyChanged("LANUsersString"); } }
        private int onlineUsers;
        public int OnlineUsers { get { return onlineUsers; } set { onlineUsers = value; FirePropertyChanged("OnlineUsers"); } }
        private string onlineUsersString = string.Empty;
        public string OnlineUsersString { get { return onlineUsersString; } set { onlineUsersString = value; FirePropertyChanged("OnlineUsersString"); } }
        private int mobileUsers;
        public int MobileUsers { get { return mobileUsers; } set { mobileUsers = value; FirePropertyChanged("MobileUsers"); } }
        private string mobileUsersString = string.Empty;
        public string MobileUsersString { get { return mobileUsersString; } set { mobileUsersString = value; FirePropertyChanged("MobileUsersString"); } }
        private decimal saleValue;
        public decimal SaleValue { get { return saleValue; } set { saleValue = value; FirePropertyChanged("SaleValue"); } }
        private decimal aMC;
        public decimal AMC { get { return aMC; } set { aMC = value; FirePropertyChanged("AMC"); } }
        private DateTime amcDate;
        public DateTime AmcDate { get { return amcDate; } set { amcDate = value; FirePropertyChanged("AmcDate"); } }
        private int graceDays;
        public int GraceDays { get { return graceDays; } set { graceDays = value; FirePropertyChanged("GraceDays"); } }
        private string authCode = string.Empty;
        public string AuthCode { get { return authCode; } set { authCode = value; FirePropertyChanged("AuthCode"); } }
        private string authDateyyyyMMdd = string.Empty;
        public string AuthDateyyyyMMdd { get { return authDateyyyyMMdd; } set { authDateyyyyMMdd = value; FirePropertyChanged("AuthDateyyyyMMdd"); } }
        private string authTime = string.Empty;
        public string AuthTime { get { return authTime; } set { authTime = value; FirePropertyChanged("AuthTime"); } }
        private string releaseNo = string.Empty;
        public string ReleaseNo { get { return releaseNo; } set { releaseNo = value; FirePropertyChanged("ReleaseNo"); } }
        private int status;
        public int Status { get { return status; } set { status = value; FirePropertyChanged("Status"); } }
        private string statusString = string.Empty;
        public string StatusString { get { return statusString; } set { statusString = value; FirePropertyChanged("StatusString"); } }
        private string licenseStatus = string.Empty;
        public string LicenseStatus { get { return licenseStatus; } set { licenseStatus = value; FirePropertyChanged("LicenseStatus"); } }
        private string licenseReIssueStatus = string.Empty;
        public string LicenseReIssueStatus { get { return licenseReIssueStatus; } set { licenseReIssueStatus = value; FirePropertyChanged("LicenseReIssueStatus"); } }
        private string licenseUpgradeStatus = string.Empty;
        public string LicenseUpgradeStatus { get { return licenseUpgradeStatus; } set { licenseUpgradeStatus = value; FirePropertyChanged("LicenseUpgradeStatus"); } }
        private long mstId;
        public long MstId { get { return mstId; } set { mstId = value; FirePropertyChanged("MstId"); } }
        private long clientId1;
        public long ClientId1 { get { return clientId1; } set { clientId1 = value; FirePropertyChanged("ClientId1"); } }
        private long branchId;
        public long BranchId { get { return branchId; } set { branchId = value; FirePropertyChanged("BranchId"); } }
        private long executiveId;
        public long ExecutiveId { get { return executiveId; } set { executiveId = value; FirePropertyChanged("ExecutiveId"); } }
        private long category;
        public long Category { get { return category; } set { category = value; FirePropertyChanged("Category"); } }
        private long salType;
        public long SalType { get { return salType; } set { salType = value; FirePropertyChanged("SalType"); } }
        private int issueType;
        public int IssueType { get { return issueType; } set { issueType = value; FirePropertyChanged("IssueType"); } }
        private DateTime issuedDate;
        public DateTime IssuedDate { get { return issuedDate; } set { issuedDate = value; FirePropertyChanged("IssuedDate"); } }
        private DateTime date;
        public DateTime Date { get { return date; } set { date = value; FirePropertyChanged("Date"); } }

        public event PropertyChangedEventHandler PropertyChanged;
        private void FirePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
