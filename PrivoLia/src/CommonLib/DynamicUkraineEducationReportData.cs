/*
 * Holds one applicant's record for an education report as bindable properties: identity and
 * contact details, tenth and twelfth exam results, passport data, the course and university
 * sought, up to four attendee names, status, documents and five formula text slots. Every property
 * is a plain stored value whose setter sends its own name through FirePropertyChanged; nothing is
 * computed, validated or cross-checked between fields. Text fields start empty and the two
 * percentages start at zero. Unlike the profitability row, the event has no default handler, so
 * notifications go out only once a listener subscribes.
 */
using System.ComponentModel;
using TalleTor.Constants;
using BrivaVio;


namespace CommonLib
{
    /// <summary>
    /// All state is independent fields, so the order in which properties are set does not matter,
    /// and each set produces exactly one notification.
    /// </summary>
    public class DynamicUkraineEducationReportData : INotifyPropertyChanged
    {
        /// <summary>
        /// Dates in this record are strings. They are stored as given, and comparing or sorting
        /// them compares text, not calendar order.
        /// </summary>
        private string date = string.Empty;
        private string submittedDate = string.Empty;
        private string voucherNo = string.Empty;
        private string refNo = string.Empty;
        /// <summary>
        /// Branch is plain text here, unlike the CommonMstData branch of the profitability row, so
        /// a null assignment is stored and announced with no replacement.
        /// </summary>
        private string branch = string.Empty;
        private string executive = string.Empty;
        private string name = string.Empty;
        /// <summary>
        /// The date of birth is also text, so any format the caller supplies is kept unchanged.
        /// </summary>
        private string dob = string.Empty;
        private string father = string.Empty;
        private string occupation = string.Empty;
        private string address1 = string.Empty;
        private string address2 = string.Empty;
        private string city = string.Empty;
        /// <summary>
        /// PIN, phone and mobile are strings, so leading zeros, spaces and symbols survive as
        /// entered.
        /// </summary>
        private string pin = string.Empty;
        private string phone = string.Empty;
        private string mobile = string.Empty;
        private string email = string.Empty;
        private string religion = string.Empty;
        private string nationality = string.Empty;
        private string reservation = string.Empty;
        /// <summary>
        /// The two percentages are the only numeric fields. There is no range check, so a value
        /// above 100 or below zero is stored and announced as given.
        /// </summary>
        private decimal tenthPercentage = decimal.Zero;
        private decimal twelthPercentage = decimal.Zero;
        /// <summary>
        /// Years of passing are text, not numbers, and are not compared with the date of birth or
        /// any other date.
        /// </summary>
        private string tenthYearofPass = string.Empty;
        private string twelthYearofPass = string.Empty;
        private string tenthCollegeName = string.Empty;
        private string twelthCollegeName = string.Empty;
        private string tenthCollegePlace = string.Empty;
        private string twelthCollegePlace = string.Empty;
        private string tenthMediumofInstruction = string.Empty;
        private string twelthMediumofInstruction = string.Empty;
        /// <summary>
        /// courseDesiredtoapply and ifOthers are separate fields; nothing clears ifOthers when the
        /// course changes.
        /// </summary>
        private string courseDesiredtoapply = string.Empty;
        private string ifOthers = string.Empty;
        private string interestedForPG = string.Empty;
        private string speciality = string.Empty;
        private string remarks = string.Empty;
        /// <summary>
        /// These yes/no-style answers are strings rather than booleans, so the allowed answers are
        /// whatever the caller writes.
        /// </summary>
        private string passportHolder = string.Empty;
        private string bankLoans = string.Empty;
        private string relativesInAbroad = string.Empty;
        private string who = string.Empty;
        /// <summary>
        /// Attendee names occupy four fixed slots; a fifth name has no field.
        /// </summary>
        private string memAttendName1 = string.Empty;
        private string memAttendName2 = string.Empty;
        private string memAttendName3 = string.Empty;
        private string memAttendName4 = string.Empty;
        private string gender = string.Empty;
        private string placeofBirth = string.Empty;
        private string nameoftheParent = string.Empty;
        private string country = string.Empty;
        private string state = string.Empty;
        private string zipCode = string.Empty;
        private string telephone = string.Empty;
        /// <summary>
        /// Passport file number and passport number are distinct fields with no link between them.
        /// </summary>
        private string passportFileNo = string.Empty;
        private string passportNumber = string.Empty;
        private string place = string.Empty;
        /// <summary>
        /// Submission, issue and expiry dates are strings, so nothing checks that expiry falls
        /// after issue.
        /// </summary>
        private string dateofSubmission = string.Empty;
        private string dateofIssue = string.Empty;
        private string dateofExpiry = string.Empty;
        private string countryforCourse = string.Empty;
        private string nameoftheUniversity = string.Empty;
        private string mediumofInstructionforCourse = string.Empty;
        /// <summary>
        /// Exam names, register numbers, boards and marks are kept separately for the tenth and
        /// twelfth levels. Marks obtained are text and are not tied to the decimal percentages.
        /// </summary>
        private string tenthNameoftheExamination = string.Empty;
        private string twelthNameoftheExamination = string.Empty;
        private string tenthRegisterNo = string.Empty;
        private string twelthRegisterNo = string.Empty;
        private string tenthBoardofEducation = string.Empty;
        private string twelthBoardofEducation = string.Empty;
        private string tenthMarksObtained = string.Empty;
        private string twelthMarksObtained = string.Empty;
        /// <summary>
        /// Documents and status are free text with no fixed set of values.
        /// </summary>
        private string documents = string.Empty;
        private string status = string.Empty;
        /// <summary>
        /// Five free-text slots matching the Formula properties of the profitability row.
        /// </summary>
        private string formula1 = string.Empty;
        private string formula2 = string.Empty;
        private string formula3 = string.Empty;
        private string formula4 = string.Empty;
        private string formula5 = string.Empty;

        /// <summary>
        /// Declared without an initializer, so the event is null until a handler subscribes.
        /// FirePropertyChanged checks for null before raising it.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// No setter compares the old and new values, so assigning the same text again still raises
        /// a notification.
        /// </summary>
        public string Documents
        {
            get { return this.documents; }
            set
            {
                this.documents = value;
                this.FirePropertyChanged("Documents");
            }
        }

        public string Status
        {
            get { return this.status; }
            set
            {
                this.status = value;
                this.FirePropertyChanged("Status");
            }
        }

        /// <summary>
        /// Date, SubmittedDate and DateofSubmission are three independent fields; setting one does
        /// not update the others.
        /// </summary>
        public string Date
        {
            get { return this.date; }
            set
            {
                this.date = value;
                this.FirePropertyChanged("Date");
            }
        }

        public string SubmittedDate
        {
            get { return this.submittedDate; }
            set
            {
                this.submittedDate = value;
                this.FirePropertyChanged("SubmittedDate");
            }
        }

        public string VoucherNo
        {
            get { return this.voucherNo; }
            set
            {
                this.voucherNo = value;
                this.FirePropertyChanged("VoucherNo");
            }
        }
        
        /// <summary>
        /// Gender is free text with no fixed set of values.
        /// </summary>
        public string Gender
        {
            get { return this.gender; }
            set
            {
                this.gender = value;
                this.FirePropertyChanged("Gender");
            }
        }

        public string RefNo
        {
            get { return this.refNo; }
            set
            {
                this.refNo = value;
                this.FirePropertyChanged("RefNo");
            }
        }

        public string Branch
        {
            get { return this.branch; }
            set
            {
                this.branch = value;
                this.FirePropertyChanged("Branch");
            }
        }

        public string Executive
        {
            get { return this.executive; }
            set
            {
                this.executive = value;
                this.FirePropertyChanged("Executive");
            }
        }

        public string Name
        {
            get { return this.name; }
            set
            {
                this.name = value;
                this.FirePropertyChanged("Name");
            }
        }

        /// <summary>
        /// The notification name "DOB" is upper case, matching the property. Listeners compare
        /// names exactly, so the literal must change with any rename.
        /// </summary>
        public string DOB
        {
            get { return this.dob; }
            set
            {
                this.dob = value;
                this.FirePropertyChanged("DOB");
            }
        }

        /// <summary>
        /// Father, NameoftheParent and Occupation are independent fields; nothing copies one into
        /// another.
        /// </summary>
        public string Father
        {
            get { return this.father; }
            set
            {
                this.father = value;
                this.FirePropertyChanged("Father");
            }
        }

        public string Occupation
        {
            get { return this.occupation; }
            set
            {
                this.occupation = value;
                this.FirePropertyChanged("Occupation");
            }
        }

        /// <summary>
        /// The two address lines, City and PIN are separate from Country, State and ZipCode further
        /// down; nothing syncs the two groups.
        /// </summary>
        public string Address1
        {
            get { return this.address1; }
            set
            {
                this.address1 = value;
                this.FirePropertyChanged("Address1");
            }
        }

        public string Address2
        {
            get { return this.address2; }
            set
            {
                this.address2 = value;
                this.FirePropertyChanged("Address2");
            }
        }

        public string City
        {
            get { return this.city; }
            set
            {
                this.city = value;
                this.FirePropertyChanged("City");
            }
        }

        public string PIN
        {
            get { return this.pin; }
            set
            {
                this.pin = value;
                this.FirePropertyChanged("PIN");
            }
        }

        /// <summary>
        /// Phone, Mobile and Telephone are three independent fields.
        /// </summary>
        public string Phone
        {
            get { return this.phone; }
            set
            {
                this.phone = value;
                this.FirePropertyChanged("Phone");
            }
        }

        public string Mobile
        {
            get { return this.mobile; }
            set
            {
                this.mobile = value;
                this.FirePropertyChanged("Mobile");
            }
        }

        public string Email
        {
            get { return this.email; }
            set
            {
                this.email = value;
                this.FirePropertyChanged("Email");
            }
        }

        public string Religion
        {
            get { return this.religion; }
            set
            {
                this.religion = value;
                this.FirePropertyChanged("Religion");
            }
        }

        public string Nationality
        {
            get { return this.nationality; }
            set
            {
                this.nationality = value;
                this.FirePropertyChanged("Nationality");
            }
        }

        public string Reservation
        {
            get { return this.reservation; }
            set
            {
                this.reservation = value;
                this.FirePropertyChanged("Reservation");
            }
        }

        /// <summary>
        /// Assigning a decimal notifies under "TenthPercentage"; the value keeps whatever scale the
        /// caller gave it, with no rounding here.
        /// </summary>
        public decimal TenthPercentage
        {
            get { return this.tenthPercentage; }
            set
            {
                this.tenthPercentage = value;
                this.FirePropertyChanged("TenthPercentage");
            }
        }

        public decimal TwelthPercentage
        {
            get { return this.twelthPercentage; }
            set
            {
                this.twelthPercentage = value;
                this.FirePropertyChanged("TwelthPercentage");
            }
        }

        /// <summary>
        /// Tenth and twelfth properties come in pairs that share a pattern but not storage, so
        /// setting one level leaves the other untouched.
        /// </summary>
        public string TenthYearofPass
        {
            get { return this.tenthYearofPass; }
            set
            {
                this.tenthYearofPass = value;
                this.FirePropertyChanged("TenthYearofPass");
            }
        }

        public string TwelthYearofPass
        {
            get { return this.twelthYearofPass; }
            set
            {
                this.twelthYearofPass = value;
                this.FirePropertyChanged("TwelthYearofPass");
            }
        }

        public string TenthCollegeName
        {
            get { return this.tenthCollegeName; }
            set
            {
                this.tenthCollegeName = value;
                this.FirePropertyChanged("TenthCollegeName");
            }
        }

        public string TwelthCollegeName
        {
            get { return this.twelthCollegeName; }
            set
            {
                this.twelthCollegeName = value;
                this.FirePropertyChanged("TwelthCollegeName");
            }
        }

        public string TenthCollegePlace
        {
            get { return this.tenthCollegePlace; }
            set
            {
                this.tenthCollegePlace = value;
                this.FirePropertyChanged("TenthCollegePlace");
            }
        }

        public string TwelthCollegePlace
        {
            get { return this.twelthCollegePlace; }
            set
            {
                this.twelthCollegePlace = value;
                this.FirePropertyChanged("TwelthCollegePlace");
            }
        }

        public string TenthMediumofInstruction
        {
            get { return this.tenthMediumofInstruction; }
            set
            {
                this.tenthMediumofInstruction = value;
                this.FirePropertyChanged("TenthMediumofInstruction");
            }
        }

        public string TwelthMediumofInstruction
        {
            get { return this.twelthMediumofInstruction; }
            set
            {
                this.twelthMediumofInstruction = value;
                this.FirePropertyChanged("TwelthMediumofInstruction");
            }
        }

        /// <summary>
        /// CourseDesiredtoapply and CountryforCourse, NameoftheUniversity and
        /// MediumofInstructionforCourse describe the application but are stored independently.
        /// </summary>
        public string CourseDesiredtoapply
        {
            get { return this.courseDesiredtoapply; }
            set
            {
                this.courseDesiredtoapply = value;
                this.FirePropertyChanged("CourseDesiredtoapply");
            }
        }

        public string IfOthers
        {
            get { return this.ifOthers; }
            set
            {
                this.ifOthers = value;
                this.FirePropertyChanged("IfOthers");
            }
        }

        public string InterestedForPG
        {
            get { return this.interestedForPG; }
            set
            {
                this.interestedForPG = value;
                this.FirePropertyChanged("InterestedForPG");
            }
        }

        public string Speciality
        {
            get { return this.speciality; }
            set
            {
                this.speciality = value;
                this.FirePropertyChanged("Speciality");
            }
        }

        public string Remarks
        {
            get { return this.remarks; }
            set
            {
                this.remarks = value;
                this.FirePropertyChanged("Remarks");
            }
        }

        public string PassportHolder
        {
            get { return this.passportHolder; }
            set
            {
                this.passportHolder = value;
                this.FirePropertyChanged("PassportHolder");
            }
        }

        public string BankLoans
        {
            get { return this.bankLoans; }
            set
            {
                this.bankLoans = value;
                this.FirePropertyChanged("BankLoans");
            }
        }

        public string RelativesInAbroad
        {
            get { return this.relativesInAbroad; }
            set
            {
                this.relativesInAbroad = value;
                this.FirePropertyChanged("RelativesInAbroad");
            }
        }

        /// <summary>
        /// The property name is all capitals, and the notification literal "WHO" matches it
        /// exactly.
        /// </summary>
        public string WHO
        {
            get { return this.who; }
            set
            {
                this.who = value;
                this.FirePropertyChanged("WHO");
            }
        }

        /// <summary>
        /// Each attendee slot notifies under its own numbered name.
        /// </summary>
        public string MemAttendName1
        {
            get { return this.memAttendName1; }
            set
            {
                this.memAttendName1 = value;
                this.FirePropertyChanged("MemAttendName1");
            }
        }
        public string MemAttendName2
        {
            get { return this.memAttendName2; }
            set
            {
                this.memAttendName2 = value;
                this.FirePropertyChanged("MemAttendName2");
            }
        }
        public string MemAttendName3
        {
            get { return this.memAttendName3; }
            set
            {
                this.memAttendName3 = value;
                this.FirePropertyChanged("MemAttendName3");
            }
        }
        public string MemAttendName4
        {
            get { return this.memAttendName4; }
            set
            {
                this.memAttendName4 = value;
                this.FirePropertyChanged("MemAttendName4");
            }
        }

        public string PlaceofBirth
        {
            get { return this.placeofBirth; }
            set
            {
                this.placeofBirth = value;
                this.FirePropertyChanged("PlaceofBirth");
            }
        }

        public string NameoftheParent
        {
            get { return this.nameoftheParent; }
            set
            {
                this.nameoftheParent = value;
                this.FirePropertyChanged("NameoftheParent");
            }
        }

        public string Country
        {
            get { return this.country; }
            set
            {
                this.country = value;
                this.FirePropertyChanged("Country");
            }
        }
        public string State
        {
            get { return this.state; }
            set
            {
                this.state = value;
                this.FirePropertyChanged("State");
            }
        }
        public string ZipCode
        {
            get { return this.zipCode; }
            set
            {
                this.zipCode = value;
                this.FirePropertyChanged("ZipCode");
            }
        }
        public string Telephone
        {
            get { return this.telephone; }
            set
            {
                this.telephone = value;
                this.FirePropertyChanged("Telephone");
            }
        }
        public string PassportFileNo
        {
            get { return this.passportFileNo; }
            set
            {
                this.passportFileNo = value;
                this.FirePropertyChanged("PassportFileNo");
            }
        }
        public string PassportNumber
        {
            get { return this.passportNumber; }
            set
            {
                this.passportNumber = value;
                this.FirePropertyChanged("PassportNumber");
            }
        }
        public string Place
        {
            get { return this.place; }
            set
            {
                this.place = value;
                this.FirePropertyChanged("Place");
            }
        }
        /// <summary>
        /// DateofSubmission duplicates nothing automatically; SubmittedDate above is a separate
        /// field.
        /// </summary>
        public string DateofSubmission
        {
            get { return this.dateofSubmission; }
            set
            {
                this.dateofSubmission = value;
                this.FirePropertyChanged("DateofSubmission");
            }
        }
        public string DateofIssue
        {
            get { return this.dateofIssue; }
            set
            {
                this.dateofIssue = value;
                this.FirePropertyChanged("DateofIssue");
            }
        }
        /// <summary>
        /// Expiry is stored as text, independent of DateofIssue.
        /// </summary>
        public string DateofExpiry
        {
            get { return this.dateofExpiry; }
            set
            {
                this.dateofExpiry = value;
                this.FirePropertyChanged("DateofExpiry");
            }
        }
        public string CountryforCourse
        {
            get { return this.countryforCourse; }
            set
            {
                this.countryforCourse = value;
                this.FirePropertyChanged("CountryforCourse");
            }
        }
        public string NameoftheUniversity
        {
            get { return this.nameoftheUniversity; }
            set
            {
                this.nameoftheUniversity = value;
                this.FirePropertyChanged("NameoftheUniversity");
            }
        }
        public string MediumofInstructionforCourse
        {
            get { return this.mediumofInstructionforCourse; }
            set
            {
                this.mediumofInstructionforCourse = value;
                this.FirePropertyChanged("MediumofInstructionforCourse");
            }
        }

        public string TenthNameoftheExamination
        {
            get { return this.tenthNameoftheExamination; }
            set
            {
                this.tenthNameoftheExamination = value;
                this.FirePropertyChanged("TenthNameoftheExamination");
            }
        }
        public string TwelthNameoftheExamination
        {
            get { return this.twelthNameoftheExamination; }
            set
            {
                this.twelthNameoftheExamination = value;
                this.FirePropertyChanged("TwelthNameoftheExamination");
            }
        }
        public string TenthRegisterNo
        {
            get { return this.tenthRegisterNo; }
            set
            {
                this.tenthRegisterNo = value;
                this.FirePropertyChanged("TenthRegisterNo");
            }
        }
        public string TwelthRegisterNo
        {
            get { return this.twelthRegisterNo; }
            set
            {
                this.twelthRegisterNo = value;
                this.FirePropertyChanged("TwelthRegisterNo");
            }
        }
        public string TenthBoardofEducation
        {
            get { return this.tenthBoardofEducation; }
            set
            {
                this.tenthBoardofEducation = value;
                this.FirePropertyChanged("TenthBoardofEducation");
            }
        }
        public string TwelthBoardofEducation
        {
            get { return this.twelthBoardofEducation; }
            set
            {
                this.twelthBoardofEducation = value;
                this.FirePropertyChanged("TwelthBoardofEducation");
            }
        }
        /// <summary>
        /// Marks obtained are strings, so a value such as a score out of a maximum can be stored in
        /// any layout.
        /// </summary>
        public string TenthMarksObtained
        {
            get { return this.tenthMarksObtained; }
            set
            {
                this.tenthMarksObtained = value;
                this.FirePropertyChanged("TenthMarksObtained");
            }
        }
        public string TwelthMarksObtained
        {
            get { return this.twelthMarksObtained; }
            set
            {
                this.twelthMarksObtained = value;
                this.FirePropertyChanged("TwelthMarksObtained");
            }
        }
        /// <summary>
        /// The formula slots notify like every other property here; their content is not evaluated.
        /// </summary>
        public string Formula1
        {
            get { return this.formula1; }
            set
            {
                this.formula1 = value;
                this.FirePropertyChanged("Formula1");
            }
        }
        public string Formula2
        {
            get { return this.formula2; }
            set
            {
                this.formula2 = value;
                this.FirePropertyChanged("Formula2");
            }
        }
        public string Formula3
        {
            get { return this.formula3; }
            set
            {
                this.formula3 = value;
                this.FirePropertyChanged("Formula3");
            }
        }
        public string Formula4
        {
            get { return this.formula4; }
            set
            {
                this.formula4 = value;
                this.FirePropertyChanged("Formula4");
            }
        }
        public string Formula5
        {
            get { return this.formula5; }
            set
            {
                this.formula5 = value;
                this.FirePropertyChanged("Formula5");
            }
        }

        /// <summary>
        /// Raises PropertyChanged only when a listener is attached and the name is non-empty.
        /// Unlike the profitability row, it makes no follow-up assignment after raising.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }
    }
}
