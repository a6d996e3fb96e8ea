/*
 * Holds one row of report data as a flat set of read-write properties covering a person's contact
 * and family details, schooling and exam results, passport details, fees, payments and a few
 * free-form formula strings. Except for the two date-formatting getters, every getter returns its
 * backing field unchanged and every setter stores the value as given, with no validation, trimming
 * or cross-checks between related fields. String fields start as empty strings, numeric fields
 * start at zero, and the two DateTime fields start at the local time at which the object is
 * constructed. The class implements INotifyPropertyChanged through a public event and a private
 * helper that raises it for a named property. No method depends on another having been called
 * first, so properties can be set in any order.
 */
using System;

namespace PrivoLia
{
    /// <summary>
    /// Each instance is an independent, mutable record with no shared or static state. Two
    /// instances with identical values are still distinct objects, because the class does not
    /// override equality.
    /// </summary>
    public class ECMBaseReportData : System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Starts empty rather than null, so reading Date on a fresh instance never yields null. A
        /// setter can still store null, and the getter then returns null.
        /// </summary>
        private string date = string.Empty;
        /// <summary>
        /// Kept as free text. Nothing here parses or checks the format, so the stored string comes
        /// back exactly as it was assigned.
        /// </summary>
        public string Date
        {
            get
            {
                return date;
            }
            set
            {
                date = value;
            }
        }

        /// <summary>
        /// DateTime.Now is read once when the instance is created, giving local time with the
        /// current time of day. A report built from a fresh object therefore defaults its range
        /// start to the moment of construction, not to midnight.
        /// </summary>
        private DateTime fromDate = DateTime.Now;
        /// <summary>
        /// Holds the full DateTime, including the time of day. Only FromDateAsyyyyMMdd drops the
        /// time part, so any comparison made on this property still sees hours and minutes.
        /// </summary>
        public DateTime FromDate
        {
            get
            {
                return fromDate;
            }
            set
            {
                fromDate = value;
            }
        }

        /// <summary>
        /// Recomputed on every read from the current FromDate, so it never goes stale after
        /// FromDate is set. The custom pattern gives a four-digit year, two-digit month and
        /// two-digit day joined by hyphens, which makes string order match date order. The
        /// conversion uses the current culture's calendar, so the year digits follow that calendar.
        /// </summary>
        public string FromDateAsyyyyMMdd
        {
            get
            {
                return FromDate.ToString("yyyy-MM-dd");
            }
        }

        /// <summary>
        /// Initialised with its own call to DateTime.Now. Field initialisers run in declaration
        /// order, so this call comes after the one for fromDate and can yield a slightly later
        /// instant. Both values still fall on the same day unless construction straddles midnight.
        /// </summary>
        private DateTime toDate = DateTime.Now;
        /// <summary>
        /// Plain storage. Nothing here checks that ToDate is on or after FromDate, so a caller can
        /// assign a reversed range.
        /// </summary>
        public DateTime ToDate
        {
            get
            {
                return toDate;
            }
            set
            {
                toDate = value;
            }
        }

        /// <summary>
        /// Derived from ToDate in the same way as FromDateAsyyyyMMdd. A range built from the two
        /// strings covers whole days, because the time of day is dropped from both ends.
        /// </summary>
        public string ToDateAsyyyyMMdd
        {
            get
            {
                return ToDate.ToString("yyyy-MM-dd");
            }
        }
        /// <summary>
        /// Plain string storage with an empty default, like the other text properties.
        /// </summary>
        private string voucherNo = string.Empty;
        public string VoucherNo
        {
            get
            {
                return voucherNo;
            }
            set
            {
                voucherNo = value;
            }
        }
        private string branch = string.Empty;
        public string Branch
        {
            get
            {
                return branch;
            }
            set
            {
                branch = value;
            }
        }
        /// <summary>
        /// The date of birth is stored as text, not as a DateTime. No parsing, range check or
        /// format rule applies, so any string, including an empty one, is accepted.
        /// </summary>
        private string dob = string.Empty;
        public string DOB
        {
            get
            {
                return dob;
            }
            set
            {
                dob = value;
            }
        }

        private string course = string.Empty;
        public string Course
        {
            get
            {
                return course;
            }
            set
            {
                course = value;
            }
        }

        /// <summary>
        /// The backing field is spelled followUpdate while the property is FollowUpDate. The value
        /// is free text, just like FollowupInfo further down, which has its own separate field.
        /// </summary>
        private string followUpdate = string.Empty;
        public string FollowUpDate
        {
            get
            {
                return followUpdate;
            }
            set
            {
                followUpdate = value;
            }
        }

        private string studentName = string.Empty;
        public string StudentName
        {
            get
            {
                return studentName;
            }
            set
            {
                studentName = value;
            }
        }

        /// <summary>
        /// Phone-style values are strings, so leading zeros, plus signs and spaces survive
        /// unchanged, which would not be true of a numeric type.
        /// </summary>
        private string mobileNo = string.Empty;
        public string MobileNo
        {
            get
            {
                return mobileNo;
            }
            set
            {
                mobileNo = value;
            }
        }

        private string father = string.Empty;
        public string Father
        {
            get
            {
                return father;
            }
            set
            {
                father = value;
            }
        }

        private string occupation = string.Empty;
        public string Occupation
        {
            get
            {
                return occupation;
            }
            set
            {
                occupation = value;
            }
        }

        private string address1 = string.Empty;
        public string Address1
        {
            get
            {
                return address1;
            }
            set
            {
                address1 = value;
            }
        }

        private string address2 = string.Empty;
        public string Address2
        {
            get
            {
                return address2;
            }
            set
            {
                address2 = value;
            }
        }

        private string city = string.Empty;
        public string City
        {
            get
            {
                return city;
            }
            set
            {
                city = value;
            }
        }

        /// <summary>
        /// Also a string, so a code that begins with zero keeps that digit.
        /// </summary>
        private string pin = string.Empty;
        public string PIN
        {
            get
            {
                return pin;
            }
            set
            {
                pin = value;
            }
        }

        private string phone = string.Empty;
        public string Phone
        {
            get
            {
                return phone;
            }
            set
            {
                phone = value;
            }
        }

        /// <summary>
        /// Stored without any format check. An email address that is empty, or malformed, is
        /// returned just as it was assigned.
        /// </summary>
        private string email = string.Empty;
        public string Email
        {
            get
            {
                return email;
            }
            set
            {
                email = value;
            }
        }

        private string altMobile = string.Empty;
        public string AltMobile
        {
            get
            {
                return altMobile;
            }
            set
            {
                altMobile = value;
            }
        }

        private string altEmail = string.Empty;
        public string AltEmail
        {
            get
            {
                return altEmail;
            }
            set
            {
                altEmail = value;
            }
        }

        private string religion = string.Empty;
        public string Religion
        {
            get
            {
                return religion;
            }
            set
            {
                religion = value;
            }
        }

        private string nationality = string.Empty;
        public string Nationality
        {
            get
            {
                return nationality;
            }
            set
            {
                nationality = value;
            }
        }

        private string gender = string.Empty;
        public string Gender
        {
            get
            {
                return gender;
            }
            set
            {
                gender = value;
            }
        }

        private string reservation = string.Empty;
        public string Reservation
        {
            get
            {
                return reservation;
            }
            set
            {
                reservation = value;
            }
        }

        private string others = string.Empty;
        public string Others
        {
            get
            {
                return others;
            }
            set
            {
                others = value;
            }
        }

        /// <summary>
        /// This flag-like value is text, not a bool. Whatever value a caller assigns is kept
        /// unchanged, and no mapping to true or false happens here.
        /// </summary>
        private string interestedForPG = string.Empty;
        public string InterestedForPG
        {
            get
            {
                return interestedForPG;
            }
            set
            {
                interestedForPG = value;
            }
        }

        private string remarks = string.Empty;
        public string Remarks
        {
            get
            {
                return remarks;
            }
            set
            {
                remarks = value;
            }
        }

        private string speciality = string.Empty;
        public string Speciality
        {
            get
            {
                return speciality;
            }
            set
            {
                speciality = value;
            }
        }

        private string passportHolder = string.Empty;
        public string PassportHolder
        {
            get
            {
                return passportHolder;
            }
            set
            {
                passportHolder = value;
            }
        }

        private string bankLoans = string.Empty;
        public string BankLoans
        {
            get
            {
                return bankLoans;
            }
            set
            {
                bankLoans = value;
            }
        }

        private string relativesInAbroad = string.Empty;
        public string RelativesInAbroad
        {
            get
            {
                return relativesInAbroad;
            }
            set
            {
                relativesInAbroad = value;
            }
        }

        /// <summary>
        /// A decimal that starts at zero, so an unset percentage cannot be told apart from a real
        /// zero by the value alone. It is a separate value from the string-typed TenthPercentage
        /// and TwelthPercentage, and neither one is derived from the other.
        /// </summary>
        private decimal percentage1 = default(decimal);
        public decimal Percentage1
        {
            get
            {
                return percentage1;
            }
            set
            {
                percentage1 = value;
            }
        }

        private decimal percentage2 = default(decimal);
        public decimal Percentage2
        {
            get
            {
                return percentage2;
            }
            set
            {
                percentage2 = value;
            }
        }

        /// <summary>
        /// Year values are strings, so forms such as a span of two years or an empty entry are
        /// stored as given, with no numeric check.
        /// </summary>
        private string year1 = string.Empty;
        public string Year1
        {
            get
            {
                return year1;
            }
            set
            {
                year1 = value;
            }
        }

        private string year2 = string.Empty;
        public string Year2
        {
            get
            {
                return year2;
            }
            set
            {
                year2 = value;
            }
        }

        private string college1 = string.Empty;
        public string College1
        {
            get
            {
                return college1;
            }
            set
            {
                college1 = value;
            }
        }

        private string college2 = string.Empty;
        public string College2
        {
            get
            {
                return college2;
            }
            set
            {
                college2 = value;
            }
        }

        private string place1 = string.Empty;
        public string Place1
        {
            get
            {
                return place1;
            }
            set
            {
                place1 = value;
            }
        }

        private string place2 = string.Empty;
        public string Place2
        {
            get
            {
                return place2;
            }
            set
            {
                place2 = value;
            }
        }

        private string medium1 = string.Empty;
        public string Medium1
        {
            get
            {
                return medium1;
            }
            set
            {
                medium1 = value;
            }
        }

        private string medium2 = string.Empty;
        public string Medium2
        {
            get
            {
                return medium2;
            }
            set
            {
                medium2 = value;
            }
        }

        /// <summary>
        /// Four separate slots for names rather than a collection. A fifth name has nowhere to go,
        /// and unused slots stay as empty strings.
        /// </summary>
        private string memAttendName1 = string.Empty;
        public string MemAttendName1
        {
            get
            {
                return memAttendName1;
            }
            set
            {
                memAttendName1 = value;
            }
        }

        private string memAttendName2 = string.Empty;
        public string MemAttendName2
        {
            get
            {
                return memAttendName2;
            }
            set
            {
                memAttendName2 = value;
            }
        }

        private string memAttendName3 = string.Empty;
        public string MemAttendName3
        {
            get
            {
                return memAttendName3;
            }
            set
            {
                memAttendName3 = value;
            }
        }

        private string memAttendName4 = string.Empty;
        public string MemAttendName4
        {
            get
            {
                return memAttendName4;
            }
            set
            {
                memAttendName4 = value;
            }
        }

        /// <summary>
        /// Plain string storage with an empty default.
        /// </summary>
        private string executive = string.Empty;
        public string Executive
        {
            get
            {
                return executive;
            }
            set
            {
                executive = value;
            }
        }

        /// <summary>
        /// Held apart from Medium1 and Medium2. Setting one does not change the others.
        /// </summary>
        private string tenthMediumofInstruction = string.Empty;
        public string TenthMediumofInstruction
        {
            get
            {
                return tenthMediumofInstruction;
            }
            set
            {
                tenthMediumofInstruction = value;
            }
        }

        private string twelthMediumofInstruction = string.Empty;
        public string TwelthMediumofInstruction
        {
            get
            {
                return twelthMediumofInstruction;
            }
            set
            {
                twelthMediumofInstruction = value;
            }
        }

        private string followupDate1 = string.Empty;

        /// <summary>
        /// Unlike Percentage1 and Percentage2, this percentage is a string, so a value such as a
        /// number followed by a percent sign is stored verbatim. Any caller that does arithmetic on
        /// it must parse it first.
        /// </summary>
        private string tenthPercentage = string.Empty;
        public string TenthPercentage
        {
            get
            {
                return tenthPercentage;
            }
            set
            {
                tenthPercentage = value;
            }
        }

        private string twelthPercentage = string.Empty;
        public string TwelthPercentage
        {
            get
            {
                return twelthPercentage;
            }
            set
            {
                twelthPercentage = value;
            }
        }

        /// <summary>
        /// The exam year is stored as text and has no link to JoiningYear or AcademicYear.
        /// </summary>
        private string tenthYear = string.Empty;
        public string TenthYear
        {
            get
            {
                return tenthYear;
            }
            set
            {
                tenthYear = value;
            }
        }

        private string twelthYear = string.Empty;
        public string TwelthYear
        {
            get
            {
                return twelthYear;
            }
            set
            {
                twelthYear = value;
            }
        }

        private string joiningYear = string.Empty;
        public string JoiningYear
        {
            get
            {
                return joiningYear;
            }
            set
            {
                joiningYear = value;
            }
        }

        private string reference = string.Empty;
        public string Reference
        {
            get
            {
                return reference;
            }
            set
            {
                reference = value;
            }
        }

        /// <summary>
        /// Stored as a string, so yes or no answers and blanks are kept exactly as supplied.
        /// </summary>
        private string eamcetAttempted = string.Empty;
        public string EAMCETAttempted
        {
            get
            {
                return eamcetAttempted;
            }
            set
            {
                eamcetAttempted = value;
            }
        }

        /// <summary>
        /// The rank is text, so ranks sort as strings, not as numbers, unless a caller converts
        /// them.
        /// </summary>
        private string eamcetRank = string.Empty;
        public string EAMCETRank
        {
            get
            {
                return eamcetRank;
            }
            set
            {
                eamcetRank = value;
            }
        }

        private string followupInfo = string.Empty;
        public string FollowupInfo
        {
            get
            {
                return followupInfo;
            }
            set
            {
                followupInfo = value;
            }
        }

        /// <summary>
        /// Free text with no fixed set of allowed values in this class. Status, further down, is a
        /// separate field.
        /// </summary>
        private string transactionStatus = string.Empty;
        public string TransactionStatus
        {
            get
            {
                return transactionStatus;
            }
            set
            {
                transactionStatus = value;
            }
        }

        private string vS = string.Empty;
        public string VS
        {
            get
            {
                return vS;
            }
            set
            {
                vS = value;
            }
        }

        private string vN = string.Empty;
        public string VN
        {
            get
            {
                return vN;
            }
            set
            {
                vN = value;
            }
        }

        /// <summary>
        /// An int that starts at zero, which is also the value an unset instance reports.
        /// </summary>
        private int menuItemId = 0;
        public int MenuItemId
        {
            get
            {
                return menuItemId;
            }
            set
            {
                menuItemId = value;
            }
        }
        /// <summary>
        /// Time is a string kept separately from Date. Nothing here combines them or checks either
        /// one.
        /// </summary>
        private string time = string.Empty;

        public string Time
        {
            get
            {
                return time;
            }
            set
            {
                time = value;
            }
        }

        /// <summary>
        /// Free text with an empty default.
        /// </summary>
        private string documents = string.Empty;
        public string Documents
        {
            get
            {
                return documents;
            }
            set
            {
                documents = value;
            }
        }

        private string status = string.Empty;
        public string Status
        {
            get
            {
                return status;
            }
            set
            {
                status = value;
            }
        }

        /// <summary>
        /// Submission date as text, independent of FromDate and ToDate.
        /// </summary>
        private string submittedDate = string.Empty;
        public string SubmittedDate
        {
            get
            {
                return submittedDate;
            }
            set
            {
                submittedDate = value;
            }
        }

        private string academicYear = string.Empty;
        public string AcademicYear
        {
            get
            {
                return academicYear;
            }
            set
            {
                academicYear = value;
            }
        }

        /// <summary>
        /// An identifier kept as a string, so any leading zeros or letters are preserved.
        /// </summary>
        private string enquiryNo = string.Empty;
        public string EnquiryNo
        {
            get
            {
                return enquiryNo;
            }
            set
            {
                enquiryNo = value;
            }
        }
        /// <summary>
        /// FeeStructure and FeeComponent are plain labels. No amounts are looked up or computed
        /// from them here.
        /// </summary>
        private string feeStructure = string.Empty;
        public string FeeStructure
        {
            get
            {
                return feeStructure;
            }
            set
            {
                feeStructure = value;
            }
        }
        private string feeComponent = string.Empty;
        public string FeeComponent
        {
            get
            {
                return feeComponent;
            }
            set
            {
                feeComponent = value;
            }
        }

        private string account = string.Empty;
        public string Account
        {
            get
            {
                return account;
            }
            set
            {
                account = value;
            }
        }

        /// <summary>
        /// A decimal that starts at zero. Amount, ReceivedAmount, PaidAmount, FeeAmount,
        /// FeeAmountInRs and Balance are all set separately by callers, and none of them is
        /// computed from another in this class.
        /// </summary>
        private decimal amount = default(decimal);
        public decimal Amount
        {
            get
            {
                return amount;
            }
            set
            {
                amount = value;
            }
        }

        /// <summary>
        /// Plain decimal storage. Because decimal keeps the scale of the value assigned, a value
        /// such as 12.50m is still written as 12.50 when formatted.
        /// </summary>
        private decimal receivedAmount = default(decimal);
        public decimal ReceivedAmount
        {
            get
            {
                return receivedAmount;
            }
            set
            {
                receivedAmount = value;
            }
        }

        /// <summary>
        /// Backing field for the ExchangeRate property, which is declared further down after RNo.
        /// It starts at zero, so any product computed by a caller from an unset rate comes out as
        /// zero.
        /// </summary>
        private decimal exchangeRate = default(decimal);

        /// <summary>
        /// Plain decimal storage, kept apart from the converted amount in FeeAmountInRs.
        /// </summary>
        private decimal feeAmount = default(decimal);
        public decimal FeeAmount
        {
            get
            {
                return feeAmount;
            }
            set
            {
                feeAmount = value;
            }
        }

        /// <summary>
        /// Currency is a free-text code or name. Nothing here ties it to ExchangeRate or uses it in
        /// any calculation.
        /// </summary>
        private string currency = string.Empty;
        public string Currency
        {
            get
            {
                return currency;
            }
            set
            {
                currency = value;
            }
        }
        /// <summary>
        /// Not derived from FeeAmount and ExchangeRate. For example, with FeeAmount 100 and
        /// ExchangeRate 80, this property still reads 0 until a caller assigns 8000 to it.
        /// </summary>
        private decimal feeAmountInRs = default(decimal);
        public decimal FeeAmountInRs
        {
            get
            {
                return feeAmountInRs;
            }
            set
            {
                feeAmountInRs = value;
            }
        }

        /// <summary>
        /// Stored as given. A caller that wants Amount minus ReceivedAmount must compute it and
        /// assign the result, because nothing here keeps Balance in step with those values.
        /// </summary>
        private decimal balance = default(decimal);
        public decimal Balance
        {
            get
            {
                return balance;
            }
            set
            {
                balance = value;
            }
        }
        /// <summary>
        /// RNo is the only auto-implemented property in the class. Its compiler-generated field
        /// starts at zero, just like the explicit int fields.
        /// </summary>
        public int RNo
        {
            get;
            set;
        }

        /// <summary>
        /// Reads and writes the exchangeRate field declared higher up. It accepts any decimal,
        /// including zero and negative values.
        /// </summary>
        public decimal ExchangeRate
        {
            get
            {
                return exchangeRate;
            }
            set
            {
                exchangeRate = value;
            }
        }

        /// <summary>
        /// Plain string storage with an empty default.
        /// </summary>
        private string lineInfo = string.Empty;
        public string LineInfo
        {
            get
            {
                return lineInfo;
            }
            set
            {
                lineInfo = value;
            }
        }

        /// <summary>
        /// Place and location fields are plain text, with no lookup against Country or State.
        /// </summary>
        private string placeOfBirth = string.Empty;
        public string PlaceOfBirth
        {
            get
            {
                return placeOfBirth;
            }
            set
            {
                placeOfBirth = value;
            }
        }

        private string country = string.Empty;
        public string Country
        {
            get
            {
                return country;
            }
            set
            {
                country = value;
            }
        }

        private string state = string.Empty;
        public string State
        {
            get
            {
                return state;
            }
            set
            {
                state = value;
            }
        }

        /// <summary>
        /// The tenth and twelfth exam details sit in parallel pairs of fields for names, register
        /// numbers, boards and marks. Updating one side of a pair never touches the other.
        /// </summary>
        private string tenthExamName = string.Empty;
        public string TenthExamName
        {
            get
            {
                return tenthExamName;
            }
            set
            {
                tenthExamName = value;
            }
        }

        private string twelthExamName = string.Empty;
        public string TwelthExamName
        {
            get
            {
                return twelthExamName;
            }
            set
            {
                twelthExamName = value;
            }
        }

        private string tenthRegisterNo = string.Empty;
        public string TenthRegisterNo
        {
            get
            {
                return tenthRegisterNo;
            }
            set
            {
                tenthRegisterNo = value;
            }
        }

        private string twelthRegisterNo = string.Empty;
        public string TwelthRegisterNo
        {
            get
            {
                return twelthRegisterNo;
            }
            set
            {
                twelthRegisterNo = value;
            }
        }

        private string tenthBoardOfEdu = string.Empty;
        public string TenthBoardOfEdu
        {
            get
            {
                return tenthBoardOfEdu;
            }
            set
            {
                tenthBoardOfEdu = value;
            }
        }

        private string twelthBoardOfEdu = string.Empty;
        public string TwelthBoardOfEdu
        {
            get
            {
                return twelthBoardOfEdu;
            }
            set
            {
                twelthBoardOfEdu = value;
            }
        }

        /// <summary>
        /// Marks are decimals, so fractional marks are kept. Nothing here limits them to a maximum,
        /// and they are not compared against the percentage fields.
        /// </summary>
        private decimal tenthMarksObtained = default(decimal);
        public decimal TenthMarksObtained
        {
            get
            {
                return tenthMarksObtained;
            }
            set
            {
                tenthMarksObtained = value;
            }
        }

        private decimal twelthMarksObtained = default(decimal);
        public decimal TwelthMarksObtained
        {
            get
            {
                return twelthMarksObtained;
            }
            set
            {
                twelthMarksObtained = value;
            }
        }

        /// <summary>
        /// Passport numbers are strings, so letters and leading zeros are preserved.
        /// </summary>
        private string passportFileNo = string.Empty;
        public string PassportFileNo
        {
            get
            {
                return passportFileNo;
            }
            set
            {
                passportFileNo = value;
            }
        }

        private string passportNo = string.Empty;
        public string PassportNo
        {
            get
            {
                return passportNo;
            }
            set
            {
                passportNo = value;
            }
        }

        /// <summary>
        /// The passport submission, issue and expiry dates are all text. Nothing here checks that
        /// the issue date comes before the expiry date.
        /// </summary>
        private string dateOfSub = string.Empty;
        public string DateOfSub
        {
            get
            {
                return dateOfSub;
            }
            set
            {
                dateOfSub = value;
            }
        }

        private string dateOfIssue = string.Empty;
        public string DateOfIssue
        {
            get
            {
                return dateOfIssue;
            }
            set
            {
                dateOfIssue = value;
            }
        }

        private string dateOfExpiry = string.Empty;
        public string DateOfExpiry
        {
            get
            {
                return dateOfExpiry;
            }
            set
            {
                dateOfExpiry = value;
            }
        }

        /// <summary>
        /// Plain string storage with an empty default.
        /// </summary>
        private string university = string.Empty;
        public string University
        {
            get
            {
                return university;
            }
            set
            {
                university = value;
            }
        }

        /// <summary>
        /// PaymentMode and PaymentAccount are free text. No value is checked against a list of
        /// allowed modes or accounts.
        /// </summary>
        private string paymentMode = string.Empty;
        public string PaymentMode
        {
            get
            {
                return paymentMode;
            }
            set
            {
                paymentMode = value;
            }
        }

        private string paymentAccount = string.Empty;
        public string PaymentAccount
        {
            get
            {
                return paymentAccount;
            }
            set
            {
                paymentAccount = value;
            }
        }

        /// <summary>
        /// The instrument fields, meaning the number, date, type and details, are separate strings.
        /// InstrumentDate, like the other date fields, is not parsed.
        /// </summary>
        private string instrumentNo = string.Empty;
        public string InstrumentNo
        {
            get
            {
                return instrumentNo;
            }
            set
            {
                instrumentNo = value;
            }
        }

        private string instrumentDate = string.Empty;
        public string InstrumentDate
        {
            get
            {
                return instrumentDate;
            }
            set
            {
                instrumentDate = value;
            }
        }

        private string instrumentType = string.Empty;
        public string InstrumentType
        {
            get
            {
                return instrumentType;
            }
            set
            {
                instrumentType = value;
            }
        }

        private string instrumentDetails = string.Empty;
        public string InstrumentDetails
        {
            get
            {
                return instrumentDetails;
            }
            set
            {
                instrumentDetails = value;
            }
        }

        /// <summary>
        /// Kept apart from Amount and ReceivedAmount. Assigning a paid amount does not update
        /// Balance.
        /// </summary>
        private decimal paidAmount = default(decimal);
        public decimal PaidAmount
        {
            get
            {
                return paidAmount;
            }
            set
            {
                paidAmount = value;
            }
        }

        /// <summary>
        /// An int that starts at zero. Any meaning of particular values is decided by the code that
        /// reads it, not here.
        /// </summary>
        private int select = 0;
        public int Select
        {
            get
            {
                return select;
            }
            set
            {
                select = value;
            }
        }

        /// <summary>
        /// Formula1 to Formula5 are five independent string slots with empty defaults. Nothing in
        /// this class evaluates or interprets their contents.
        /// </summary>
        private string formula1 = string.Empty;
        public string Formula1
        {
            get
            {
                return formula1;
            }
            set
            {
                formula1 = value;
            }
        }

        private string formula2 = string.Empty;
        public string Formula2
        {
            get
            {
                return formula2;
            }
            set
            {
                formula2 = value;
            }
        }

        private string formula3 = string.Empty;
        public string Formula3
        {
            get
            {
                return formula3;
            }
            set
            {
                formula3 = value;
            }
        }

        private string formula4 = string.Empty;
        public string Formula4
        {
            get
            {
                return formula4;
            }
            set
            {
                formula4 = value;
            }
        }

        private string formula5 = string.Empty;
        public string Formula5
        {
            get
            {
                return formula5;
            }
            set
            {
                formula5 = value;
            }
        }
        /// <summary>
        /// Field-like event. Subscribers attach through it, and the private helper below invokes it
        /// with this instance as the sender.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises PropertyChanged for one property name. It does nothing when there are no
        /// subscribers or when the name is null or empty.
        /// </summary>
        private void FireProperyChanged(string propertyName)
        {
            // With no handlers attached the event field is null, and invoking it would throw a
            // NullReferenceException, so the check must come first.
            if (this.PropertyChanged != null)
            {
                // Null or empty names are skipped, so this helper never sends an event that refers
                // to every property at once.
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // Each handler attached to the event is invoked in turn with a new
                    // PropertyChangedEventArgs that carries the given name.
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
                }
            }
        }
    }
}
