/*
 * Holds one enquiry record as a set of bindable properties. Most setters store the value and then
 * call FirePropertyChanged, which raises PropertyChanged with that property's name so subscribers
 * can re-read it. Several values are kept twice: once as a typed value or a
 * CommonMstData/PartyMstData object, and once as a separate string with a "1" suffix or a
 * different name. These pairs are independent fields, and nothing here copies one into the other.
 * The object-valued properties start as fresh instances, and FirePropertyChanged swaps a null
 * assigned to some of them for a new instance, but only while a handler is attached.
 */
using TalleTor.Constants;
using System;
using System.ComponentModel;

namespace PrivoLia {
    /// <summary>
    /// INotifyPropertyChanged is implemented by hand. With no constructor, every starting value
    /// comes from the field initializers below, which run once for each new instance.
    /// </summary>
    public class EnquiryData : INotifyPropertyChanged {
        /// <summary>
        /// Both date and dob start at the local clock time when the instance is created. An enquiry
        /// whose dates are never set still formats to its creation day rather than to
        /// DateTime.MinValue.
        /// </summary>
        private DateTime date = DateTime.Now;
        /// <summary>
        /// Stays 0 until a caller sets RefNo. Nothing in this class assigns, checks or increments
        /// it.
        /// </summary>
        private int refNo = 0;
        /// <summary>
        /// Every string field starts as String.Empty rather than null. The setters store whatever
        /// they are given, including null. Only ContactMedia is turned back into String.Empty, and
        /// only by FirePropertyChanged while a handler is attached.
        /// </summary>
        private String studentName = String.Empty;
        private String religion = String.Empty;
        private String address1 = String.Empty;
        private String address2 = String.Empty;
        private String pin = String.Empty;
        /// <summary>
        /// Percentage1 and Percentage2 are decimals, while TenthPercentage and TwelthPercentage
        /// further down are strings. The two sets are stored separately and neither is ever derived
        /// from the other.
        /// </summary>
        private decimal percentage1 = 0;

        private decimal percentage2 = 0;

        /// <summary>
        /// Year1 and Year2 are ints, separate from the string TenthYear and TwelthYear fields
        /// below. Setting one kind leaves the other unchanged.
        /// </summary>
        private int year1 = 0;
        private int year2 = 0;

        private String college1 = String.Empty;
        private String college2 = String.Empty;
        private String place1 = String.Empty;
        private String place2 = String.Empty;
        private String medium1 = String.Empty;
        private String medium2 = String.Empty;
        /// <summary>
        /// Each object-valued field gets its own new instance. Two EnquiryData objects therefore
        /// never share one by default, and reading a member through Gender and the like does not
        /// hit null unless a caller assigns null.
        /// </summary>
        private CommonMstData gender = new CommonMstData();
        private DateTime dob = DateTime.Now;
        private String placeofBirth = String.Empty;
        private String nationality = String.Empty;
        private String nameoftheParent = String.Empty;
        private String occupation = String.Empty;
        private String city = String.Empty;
        private String eMail = String.Empty;
        private String phone = String.Empty;
        private String mobile = String.Empty;
        private String others = String.Empty;
        private String interestedforPg = String.Empty;
        private String speciality = String.Empty;
        private String modeOfPayment = String.Empty;
        private String remarks = String.Empty;
        private String passportHolder = String.Empty;
        private String bankLoans = String.Empty;
        private String relativesInAbroad = String.Empty;
        private String wHO = String.Empty;
        /// <summary>
        /// With no access modifier these fields are private by default in C#, exactly like the
        /// fields marked private.
        /// </summary>
        String memAttendName1 = String.Empty;
        String memAttendName2 = String.Empty;
        private String memAttendName3 = String.Empty;
        private String memAttendName4 = String.Empty;
        /// <summary>
        /// The only PartyMstData field; every other object-valued field is a CommonMstData.
        /// </summary>
        private PartyMstData branch = new PartyMstData();
        private CommonMstData executive = new CommonMstData();
        private CommonMstData joiningYear = new CommonMstData();
        private CommonMstData reservation = new CommonMstData();
        private CommonMstData tenthMediumofInstruction = new CommonMstData();
        private CommonMstData twelthMediumofInstruction = new CommonMstData();
        private CommonMstData courseDesiredtoapply = new CommonMstData();
        /// <summary>
        /// voucherNo and the string fields from gender1 through followupDate1 back properties whose
        /// setters raise no event. A subscriber does not learn of changes to them through
        /// PropertyChanged.
        /// </summary>
        private String voucherNo = String.Empty;
        private String gender1 = String.Empty;
        private String branch1 = String.Empty;
        private String executive1 = String.Empty;
        private String tenthMediumofInstruction1 = String.Empty;
        private String twelthMediumofInstruction1 = String.Empty;
        private String courseDesiredtoapply1 = String.Empty;
        private String reservation1 = String.Empty;
        private String date1 = String.Empty;
        private String dob1 = String.Empty;
        private String followupDate1 = String.Empty;
        
        /// <summary>
        /// Kept as text exactly as entered. Nothing here parses them into the decimal or int fields
        /// above.
        /// </summary>
        private String tenthPercentage = String.Empty;
        private String twelthPercentage = String.Empty;
        private String tenthYear = String.Empty;
        private String twelthYear = String.Empty;
        private String transactedUser = String.Empty;
        private int manualVoucher = 0;
        /// <summary>
        /// The four Yes/No pairs start with Yes at 0 and No at 1. Each member is an independent int
        /// with its own setter, so nothing in this class keeps a pair at one 1 and one 0.
        /// </summary>
        private int pPHYes = 0;
        private int pPHNo = 1;
        private int bLYes = 0;
        private int bLNo = 1;
        private int rLYes = 0;
        private int rLNo = 1;
        private int wHOYes = 0;
        private int wHONo = 1;
        /// <summary>
        /// Private by default, like the fields marked private. followupDate below also starts at
        /// the local time of construction.
        /// </summary>
        String status = String.Empty;
        DateTime followupDate = DateTime.Now;
        String followupRemarks = String.Empty;
        String contactMedia = String.Empty;
        String altMobile = String.Empty;
        String altEMail = String.Empty;
        String followupInfo = String.Empty;
        String lastVNo = String.Empty;
        private String eAMCETRank = String.Empty;
        private String eAMCETAttempted = String.Empty;

        /// <summary>
        /// The pattern used by every notifying property: the field is written first and the event
        /// raised after, so a handler reading the property during the event sees the new value. The
        /// event fires even when the new value equals the old one.
        /// </summary>
        public String TransactedUser {
            get {
                return transactedUser;
            }
            set {
                this.transactedUser = value;
                FirePropertyChanged("TransactedUser");
            }
        }

        /// <summary>
        /// An int starting at 0. Like the other notifying setters, it accepts any value without a
        /// range check.
        /// </summary>
        public int ManualVoucher {
            get {
                return manualVoucher;
            }
            set {
                this.manualVoucher = value;
                FirePropertyChanged("ManualVoucher");
            }
        }

        /// <summary>
        /// VoucherSeries, VoucherNO and VoucherSeriesNo are auto-properties with no field above and
        /// no event. VoucherNO is an int and differs from the string VoucherNo below only in letter
        /// case and type, so the two hold separate values.
        /// </summary>
        public String VoucherSeries {
            get;
            set;
        }

        public int VoucherNO {
            get;
            set;
        }

        public String VoucherSeriesNo {
            get;
            set;
        }

        /// <summary>
        /// A plain string wrapper with no event, unlike the notifying properties around it.
        /// </summary>
        public String VoucherNo {
            get {
                return voucherNo;
            }
            set {
                voucherNo = value;
            }
        }
        /// <summary>
        /// Date1, FollowupDate1 and DOB1 are strings independent of Date, FollowupDate and DOB.
        /// Setting either side leaves the other as it was. The AsString properties below are the
        /// values actually derived from the DateTime fields.
        /// </summary>
        public String Date1 {
            get {
                return date1;
            }
            set {
                date1 = value;
            }
        }
        public String FollowupDate1 {
            get {
                return followupDate1;
            }
            set {
                followupDate1 = value;
            }
        }
        public String DOB1 {
            get {
                return dob1;
            }
            set {
                dob1 = value;
            }
        }
        /// <summary>
        /// Reservation1, Gender1, Branch1, Executive1 and the other "1" strings are not kept in
        /// step with the object properties of the same stem. Assigning Reservation does not change
        /// Reservation1.
        /// </summary>
        public String Reservation1 {
            get {
                return reservation1;
            }
            set {
                reservation1 = value;
            }
        }
        public String Gender1 {
            get {
                return gender1;
            }
            set {
                gender1 = value;
            }
        }

        public String Branch1 {
            get {
                return branch1;
            }
            set {
                branch1 = value;
            }
        }
        public String Executive1 {
            get {
                return executive1;
            }
            set {
                executive1 = value;
            }
        }
        public String TenthMediumofInstruction1 {
            get {
                return tenthMediumofInstruction1;
            }
            set {
                tenthMediumofInstruction1 = value;
            }
        }
        public String TwelthMediumofInstruction1 {
            get {
                return twelthMediumofInstruction1;
            }
            set {
                twelthMediumofInstruction1 = value;
            }
        }
        public String CourseDesiredtoapply1 {
            get {
                return courseDesiredtoapply1;
            }
            set {
                courseDesiredtoapply1 = value;
            }
        }

        /// <summary>
        /// A null assigned here is stored first, and the event fires with Branch null. If a handler
        /// is attached, FirePropertyChanged then assigns a new PartyMstData through this same
        /// setter, so handlers receive a second "Branch" event carrying the new instance.
        /// </summary>
        public PartyMstData Branch {
            get {
                return branch;
            }
            set {
                branch = value;
                FirePropertyChanged("Branch");
            }
        }

        /// <summary>
        /// Gets the same null replacement as Branch, using a new CommonMstData, and only when a
        /// handler is attached.
        /// </summary>
        public CommonMstData Executive {
            get {
                return executive;
            }
            set {
                executive = value;
                FirePropertyChanged("Executive");
            }
        }

        /// <summary>
        /// Also gets null replacement in FirePropertyChanged. Among the fields, JoiningYear has no
        /// "1" string counterpart.
        /// </summary>
        public CommonMstData JoiningYear {
            get {
                return joiningYear;
            }
            set {
                joiningYear = value;
                FirePropertyChanged("JoiningYear");
            }
        }

        /// <summary>
        /// Null replacement applies here too; Reservation1 above is not touched by this setter.
        /// </summary>
        public CommonMstData Reservation {
            get {
                return reservation;
            }
            set {
                reservation = value;
                FirePropertyChanged("Reservation");
            }
        }

        /// <summary>
        /// TenthMediumofInstruction and TwelthMediumofInstruction both get null replacement. They
        /// are separate from the Medium1/Medium2 strings and from the "1" strings.
        /// </summary>
        public CommonMstData TenthMediumofInstruction {
            get {
                return tenthMediumofInstruction;
            }
            set {
                tenthMediumofInstruction = value;
                FirePropertyChanged("TenthMediumofInstruction");
            }
        }
        public CommonMstData TwelthMediumofInstruction {
            get {
                return twelthMediumofInstruction;
            }
            set {
                twelthMediumofInstruction = value;
                FirePropertyChanged("TwelthMediumofInstruction");
            }
        }
        /// <summary>
        /// The setter raises only "Date". A subscriber watching DateAsString gets no event of its
        /// own when Date changes.
        /// </summary>
        public DateTime Date {
            get {
                return date;
            }
            set {
                date = value;
                FirePropertyChanged("Date");
            }
        }

        /// <summary>
        /// Computed on every read from Date with the custom pattern yyyy-MM-dd: a four-digit year,
        /// then month and day each padded to two digits, so month 3 and day 5 end in "-03-05". The
        /// time of day is dropped. It has no setter and raises no event.
        /// </summary>
        public String DateAsString {
            get {
                return this.Date.ToString("yyyy-MM-dd");
            }
        }

        public String StudentName {
            get {
                return studentName;
            }
            set {
                studentName = value;
                FirePropertyChanged("StudentName");
            }
        }

        /// <summary>
        /// An int with no uniqueness or range check; RefNo is stored as given.
        /// </summary>
        public int RefNo {
            get {
                return refNo;
            }
            set {
                refNo = value;
                FirePropertyChanged("RefNo");
            }
        }
        /// <summary>
        /// Gets null replacement with a new CommonMstData while a handler is attached. Gender1 is a
        /// separate string.
        /// </summary>
        public CommonMstData Gender {
            get {
                return gender;
            }
            set {
                gender = value;
                FirePropertyChanged("Gender");
            }
        }

        /// <summary>
        /// Starts at the construction time like Date. The setter raises only "DOB".
        /// </summary>
        public DateTime DOB {
            get {
                return dob;
            }
            set {
                dob = value;
                FirePropertyChanged("DOB");
            }
        }
        /// <summary>
        /// Reads the dob field directly, whereas DateAsString goes through the Date property. Both
        /// getters just return the field, so the output is the same kind of yyyy-MM-dd string.
        /// </summary>
        public String DobAsString {
            get {
                return dob.ToString("yyyy-MM-dd");
            }
        }

        public String PlaceofBirth {
            get {
                return placeofBirth;
            }
            set {
                placeofBirth = value;
                FirePropertyChanged("PlaceofBirth");
            }
        }

        public String Nationality {
            get {
                return nationality;
            }
            set {
                nationality = value;
                FirePropertyChanged("Nationality");
            }
        }

        public String Religion {
            get {
                return religion;
            }
            set {
                religion = value;
                FirePropertyChanged("Religion");
            }
        }

        public String NameoftheParent {
            get {
                return nameoftheParent;
            }
            set {
                nameoftheParent = value;
                FirePropertyChanged("NameoftheParent");
            }
        }
        public String Occupation {
            get {
                return occupation;
            }
            set {
                occupation = value;
                FirePropertyChanged("Occupation");
            }
        }
        /// <summary>
        /// Address, contact and background strings all follow the notifying pattern. No trimming,
        /// format or length check is applied to any of them.
        /// </summary>
        public String Address1 {
            get {
                return address1;
            }
            set {
                address1 = value;
                FirePropertyChanged("Address1");
            }
        }

        public String Address2 {
            get {
                return address2;
            }
            set {
                address2 = value;
                FirePropertyChanged("Address2");
            }
        }

        public String City {
            get {
                return city;
            }
            set {
                city = value;
                FirePropertyChanged("City");
            }
        }

        public String PIN {
            get {
                return pin;
            }
            set {
                pin = value;
                FirePropertyChanged("PIN");
            }
        }

        public String EMail {
            get {
                return eMail;
            }
            set {
                eMail = value;
                FirePropertyChanged("EMail");
            }
        }

        public String Mobile {
            get {
                return mobile;
            }
            set {
                mobile = value;
                FirePropertyChanged("Mobile");
            }
        }
        public String Phone {
            get {
                return phone;
            }
            set {
                phone = value;
                FirePropertyChanged("Phone");
            }
        }
        /// <summary>
        /// Accepts any decimal, including negatives or values above 100. There is no range check,
        /// and the string percentages below are not updated.
        /// </summary>
        public decimal Percentage1 {
            get {
                return percentage1;
            }
            set {
                percentage1 = value;
                FirePropertyChanged("Percentage1");
            }
        }

        public decimal Percentage2 {
            get {
                return percentage2;
            }
            set {
                percentage2 = value;
                FirePropertyChanged("Percentage2");
            }
        }

        /// <summary>
        /// Stored as text with no parsing. An entry such as "85.5" stays a string and never reaches
        /// Percentage1 or Percentage2.
        /// </summary>
        public String TenthPercentage {
            get {
                return tenthPercentage;
            }
            set {
                tenthPercentage = value;
                FirePropertyChanged("TenthPercentage");
            }
        }
        public String TwelthPercentage {
            get {
                return twelthPercentage;
            }
            set {
                twelthPercentage = value;
                FirePropertyChanged("TwelthPercentage");
            }
        }
        public String TenthYear {
            get {
                return tenthYear;
            }
            set {
                tenthYear = value;
                FirePropertyChanged("TenthYear");
            }
        }
        public String TwelthYear {
            get {
                return twelthYear;
            }
            set {
                twelthYear = value;
                FirePropertyChanged("TwelthYear");
            }
        }
        /// <summary>
        /// Any int is stored, including 0, the starting value. TenthYear and TwelthYear remain
        /// separate strings.
        /// </summary>
        public int Year1 {
            get {
                return year1;
            }
            set {
                year1 = value;
                FirePropertyChanged("Year1");
            }
        }

        public int Year2 {
            get {
                return year2;
            }
            set {
                year2 = value;
                FirePropertyChanged("Year2");
            }
        }

        /// <summary>
        /// College, Place and Medium come in numbered pairs, each member an independent notifying
        /// string.
        /// </summary>
        public String College1 {
            get {
                return college1;
            }
            set {
                college1 = value;
                FirePropertyChanged("College1");
            }
        }

        public String College2 {
            get {
                return college2;
            }
            set {
                college2 = value;
                FirePropertyChanged("College2");
            }
        }

        public String Place1 {
            get {
                return place1;
            }
            set {
                place1 = value;
                FirePropertyChanged("Place1");
            }
        }

        public String Place2 {
            get {
                return place2;
            }
            set {
                place2 = value;
                FirePropertyChanged("Place2");
            }
        }

        public String Medium1 {
            get {
                return medium1;
            }
            set {
                medium1 = value;
                FirePropertyChanged("Medium1");
            }
        }

        public String Medium2 {
            get {
                return medium2;
            }
            set {
                medium2 = value;
                FirePropertyChanged("Medium2");
            }
        }

        /// <summary>
        /// The last CommonMstData property with null replacement. CourseDesiredtoapply1 is a
        /// separate string that this setter leaves unchanged.
        /// </summary>
        public CommonMstData CourseDesiredtoapply {
            get {
                return courseDesiredtoapply;
            }
            set {
                courseDesiredtoapply = value;
                FirePropertyChanged("CourseDesiredtoapply");
            }
        }

        /// <summary>
        /// Free-text strings from here to WHO follow the notifying pattern with no validation.
        /// </summary>
        public String Others {
            get {
                return others;
            }
            set {
                others = value;
                FirePropertyChanged("Others");
            }
        }

        public String InterestedforPg {
            get {
                return interestedforPg;
            }
            set {
                interestedforPg = value;
                FirePropertyChanged("InterestedforPg");
            }
        }

        public String Speciality {
            get {
                return speciality;
            }
            set {
                speciality = value;
                FirePropertyChanged("Speciality");
            }
        }

        public String ModeOfPayment {
            get {
                return modeOfPayment;
            }
            set {
                modeOfPayment = value;
                FirePropertyChanged("ModeOfPayment");
            }
        }

        public String Remarks {
            get {
                return remarks;
            }
            set {
                remarks = value;
                FirePropertyChanged("Remarks");
            }
        }

        /// <summary>
        /// PassportHolder, BankLoans, RelativesInAbroad and WHO are strings. The int Yes/No pairs
        /// further down are separate fields, and nothing here keeps them in step with these
        /// strings.
        /// </summary>
        public String PassportHolder {
            get {
                return passportHolder;
            }
            set {
                passportHolder = value;
                FirePropertyChanged("PassportHolder");
            }
        }

        public String BankLoans {
            get {
                return bankLoans;
            }
            set {
                bankLoans = value;
                FirePropertyChanged("BankLoans");
            }
        }

        public String RelativesInAbroad {
            get {
                return relativesInAbroad;
            }
            set {
                relativesInAbroad = value;
                FirePropertyChanged("RelativesInAbroad");
            }
        }

        public String WHO {
            get {
                return wHO;
            }
            set {
                wHO = value;
                FirePropertyChanged("WHO");
            }
        }

        /// <summary>
        /// Four independent name slots, each raising its own event. Clearing one does not shift the
        /// others.
        /// </summary>
        public String MemAttendName1 {
            get {
                return memAttendName1;
            }
            set {
                memAttendName1 = value;
                FirePropertyChanged("MemAttendName1");
            }
        }

        public String MemAttendName2 {
            get {
                return memAttendName2;
            }
            set {
                memAttendName2 = value;
                FirePropertyChanged("MemAttendName2");
            }
        }

        public String MemAttendName3 {
            get {
                return memAttendName3;
            }
            set {
                memAttendName3 = value;
                FirePropertyChanged("MemAttendName3");
            }
        }

        public String MemAttendName4 {
            get {
                return memAttendName4;
            }
            set {
                memAttendName4 = value;
                FirePropertyChanged("MemAttendName4");
            }
        }

        /// <summary>
        /// Starts at 0 and accepts any int. Setting it does not change PPHNo.
        /// </summary>
        public int PPHYes {
            get {
                return pPHYes;
            }
            set {
                pPHYes = value;
                FirePropertyChanged("PPHYes");
            }
        }

        /// <summary>
        /// Starts at 1, the only non-zero starting value in its pair. It is changed only through
        /// its own setter.
        /// </summary>
        public int PPHNo {
            get {
                return pPHNo;
            }
            set {
                pPHNo = value;
                FirePropertyChanged("PPHNo");
            }
        }

        /// <summary>
        /// The BL, RL and WHO pairs below repeat the PPH layout: Yes starts at 0, No at 1, with no
        /// link between them.
        /// </summary>
        public int BLYes {
            get {
                return bLYes;
            }
            set {
                bLYes = value;
                FirePropertyChanged("BLYes");
            }
        }

        public int BLNo {
            get {
                return bLNo;
            }
            set {
                bLNo = value;
                FirePropertyChanged("BLNo");
            }
        }

        public int RLYes {
            get {
                return rLYes;
            }
            set {
                rLYes = value;
                FirePropertyChanged("RLYes");
            }
        }

        public int RLNo {
            get {
                return rLNo;
            }
            set {
                rLNo = value;
                FirePropertyChanged("RLNo");
            }
        }

        public int WHOYes {
            get {
                return wHOYes;
            }
            set {
                wHOYes = value;
                FirePropertyChanged("WHOYes");
            }
        }

        public int WHONo {
            get {
                return wHONo;
            }
            set {
                wHONo = value;
                FirePropertyChanged("WHONo");
            }
        }

        /// <summary>
        /// Status and the follow-up fields below follow the notifying pattern. Status is stored as
        /// given with no check against a fixed set of values.
        /// </summary>
        public String Status {
            get {
                return status;
            }
            set {
                status = value;
                FirePropertyChanged("Status");
            }
        }
        /// <summary>
        /// Starts at construction time. Its setter raises only "FollowupDate", not
        /// "FollowupDateAsString".
        /// </summary>
        public DateTime FollowupDate {
            get {
                return followupDate;
            }
            set {
                followupDate = value;
                FirePropertyChanged("FollowupDate");
            }
        }
        /// <summary>
        /// Formats through the FollowupDate property with the same yyyy-MM-dd pattern as
        /// DateAsString. FollowupDate1 is not consulted.
        /// </summary>
        public String FollowupDateAsString {
            get {
                return FollowupDate.ToString("yyyy-MM-dd");
            }
        }
        public String FollowupRemarks {
            get {
                return followupRemarks;
            }
            set {
                followupRemarks = value;
                FirePropertyChanged("FollowupRemarks");
            }
        }
        /// <summary>
        /// The only string property FirePropertyChanged repairs. A null assigned while a handler is
        /// attached is followed by String.Empty and a second "ContactMedia" event; with no handler
        /// the null stays.
        /// </summary>
        public String ContactMedia {
            get {
                return contactMedia;
            }
            set {
                contactMedia = value;
                FirePropertyChanged("ContactMedia");
            }
        }
        public String AltMobile {
            get {
                return altMobile;
            }
            set {
                altMobile = value;
                FirePropertyChanged("AltMobile");
            }
        }
        public String AltEMail {
            get {
                return altEMail;
            }
            set {
                altEMail = value;
                FirePropertyChanged("AltEMail");
            }
        }
        public String FollowupInfo {
            get {
                return followupInfo;
            }
            set {
                followupInfo = value;
                FirePropertyChanged("FollowupInfo");
            }
        }
        /// <summary>
        /// A notifying string kept apart from VoucherNo, VoucherNO and VoucherSeriesNo. Nothing
        /// here derives it from them.
        /// </summary>
        public String LastVNo {
            get {
                return lastVNo;
            }
            set {
                lastVNo = value;
                FirePropertyChanged("LastVNo");
            }
        }

        /// <summary>
        /// Rank and attempt are held as text as entered. Nothing parses or compares them.
        /// </summary>
        public String EAMCETRank {
            get {
                return eAMCETRank;
            }
            set {
                eAMCETRank = value;
                FirePropertyChanged("EAMCETRank");
            }
        }

        public String EAMCETAttempted {
            get {
                return eAMCETAttempted;
            }
            set {
                eAMCETAttempted = value;
                FirePropertyChanged("EAMCETAttempted");
            }
        }

        /// <summary>
        /// The explicit null is the same as the default; FirePropertyChanged tests for it before
        /// raising.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = null;

        /// <summary>
        /// Called by every notifying setter after the field is written. It raises the event and
        /// then, for nine of the object and string properties, replaces a null value by assigning a
        /// fresh one through the property. That assignment calls this method again with the same
        /// name.
        /// </summary>
        private void FirePropertyChanged(string propertyName) {
            // With no subscriber the whole body is skipped, including the null replacement. An
            // instance nobody listens to can therefore keep null in Branch, Gender, ContactMedia
            // and the others.
            if(PropertyChanged != null) {
                // A null or empty name raises nothing. Every caller in this class passes a
                // non-empty literal.
                if(!string.IsNullOrEmpty(propertyName)) {
                    // Raised before the null check below, so handlers see the null value once
                    // before it is replaced.
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    // Each test is an exact, case-sensitive ordinal comparison. Only these nine
                    // names get null replacement, and a name matching none of them just ends after
                    // the event.
                    if(propertyName.Equals("Branch")) {
                        if(Branch == null) {
                            // Assigning through the property re-enters this method: the event
                            // fires again, the value is now non-null, and recursion stops after
                            // one extra level. Trace with one handler: Branch = null, event with
                            // Branch null, Branch = new PartyMstData(), event with the new
                            // instance, check fails, return.
                            Branch = new PartyMstData();
                        }
                    }
                    else if(propertyName.Equals("JoiningYear")) {
                        if(JoiningYear == null) {
                            // Same re-entry as Branch: the second "JoiningYear" event carries the
                            // new CommonMstData.
                            JoiningYear = new CommonMstData();
                        }
                    }
                    else if(propertyName.Equals("Executive")) {
                        if(Executive == null) {
                            // A second "Executive" event follows with the new instance, and
                            // recursion stops there.
                            Executive = new CommonMstData();
                        }
                    }
                    else if(propertyName.Equals("Gender")) {
                        if(Gender == null) {
                            // Re-enters once more, raising "Gender" again with the new
                            // CommonMstData.
                            Gender = new CommonMstData();
                        }
                    }
                    else if(propertyName.Equals("Reservation")) {
                        if(Reservation == null) {
                            // The new instance triggers one further "Reservation" event before
                            // returning.
                            Reservation = new CommonMstData();
                        }
                    }
                    else if(propertyName.Equals("TenthMediumofInstruction")) {
                        if(TenthMediumofInstruction == null) {
                            // Replaced through the setter, so "TenthMediumofInstruction" is raised
                            // a second time.
                            TenthMediumofInstruction = new CommonMstData();
                        }
                    }
                    else if(propertyName.Equals("TwelthMediumofInstruction")) {
                        if(TwelthMediumofInstruction == null) {
                            // Same single extra event for "TwelthMediumofInstruction".
                            TwelthMediumofInstruction = new CommonMstData();
                        }
                    }
                    else if(propertyName.Equals("CourseDesiredtoapply")) {
                        if(CourseDesiredtoapply == null) {
                            // The second "CourseDesiredtoapply" event carries the new instance,
                            // and the re-entered check then passes it over.
                            CourseDesiredtoapply = new CommonMstData();
                        }
                    }
                    else if(propertyName.Equals("ContactMedia")) {
                        if(ContactMedia == null) {
                            // String.Empty is non-null, so the re-entered call raises
                            // "ContactMedia" once more and stops.
                            ContactMedia = string.Empty;
                        }
                    }
                }
            }
        }

    }
}
