/*
 * Holds one record's values for binding: several ids, a person's personal, family, contact and
 * academic details, account and fee choices with a parallel set of ...ForConfig choices, voucher
 * numbering strings, and several dates with fixed-format string views. Most setters store the
 * value and then call FirePropertyChanged with their own property name. GroupClassId, TransId,
 * MstId, StduentImage, UserName and Time only store it. No value is validated, computed from
 * another or kept in step with another, and every date string view is rebuilt from its DateTime on
 * each read.
 */
using System;
using TalleTor.Constants;
using System.ComponentModel;

namespace PrivoLia
{
    /// <summary>
    /// Has no constructor, so each instance starts from the field initializers at the bottom. Every
    /// DateTime starts at construction time, every string is empty, every number is 0, and each
    /// CommonMstData property holds its own new CommonMstData().
    /// </summary>
    public class SRFReportData : INotifyPropertyChanged
    {
        #region Public Properties
        /// <summary>
        /// GroupClassId, TransId and MstId are plain long values whose setters raise no
        /// PropertyChanged. A view bound to them is not told when they change, and each defaults to
        /// 0.
        /// </summary>
        public long GroupClassId
        {
            get
            {
                return groupClassId;
            }
            set
            {
                groupClassId = value;
            }
        }
        public long TransId
        {
            get
            {
                return transId;
            }
            set
            {
                transId = value;
            }
        }
        public long MstId
        {
            get
            {
                return mstId;
            }
            set
            {
                mstId = value;
            }
        }
        /// <summary>
        /// StduentImage is kept apart from ImagePath, so setting one leaves the other unchanged.
        /// This setter also raises no event.
        /// </summary>
        public String StduentImage
        {
            get
            {
                return stduentImage;
            }
            set
            {
                stduentImage = value;
            }
        }
        /// <summary>
        /// From here on, each setter passes a string literal equal to its property name. Renaming a
        /// property without its literal would make listeners receive a name that no longer matches
        /// any property.
        /// </summary>
        public int MenuItemId
        {
            get
            {
                return menuItemId;
            }
            set
            {
                menuItemId = value;
                FirePropertyChanged("MenuItemId");
            }
        }
        /// <summary>
        /// GroupId and Group live in separate fields. Assigning Group does not update GroupId, and
        /// assigning GroupId does not update Group, so callers keep them consistent.
        /// </summary>
        public String GroupId
        {
            get
            {
                return groupId;
            }
            set
            {
                groupId = value;
                FirePropertyChanged("GroupId");
            }
        }
        public CommonMstData Group
        {
            get
            {
                return group;
            }
            set
            {
                group = value;
                FirePropertyChanged("Group");
            }
        }
        /// <summary>
        /// PassedInOneAttempt is free text rather than a bool, so any string, including empty or
        /// null, is stored as given.
        /// </summary>
        public String PassedInOneAttempt
        {
            get
            {
                return passedInOneAttempt;
            }
            set
            {
                passedInOneAttempt = value;
                FirePropertyChanged("PassedInOneAttempt");
            }
        }
        /// <summary>
        /// MarksInEnglish has no bounds and no link to MarksObtained or MarksPercentage. A value
        /// above 100 or below 0 is stored unchanged.
        /// </summary>
        public decimal MarksInEnglish
        {
            get
            {
                return marksInEnglish;
            }
            set
            {
                marksInEnglish = value;
                FirePropertyChanged("MarksInEnglish");
            }
        }
        public String Medium
        {
            get
            {
                return medium;
            }
            set
            {
                medium = value;
                FirePropertyChanged("Medium");
            }
        }
        public String ClassDivision
        {
            get
            {
                return classDivision;
            }
            set
            {
                classDivision = value;
                FirePropertyChanged("ClassDivision");
            }
        }
        public String PreviousGroup
        {
            get
            {
                return previousGroup;
            }
            set
            {
                previousGroup = value;
                FirePropertyChanged("PreviousGroup");
            }
        }
        public String QualifyingExam
        {
            get
            {
                return qualifyingExam;
            }
            set
            {
                qualifyingExam = value;
                FirePropertyChanged("QualifyingExam");
            }
        }
        /// <summary>
        /// InterHTNo and SSCHTNo are separate strings with no format check. Each raises its event
        /// under its own property name, so a listener on one is not told of changes to the other.
        /// </summary>
        public String InterHTNo
        {
            get
            {
                return interHTNo;
            }
            set
            {
                interHTNo = value;
                FirePropertyChanged("InterHTNo");
            }
        }
        public String SSCHTNo
        {
            get
            {
                return sSCHTNo;
            }
            set
            {
                sSCHTNo = value;
                FirePropertyChanged("SSCHTNo");
            }
        }
        public String NameOfCollege
        {
            get
            {
                return nameOfCollege;
            }
            set
            {
                nameOfCollege = value;
                FirePropertyChanged("NameOfCollege");
            }
        }
        public String GamesAndSports
        {
            get
            {
                return gamesAndSports;
            }
            set
            {
                gamesAndSports = value;
                FirePropertyChanged("GamesAndSports");
            }
        }
        public String ExtraActivity
        {
            get
            {
                return extraActivity;
            }
            set
            {
                extraActivity = value;
                FirePropertyChanged("ExtraActivity");
            }
        }
        /// <summary>
        /// IncomeCertificateNo and CertificateNo are independent strings. Setting one leaves the
        /// other unchanged.
        /// </summary>
        public String IncomeCertificateNo
        {
            get
            {
                return incomeCertificateNo;
            }
            set
            {
                incomeCertificateNo = value;
                FirePropertyChanged("IncomeCertificateNo");
            }
        }
        public String CertificateNo
        {
            get
            {
                return certificateNo;
            }
            set
            {
                certificateNo = value;
                FirePropertyChanged("CertificateNo");
            }
        }
        public String SubCaste
        {
            get
            {
                return subCaste;
            }
            set
            {
                subCaste = value;
                FirePropertyChanged("SubCaste");
            }
        }
        /// <summary>
        /// MothermobileNo, FathermobileNo, StudentmobileNo and the general MobileNo further down
        /// are four independent strings with no format check. They default to empty, but a null
        /// assignment stays null.
        /// </summary>
        public String MothermobileNo
        {
            get
            {
                return mothermobileNo;
            }
            set
            {
                mothermobileNo = value;
                FirePropertyChanged("MothermobileNo");
            }
        }
        public String FathermobileNo
        {
            get
            {
                return fathermobileNo;
            }
            set
            {
                fathermobileNo = value;
                FirePropertyChanged("FathermobileNo");
            }
        }
        public String StudentmobileNo
        {
            get
            {
                return studentmobileNo;
            }
            set
            {
                studentmobileNo = value;
                FirePropertyChanged("StudentmobileNo");
            }
        }
        /// <summary>
        /// Stored as text, so leading zeros and any spacing in the number survive, where a numeric
        /// type would drop them. No length or digit check is applied.
        /// </summary>
        public String AadharCardNo
        {
            get
            {
                return aadharCardNo;
            }
            set
            {
                aadharCardNo = value;
                FirePropertyChanged("AadharCardNo");
            }
        }
        public String ImagePath
        {
            get
            {
                return imagePath;
            }
            set
            {
                imagePath = value;
                FirePropertyChanged("ImagePath");
            }
        }
        public String OptionalSub
        {
            get
            {
                return optionalSub;
            }
            set
            {
                optionalSub = value;
                FirePropertyChanged("OptionalSub");
            }
        }
        public String AcademicYear
        {
            get
            {
                return academicYear;
            }
            set
            {
                academicYear = value;
                FirePropertyChanged("AcademicYear");
            }
        }
        /// <summary>
        /// BranchForConfig, IncomeAccountForConfig, CashAccountForConfig, CardAccountForConfig,
        /// RegFeeForConfig and ByCardForConfig parallel Branch, IncomeAccount, CashAccount,
        /// CardAccount, RegistrationFee and ByCard. The two sets use separate fields, and nothing
        /// here copies one set into the other, so setting one set leaves the other at its previous
        /// value.
        /// </summary>
        public CommonMstData BranchForConfig
        {
            get
            {
                return branchForConfig;
            }
            set
            {
                branchForConfig = value;
                FirePropertyChanged("BranchForConfig");
            }
        }
        public CommonMstData IncomeAccountForConfig
        {
            get
            {
                return incomeAccountForConfig;
            }
            set
            {
                incomeAccountForConfig = value;
                FirePropertyChanged("IncomeAccountForConfig");
            }
        }
        public CommonMstData CashAccountForConfig
        {
            get
            {
                return cashAccountForConfig;
            }
            set
            {
                cashAccountForConfig = value;
                FirePropertyChanged("CashAccountForConfig");
            }
        }
        public CommonMstData CardAccountForConfig
        {
            get
            {
                return cardAccountForConfig;
            }
            set
            {
                cardAccountForConfig = value;
                FirePropertyChanged("CardAccountForConfig");
            }
        }
        /// <summary>
        /// RegFeeForConfig is an unbounded decimal defaulting to 0. It is separate from
        /// RegistrationFee further down.
        /// </summary>
        public decimal RegFeeForConfig
        {
            get
            {
                return regFeeForConfig;
            }
            set
            {
                regFeeForConfig = value;
                FirePropertyChanged("RegFeeForConfig");
            }
        }
        /// <summary>
        /// ByCardForConfig, ManualVoucher and ByCard are ints rather than bools. No range is
        /// enforced, so any int is stored, with 0 as the default.
        /// </summary>
        public int ByCardForConfig
        {
            get
            {
                return byCardForConfig;
            }
            set
            {
                byCardForConfig = value;
                FirePropertyChanged("ByCardForConfig");
            }
        }
        public int ManualVoucher
        {
            get
            {
                return manualVoucher;
            }
            set
            {
                manualVoucher = value;
                FirePropertyChanged("ManualVoucher");
            }
        }
        /// <summary>
        /// VoucherSeriesNo, VoucherSeries, LastVNo, VoucherNo, VN and VS are all independent
        /// strings. None is built from the others, so keeping a series and its last number in step
        /// is left to the caller.
        /// </summary>
        public String VoucherSeriesNo
        {
            get
            {
                return voucherSeriesNo;
            }
            set
            {
                voucherSeriesNo = value;
                FirePropertyChanged("VoucherSeriesNo");
            }
        }
        public String VoucherSeries
        {
            get
            {
                return voucherSeries;
            }
            set
            {
                voucherSeries = value;
                FirePropertyChanged("VoucherSeries");
            }
        }
        public String LastVNo
        {
            get
            {
                return lastVNo;
            }
            set
            {
                lastVNo = value;
                FirePropertyChanged("LastVNo");
            }
        }
        /// <summary>
        /// Date here is a DateTime, unlike the string Date in ProductsMasterHistoryData. It
        /// defaults to construction time, time of day included, and the string views below drop
        /// that time.
        /// </summary>
        public DateTime Date
        {
            get
            {
                return date;
            }
            set
            {
                date = value;
                FirePropertyChanged("Date");
            }
        }
        /// <summary>
        /// DateAsString and DateAsyyyyMMdd return identical text. Both read the date field
        /// directly, so they always match Date. In these custom patterns yyyy is the four-digit
        /// year, MM and dd are zero-padded (month 3 becomes 03), and the hyphens are literal.
        /// </summary>
        public string DateAsString { get { return date.ToString("yyyy-MM-dd"); } }
        public string DateAsyyyyMMdd { get { return date.ToString("yyyy-MM-dd"); } }
        /// <summary>
        /// DateAsddMMyyyy and DateAsMMddyyyy differ only in order, day-month-year versus
        /// month-day-year. None of the four Date views raises an event of its own: a change is
        /// announced only as Date.
        /// </summary>
        public string DateAsddMMyyyy { get { return date.ToString("dd-MM-yyyy"); } }
        public string DateAsMMddyyyy { get { return date.ToString("MM-dd-yyyy"); } }
        /// <summary>
        /// DOJ works like Date: a DateTime that defaults to construction time, with four read-only
        /// views below that reuse the same four patterns on the doj field.
        /// </summary>
        public DateTime DOJ
        {
            get
            {
                return doj;
            }
            set
            {
                doj = value;
                FirePropertyChanged("DOJ");
            }
        }
        /// <summary>
        /// As with Date, DOJAsString and DOJAsyyyyMMdd give identical output, and none of these
        /// views is announced when DOJ changes.
        /// </summary>
        public string DOJAsString { get { return doj.ToString("yyyy-MM-dd"); } }
        public string DOJAsyyyyMMdd { get { return doj.ToString("yyyy-MM-dd"); } }
        public string DOJAsddMMyyyy { get { return doj.ToString("dd-MM-yyyy"); } }
        public string DOJAsMMddyyyy { get { return doj.ToString("MM-dd-yyyy"); } }
        /// <summary>
        /// AdmissionNo is a plain string with no uniqueness or format check. The empty default
        /// means "not set".
        /// </summary>
        public String AdmissionNo
        {
            get
            {
                return admissionNo;
            }
            set
            {
                admissionNo = value;
                FirePropertyChanged("AdmissionNo");
            }
        }
        /// <summary>
        /// DOB has only one string view, DOBAsString in yyyy-MM-dd, and no dd-MM-yyyy or MM-dd-yyyy
        /// form like Date and DOJ have.
        /// </summary>
        public DateTime DOB
        {
            get
            {
                return dob;
            }
            set
            {
                dob = value;
                FirePropertyChanged("DOB");
            }
        }
        /// <summary>
        /// FromDate and ToDate are stored independently. Neither setter checks their order, so an
        /// inverted range is kept as given.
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
                FirePropertyChanged("FromDate");
            }
        }
        /// <summary>
        /// Reads through the FromDate property rather than the field. Both give the same value
        /// because the getter adds nothing. A change is announced only as FromDate.
        /// </summary>
        public string FromDateAsyyyyMMdd { get { return FromDate.ToString("yyyy-MM-dd"); } }
        public DateTime ToDate
        {
            get
            {
                return toDate;
            }
            set
            {
                toDate = value;
                FirePropertyChanged("ToDate");
            }
        }
        /// <summary>
        /// Like FromDateAsyyyyMMdd, ToDateAsyyyyMMdd and DOBAsString go through their properties
        /// and drop the time of day, so two instants on the same calendar day give the same string.
        /// </summary>
        public string ToDateAsyyyyMMdd { get { return ToDate.ToString("yyyy-MM-dd"); } }
        public string DOBAsString { get { return DOB.ToString("yyyy-MM-dd"); } }
        /// <summary>
        /// Branch is a plain string kept apart from BranchForConfig. Assigning one does not update
        /// the other.
        /// </summary>
        public String Branch
        {
            get
            {
                return branch;
            }
            set
            {
                branch = value;
                FirePropertyChanged("Branch");
            }
        }
        /// <summary>
        /// Age is stored, not computed from DOB. Its field has no initializer and so starts at 0,
        /// and setting DOB leaves Age unchanged.
        /// </summary>
        public Int32 Age
        {
            get
            {
                return age;
            }
            set
            {
                age = value;
                FirePropertyChanged("Age");
            }
        }
        public String Caste
        {
            get
            {
                return caste;
            }
            set
            {
                caste = value;
                FirePropertyChanged("Caste");
            }
        }
        /// <summary>
        /// Father, Guardian and Mother are independent strings with no requirement that any be
        /// filled. Each raises its own event name.
        /// </summary>
        public String Father
        {
            get
            {
                return father;
            }
            set
            {
                father = value;
                FirePropertyChanged("Father");
            }
        }
        public String Guardian
        {
            get
            {
                return guardian;
            }
            set
            {
                guardian = value;
                FirePropertyChanged("Guardian");
            }
        }
        public String Mother
        {
            get
            {
                return mother;
            }
            set
            {
                mother = value;
                FirePropertyChanged("Mother");
            }
        }
        public String Profession
        {
            get
            {
                return profession;
            }
            set
            {
                profession = value;
                FirePropertyChanged("Profession");
            }
        }
        public String BloodGroup
        {
            get
            {
                return bloodGroup;
            }
            set
            {
                bloodGroup = value;
                FirePropertyChanged("BloodGroup");
            }
        }
        /// <summary>
        /// IdentityMark1, IdentityMark2, Document1 and Document2 are fixed pairs of plain strings.
        /// Their content is not checked.
        /// </summary>
        public String IdentityMark1
        {
            get
            {
                return identityMark1;
            }
            set
            {
                identityMark1 = value;
                FirePropertyChanged("IdentityMark1");
            }
        }
        public String IdentityMark2
        {
            get
            {
                return identityMark2;
            }
            set
            {
                identityMark2 = value;
                FirePropertyChanged("IdentityMark2");
            }
        }
        public String Document1
        {
            get
            {
                return document1;
            }
            set
            {
                document1 = value;
                FirePropertyChanged("Document1");
            }
        }
        public String Document2
        {
            get
            {
                return document2;
            }
            set
            {
                document2 = value;
                FirePropertyChanged("Document2");
            }
        }
        /// <summary>
        /// Height and Weight are decimals with no unit or range enforced. Both default to 0, so a
        /// fresh instance and one explicitly given 0 look the same.
        /// </summary>
        public decimal Height
        {
            get
            {
                return height;
            }
            set
            {
                height = value;
                FirePropertyChanged("Height");
            }
        }
        public decimal Weight
        {
            get
            {
                return weight;
            }
            set
            {
                weight = value;
                FirePropertyChanged("Weight");
            }
        }
        public String MotherTongue
        {
            get
            {
                return motherTongue;
            }
            set
            {
                motherTongue = value;
                FirePropertyChanged("MotherTongue");
            }
        }
        /// <summary>
        /// Sibblings is held as free text, not a count, so no numeric check applies.
        /// </summary>
        public String Sibblings
        {
            get
            {
                return sibblings;
            }
            set
            {
                sibblings = value;
                FirePropertyChanged("Sibblings");
            }
        }
        public String Nationality
        {
            get
            {
                return nationality;
            }
            set
            {
                nationality = value;
                FirePropertyChanged("Nationality");
            }
        }
        /// <summary>
        /// Address1 to Address3, City, State, Country and PIN are independent strings. None is
        /// split, joined or checked against another, and PIN is text, so leading zeros are kept.
        /// </summary>
        public String Address1
        {
            get
            {
                return address1;
            }
            set
            {
                address1 = value;
                FirePropertyChanged("Address1");
            }
        }
        public String Address2
        {
            get
            {
                return address2;
            }
            set
            {
                address2 = value;
                FirePropertyChanged("Address2");
            }
        }
        public String Address3
        {
            get
            {
                return address3;
            }
            set
            {
                address3 = value;
                FirePropertyChanged("Address3");
            }
        }
        public String City
        {
            get
            {
                return city;
            }
            set
            {
                city = value;
                FirePropertyChanged("City");
            }
        }
        public String State
        {
            get
            {
                return state;
            }
            set
            {
                state = value;
                FirePropertyChanged("State");
            }
        }
        public String Country
        {
            get
            {
                return country;
            }
            set
            {
                country = value;
                FirePropertyChanged("Country");
            }
        }
        public String PIN
        {
            get
            {
                return pin;
            }
            set
            {
                pin = value;
                FirePropertyChanged("PIN");
            }
        }
        public String MobileNo
        {
            get
            {
                return mobileNo;
            }
            set
            {
                mobileNo = value;
                FirePropertyChanged("MobileNo");
            }
        }
        public String Email
        {
            get
            {
                return email;
            }
            set
            {
                email = value;
                FirePropertyChanged("Email");
            }
        }
        /// <summary>
        /// StudentName is the only person-name field for the record itself. It has no trimming or
        /// emptiness check.
        /// </summary>
        public String StudentName
        {
            get
            {
                return studentName;
            }
            set
            {
                studentName = value;
                FirePropertyChanged("StudentName");
            }
        }
        public String PreviousClass
        {
            get
            {
                return previousClass;
            }
            set
            {
                previousClass = value;
                FirePropertyChanged("PreviousClass");
            }
        }
        public String PreviousInstitute
        {
            get
            {
                return previousInstitute;
            }
            set
            {
                previousInstitute = value;
                FirePropertyChanged("PreviousInstitute");
            }
        }
        /// <summary>
        /// MarksObtained and MarksPercentage are both stored. Setting MarksObtained does not
        /// recompute MarksPercentage, and Grade is not derived from either.
        /// </summary>
        public decimal MarksObtained
        {
            get
            {
                return marksObtained;
            }
            set
            {
                marksObtained = value;
                FirePropertyChanged("MarksObtained");
            }
        }
        public decimal MarksPercentage
        {
            get
            {
                return marksPercentage;
            }
            set
            {
                marksPercentage = value;
                FirePropertyChanged("MarksPercentage");
            }
        }
        public String Grade
        {
            get
            {
                return grade;
            }
            set
            {
                grade = value;
                FirePropertyChanged("Grade");
            }
        }
        /// <summary>
        /// IncomeAccount, CashAccount and CardAccount each start as their own new CommonMstData(),
        /// separate from the ...ForConfig defaults.
        /// </summary>
        public CommonMstData IncomeAccount
        {
            get
            {
                return incomeAccount;
            }
            set
            {
                incomeAccount = value;
                FirePropertyChanged("IncomeAccount");
            }
        }
        public CommonMstData CashAccount
        {
            get
            {
                return cashAccount;
            }
            set
            {
                cashAccount = value;
                FirePropertyChanged("CashAccount");
            }
        }
        public CommonMstData CardAccount
        {
            get
            {
                return cardAccount;
            }
            set
            {
                cardAccount = value;
                FirePropertyChanged("CardAccount");
            }
        }
        /// <summary>
        /// RegistrationFee is an unbounded decimal defaulting to 0. Negative values are stored as
        /// given.
        /// </summary>
        public decimal RegistrationFee
        {
            get
            {
                return registrationFee;
            }
            set
            {
                registrationFee = value;
                FirePropertyChanged("RegistrationFee");
            }
        }
        public String Remarks
        {
            get
            {
                return remarks;
            }
            set
            {
                remarks = value;
                FirePropertyChanged("Remarks");
            }
        }
        /// <summary>
        /// ByCard is an Int32 with no range, defaulting to 0. It is independent of ByCardForConfig.
        /// </summary>
        public Int32 ByCard
        {
            get
            {
                return byCard;
            }
            set
            {
                byCard = value;
                FirePropertyChanged("ByCard");
            }
        }
        /// <summary>
        /// Like the ids at the top, UserName and Time store without raising PropertyChanged. A
        /// bound view keeps showing the value it last read until it reads again.
        /// </summary>
        public String UserName
        {
            get
            {
                return userName;
            }
            set
            {
                userName = value;
            }
        }
        public String Time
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
        /// VoucherNo, VN and VS raise events under their own names. Assigning VS or VN does not
        /// rebuild VoucherNo, and the reverse also holds.
        /// </summary>
        public string VoucherNo
        {
            get
            {
                return voucherNo;
            }
            set
            {
                voucherNo = value;
                FirePropertyChanged("VoucherNo");
            }
        }
        public string VN
        {
            get
            {
                return vN;
            }
            set
            {
                vN = value;
                FirePropertyChanged("VN");
            }
        }
        public string VS
        {
            get
            {
                return vS;
            }
            set
            {
                vS = value;
                FirePropertyChanged("VS");
            }
        }

        #endregion Public Properties
        #region INotifyPropertyChanged Members Region

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Does nothing when no handler is attached, and drops a null or empty name instead of
        /// sending it. WPF bindings read an empty name as "all properties changed", so that
        /// broadcast never starts here. Handlers run synchronously before the calling setter
        /// returns.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!String.IsNullOrEmpty(propertyName))
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion INotifyPropertyChanged Members Region

        #region Private and Protected Members
        /// <summary>
        /// Fields are not in property order. Each is written by exactly one setter above, and every
        /// string field starts as string.Empty rather than null.
        /// </summary>
        private string vS = string.Empty;
        private string vN = string.Empty;
        private string userName = string.Empty;
        private string time = string.Empty;
        private string voucherNo = string.Empty;
        /// <summary>
        /// dob, date, fromDate, toDate and doj each read DateTime.Now separately during
        /// construction. They hold local time including the time of day and can differ by a few
        /// ticks.
        /// </summary>
        private DateTime dob = DateTime.Now;
        private DateTime date = DateTime.Now;
        private DateTime fromDate = DateTime.Now;
        private DateTime toDate = DateTime.Now;
        private string branch = string.Empty;
        private string remarks = string.Empty;
        private int byCard = 0;
        /// <summary>
        /// age has no initializer, so the language default 0 applies. This matches the explicit 0
        /// on byCard.
        /// </summary>
        private int age;
        private string caste = string.Empty;
        private string father = string.Empty;
        private string guardian = string.Empty;
        private string mother = string.Empty;
        private string profession = string.Empty;
        private string bloodGroup = string.Empty;
        private string identityMark1 = string.Empty;
        private string identityMark2 = string.Empty;
        private string document1 = string.Empty;
        private string document2 = string.Empty;
        /// <summary>
        /// height uses the 0m literal and weight uses 0, but both give a decimal zero.
        /// </summary>
        private decimal height = 0m;
        private decimal weight = 0;
        private string motherTongue = string.Empty;
        private string sibblings = string.Empty;
        private string nationality = string.Empty;
        private string address1 = string.Empty;
        private string address2 = string.Empty;
        private string address3 = string.Empty;
        private string city = string.Empty;
        private string state = string.Empty;
        private string country = string.Empty;
        private string pin = string.Empty;
        private string mobileNo = string.Empty;
        private string email = string.Empty;
        private string admissionNo = string.Empty;
        private DateTime doj = DateTime.Now;
        private string studentName = string.Empty;
        private string previousClass = string.Empty;
        private string previousInstitute = string.Empty;
        private decimal marksObtained = 0;
        private decimal marksPercentage = 0;
        private string grade = string.Empty;
        /// <summary>
        /// Each CommonMstData field gets its own new CommonMstData() at construction. The account
        /// fields and their ...ForConfig counterparts therefore start as separate values.
        /// </summary>
        private CommonMstData incomeAccount = new CommonMstData();
        private CommonMstData cashAccount = new CommonMstData();
        private CommonMstData cardAccount = new CommonMstData();
        private decimal registrationFee = 0;
        /// <summary>
        /// lastVNo, voucherSeries and voucherSeriesNo start empty, and manualVoucher starts at 0.
        /// Nothing here fills them from each other.
        /// </summary>
        private string lastVNo = string.Empty;
        private CommonMstData branchForConfig = new CommonMstData();
        private CommonMstData incomeAccountForConfig = new CommonMstData();
        private CommonMstData cashAccountForConfig = new CommonMstData();
        private CommonMstData cardAccountForConfig = new CommonMstData();
        private decimal regFeeForConfig = 0;
        private int byCardForConfig = 0;
        private string voucherSeries = string.Empty;
        private int manualVoucher = 0;
        private string voucherSeriesNo = string.Empty;
        private string imagePath = string.Empty;
        private string optionalSub = string.Empty;
        private string academicYear = string.Empty;
        private string aadharCardNo = string.Empty;
        private string studentmobileNo = string.Empty;
        private string fathermobileNo = string.Empty;
        private string mothermobileNo = string.Empty;
        private string subCaste = string.Empty;
        private string certificateNo = string.Empty;
        private string incomeCertificateNo = string.Empty;
        private string extraActivity = string.Empty;
        private string gamesAndSports = string.Empty;
        private string nameOfCollege = string.Empty;
        private string sSCHTNo = string.Empty;
        private string interHTNo = string.Empty;
        private string qualifyingExam = string.Empty;
        private string previousGroup = string.Empty;
        private string classDivision = string.Empty;
        private string medium = string.Empty;
        private decimal marksInEnglish = 0;
        private string passedInOneAttempt = string.Empty;
        private CommonMstData group = new CommonMstData();
        private string groupId = string.Empty;
        /// <summary>
        /// menuItemId, transId, groupClassId and mstId all start at 0. From these fields alone, a
        /// fresh instance cannot be told apart from one explicitly given id 0.
        /// </summary>
        private int menuItemId = 0;
        private string stduentImage = string.Empty;
        private long transId = 0;
        private long groupClassId = 0;
        private long mstId = 0;
        #endregion Private Protected Members
    }
}
