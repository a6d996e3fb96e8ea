/*
 * Holds a company's details for printing: name and code, address and contact numbers, tax and
 * registration numbers, the start and end of the accounting year, and three parallel groups of
 * bank account details numbered 1 to 3. Every settable property stores its value and raises
 * PropertyChanged with its own name through the protected FirePropertyChanged. The two read-only
 * date strings are rebuilt from the accounting-year dates on each read and raise no event of their
 * own. All strings start empty, and both dates start at the moment the object is built.
 */
using System;
using System.ComponentModel;

namespace IxneTor
{
    public class PrintableCompanyIntoData : INotifyPropertyChanged
    {
        private string companyName = string.Empty;
        /// <summary>
        /// Each date reads DateTime.Now separately when the object is built, so a fresh object
        /// holds a near-zero accounting year in local time. A caller must set both properties to
        /// give a real range, and nothing here checks that the start comes before the end.
        /// </summary>
        private DateTime accYearFromDate = DateTime.Now;
        private DateTime accYearToDate = DateTime.Now;
        private string companyCode = string.Empty;
        private string address1 = string.Empty;
        private string address2 = string.Empty;
        private string city = string.Empty;
        private string pin = string.Empty;
        private string mobileNo = string.Empty;
        private string officeNo = string.Empty;
        private string residenceNo = string.Empty;
        private string contactPerson = string.Empty;
        private string email = string.Empty;
        private string pan = string.Empty;
        private string tin = string.Empty;
        private string gst = string.Empty;
        private string cst = string.Empty;
        private string licenceNo = string.Empty;
        private string ceNo = string.Empty;
        private string ceDivision = string.Empty;


        /// <summary>
        /// Three bank-account groups with the same seven fields each; the trailing digit on every
        /// field and property name marks its group, and no code here links or validates the groups
        /// against one another.
        /// </summary>
        private string accountNo1 = string.Empty;
        private string accountName1 = string.Empty;
        private string bankName1 = string.Empty;
        private string bankBranch1 = string.Empty;
        private string ifscCode1 = string.Empty;
        private string micrCode1 = string.Empty;
        private string branchDetails1 = string.Empty;

        private string accountNo2 = string.Empty;
        private string accountName2 = string.Empty;
        private string bankName2 = string.Empty;
        private string bankBranch2 = string.Empty;
        private string ifscCode2 = string.Empty;
        private string micrCode2 = string.Empty;
        private string branchDetails2 = string.Empty;

        private string accountNo3 = string.Empty;
        private string accountName3 = string.Empty;
        private string bankName3 = string.Empty;
        private string bankBranch3 = string.Empty;
        private string ifscCode3 = string.Empty;
        private string micrCode3 = string.Empty;
        private string branchDetails3 = string.Empty;

        /// <summary>
        /// Each property passes its own name as a string literal. If a property is renamed, its
        /// literal must change with it, or listeners will be told of a name that no longer exists.
        /// </summary>
        public string AccountName1 { get { return this.accountName1; } set { this.accountName1 = value; FirePropertyChanged("AccountName1"); } }
        public string AccountNo1 { get { return this.accountNo1; } set { this.accountNo1 = value; FirePropertyChanged("AccountNo1"); } }
        public string BankName1 { get { return this.bankName1; } set { this.bankName1 = value; FirePropertyChanged("BankName1"); } }
        public string BankBranch1 { get { return this.bankBranch1; } set { this.bankBranch1 = value; FirePropertyChanged("BankBranch1"); } }
        public string IFSCCode1 { get { return this.ifscCode1; } set { this.ifscCode1 = value; FirePropertyChanged("IFSCCode1"); } }
        public string MICRCode1 { get { return this.micrCode1; } set { this.micrCode1 = value; FirePropertyChanged("MICRCode1"); } }
        public string BranchDetails1 { get { return this.branchDetails1; } set { this.branchDetails1 = value; FirePropertyChanged("BranchDetails1"); } }

        public string AccountNo2 { get { return this.accountNo2; } set { this.accountNo2 = value; FirePropertyChanged("AccountNo2"); } }
        public string AccountName2 { get { return this.accountName2; } set { this.accountName2 = value; FirePropertyChanged("AccountName2"); } }
        public string BankName2 { get { return this.bankName2; } set { this.bankName2 = value; FirePropertyChanged("BankName2"); } }
        public string BankBranch2 { get { return this.bankBranch2; } set { this.bankBranch2 = value; FirePropertyChanged("BankBranch2"); } }
        public string IFSCCode2 { get { return this.ifscCode2; } set { this.ifscCode2 = value; FirePropertyChanged("IFSCCode2"); } }
        public string MICRCode2 { get { return this.micrCode2; } set { this.micrCode2 = value; FirePropertyChanged("MICRCode2"); } }
        public string BranchDetails2 { get { return this.branchDetails2; } set { this.branchDetails2 = value; FirePropertyChanged("BranchDetails2"); } }

        public string AccountNo3 { get { return this.accountNo3; } set { this.accountNo3 = value; FirePropertyChanged("AccountNo3"); } }
        public string AccountName3 { get { return this.accountName3; } set { this.accountName3 = value; FirePropertyChanged("AccountName3"); } }
        public string BankName3 { get { return this.bankName3; } set { this.bankName3 = value; FirePropertyChanged("BankName3"); } }
        public string BankBranch3 { get { return this.bankBranch3; } set { this.bankBranch3 = value; FirePropertyChanged("BankBranch3"); } }
        public string IFSCCode3 { get { return this.ifscCode3; } set { this.ifscCode3 = value; FirePropertyChanged("IFSCCode3"); } }
        public string MICRCode3 { get { return this.micrCode3; } set { this.micrCode3 = value; FirePropertyChanged("MICRCode3"); } }
        public string BranchDetails3 { get { return this.branchDetails3; } set { this.branchDetails3 = value; FirePropertyChanged("BranchDetails3"); } }

        public string CompanyName { get { return this.companyName; } set { this.companyName = value; FirePropertyChanged("CompanyName"); } }
        /// <summary>
        /// The setter raises only "AccountingYearFromDate". DateAsyyyyMMdd below reads the same
        /// field but gets no event, so a listener that shows that string must refresh it when this
        /// name is raised.
        /// </summary>
        public DateTime AccountingYearFromDate
        {
            get { return this.accYearFromDate; }
            set
            {
                this.accYearFromDate = value;
                FirePropertyChanged("AccountingYearFromDate");
            }
        }
        /// <summary>
        /// Recomputed from accYearFromDate on every read with the format "yyyy-MM-dd": a four-digit
        /// year, then a zero-padded month and day joined by dashes, so month 4 and day 1 come out
        /// as 04 and 01. The time of day is dropped.
        /// </summary>
        public string DateAsyyyyMMdd { get { return this.accYearFromDate.ToString("yyyy-MM-dd"); } }

        /// <summary>
        /// Follows the same pattern as AccountingYearFromDate: only "AccountingYearToDate" is
        /// raised, and AccDateAsyyyyMMdd reads this field.
        /// </summary>
        public DateTime AccountingYearToDate
        {
            get { return this.accYearToDate; }
            set
            {
                this.accYearToDate = value;
                FirePropertyChanged("AccountingYearToDate");
            }
        }
        /// <summary>
        /// Uses the same format as DateAsyyyyMMdd but is built from accYearToDate, so each string
        /// follows only its own date.
        /// </summary>
        public string AccDateAsyyyyMMdd { get { return this.accYearToDate.ToString("yyyy-MM-dd"); } }

        public string CompanyCode { get { return this.companyCode; } set { this.companyCode = value; FirePropertyChanged("CompanyCode"); } }
        public string Address1 { get { return this.address1; } set { this.address1 = value; FirePropertyChanged("Address1"); } }

        public string Address2 { get { return this.address2; } set { this.address2 = value; FirePropertyChanged("Address2"); } }

        public string City { get { return this.city; } set { this.city = value; FirePropertyChanged("City"); } }
        /// <summary>
        /// PIN, the phone numbers and the tax and registration fields below are plain strings with
        /// no format check; any text, including an empty string, is stored and announced as given.
        /// </summary>
        public string PIN { get { return this.pin; } set { this.pin = value; FirePropertyChanged("PIN"); } }

        public string MobileNo { get { return this.mobileNo; } set { this.mobileNo = value; FirePropertyChanged("MobileNo"); } }

        public string OfficeNo { get { return this.officeNo; } set { this.officeNo = value; FirePropertyChanged("OfficeNo"); } }

        public string ResidenceNo { get { return this.residenceNo; } set { this.residenceNo = value; FirePropertyChanged("ResidenceNo"); } }

        public string ContactPerson { get { return this.contactPerson; } set { this.contactPerson = value; FirePropertyChanged("ContactPerson"); } }

        public string Email { get { return this.email; } set { this.email = value; FirePropertyChanged("Email"); } }

        public string PAN { get { return this.pan; } set { this.pan = value; FirePropertyChanged("PAN"); } }

        public string TIN { get { return this.tin; } set { this.tin = value; FirePropertyChanged("TIN"); } }

        public string GST { get { return this.gst; } set { this.gst = value; FirePropertyChanged("GST"); } }

        public string CST { get { return this.cst; } set { this.cst = value; FirePropertyChanged("CST"); } }

        public string LicenceNo { get { return this.licenceNo; } set { this.licenceNo = value; FirePropertyChanged("LicenceNo"); } }

        public string CENo { get { return this.ceNo; } set { this.ceNo = value; FirePropertyChanged("CENo"); } }

        public string CEDivision { get { return this.ceDivision; } set { this.ceDivision = value; FirePropertyChanged("CEDivision"); } }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Protected, so change events come only from this class's setters and those of the classes built on it. A null or empty name is
        /// dropped rather than raised, so "all properties changed" is never signalled.
        /// </summary>
        protected void FirePropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }
    }
}
