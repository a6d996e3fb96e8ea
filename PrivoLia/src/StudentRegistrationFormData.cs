/*
 * Holds the editable state of a student registration form and of one required-document row as
 * plain bindable objects that report every property change through INotifyPropertyChanged. Each
 * setter stores its value in a private field and then calls its class's own FirePropertyChanged.
 * That method raises the event and, only while at least one handler is attached, applies a few
 * follow-up rules: it replaces some null CommonMstData members with fresh objects, reduces the
 * document row's Select to 1, and recomputes Age from DOB. These rules run after handlers have
 * seen the raw value, and some go back through a setter, so one assignment can raise two events.
 * The formatted date properties are computed on each read and raise no events of their own.
 */
using System;
using System.ComponentModel;
using TalleTor;

namespace PrivoLia
{
    /// <summary>
    /// One row of the admission documents list. It holds a numeric id, an image path, a document
    /// type and a selection flag, and each is reported to listeners when assigned.
    /// </summary>
    public class StudentAdmissionRequiredDocumentsBodyData : INotifyPropertyChanged
    {
        /// <summary>
        /// Attaching a handler here also turns on the follow-up rules in FirePropertyChanged. With
        /// no handler, values are stored exactly as assigned.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The setter does not compare old and new values, so assigning the current value still
        /// raises "TransId".
        /// </summary>
        public long TransId
        {
            get { return transId; }
            set
            {
                transId = value;
                FirePropertyChanged("TransId");
            }
        }

        /// <summary>
        /// Starts as an empty string; the setter stores any text, including null, without checking
        /// it.
        /// </summary>
        public string ImagePath
        {
            get { return imagePath; }
            set
            {
                imagePath = value;
                FirePropertyChanged("ImagePath");
            }
        }

        /// <summary>
        /// Assigning null raises "DocumentType". FirePropertyChanged then stores a new
        /// CommonMstData through this same setter, so a subscriber sees a second "DocumentType"
        /// event carrying the replacement.
        /// </summary>
        public PrivoLia.CommonMstData DocumentType
        {
            get { return documentType; }
            set
            {
                documentType = value;
                FirePropertyChanged("DocumentType");
            }
        }

        /// <summary>
        /// Listeners see the raw value first. Assigning 5 raises "Select" while the field still
        /// holds 5, and only afterwards is the field reduced to 1, with no further event. Zero and
        /// negative values are kept as given.
        /// </summary>
        public int Select
        {
            get { return select; }
            set
            {
                select = value;
                FirePropertyChanged("Select");
            }
        }

        /// <summary>
        /// Starts as its own CommonMstData rather than null, so DocumentType returns an object
        /// before anything is assigned.
        /// </summary>
        private PrivoLia.CommonMstData documentType = new PrivoLia.CommonMstData();
        private string imagePath = String.Empty;
        private int select = 0;
        private long transId = 0;

        /// <summary>
        /// Raises PropertyChanged for the given name and then applies the row's two follow-up
        /// rules. It does nothing when no handler is attached or the name is null or empty.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            // Because of this guard, the null replacement and the Select reduction below depend on
            // someone listening. An instance with no handler keeps null and keeps values above 1.
            if (PropertyChanged != null)
            {
                if (!String.IsNullOrEmpty(propertyName))
                {
                    // The event goes out before the rules below, so handlers observe the assigned
                    // value, not the corrected one.
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    if (propertyName == "DocumentType")
                    {
                        if (DocumentType == null)
                        {
                            // Going through the setter re-enters this method with "DocumentType".
                            // The new object is not null, so the recursion ends after one extra
                            // event.
                            DocumentType = new PrivoLia.CommonMstData();
                        }
                    }
                    else if (propertyName == "Select")
                    {
                        // Only positive values are touched; for 0 or -3 this branch is skipped.
                        if (select > 0)
                        {
                            // Writes the field directly and bypasses the setter, so no second
                            // "Select" event reports the change to 1.
                            select = 1;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// The full registration record. Strings default to empty, numbers to zero, CommonMstData
    /// members to fresh objects, and dates to the construction time.
    /// </summary>
    public class StudentRegistrationFormData : INotifyPropertyChanged
    {
        /// <summary>
        /// As in the row class, the null replacements and the Age calculation in
        /// FirePropertyChanged run only while a handler is attached here.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Setting null raises "Group". If a listener is present, a new CommonMstData is then
        /// stored through this setter, which raises "Group" a second time.
        /// </summary>
        public PrivoLia.CommonMstData Group
        {
            get { return group; }
            set
            {
                group = value;
                FirePropertyChanged("Group");
            }
        }

        public string PassedInOneAttempt
        {
            get { return passedInOneAttempt; }
            set
            {
                passedInOneAttempt = value;
                FirePropertyChanged("PassedInOneAttempt");
            }
        }

        /// <summary>
        /// A plain decimal with no range check; any value, including a negative one, is stored and
        /// raised.
        /// </summary>
        public decimal MarksInEnglish
        {
            get { return marksInEnglish; }
            set
            {
                marksInEnglish = value;
                FirePropertyChanged("MarksInEnglish");
            }
        }

        public string Medium
        {
            get { return medium; }
            set
            {
                medium = value;
                FirePropertyChanged("Medium");
            }
        }

        public string ClassDivision
        {
            get { return classDivision; }
            set
            {
                classDivision = value;
                FirePropertyChanged("ClassDivision");
            }
        }

        public string PreviousGroup
        {
            get { return previousGroup; }
            set
            {
                previousGroup = value;
                FirePropertyChanged("PreviousGroup");
            }
        }

        public string QualifyingExam
        {
            get { return qualifyingExam; }
            set
            {
                qualifyingExam = value;
                FirePropertyChanged("QualifyingExam");
            }
        }

        public string InterHTNo
        {
            get { return interHTNo; }
            set
            {
                interHTNo = value;
                FirePropertyChanged("InterHTNo");
            }
        }

        public string SSCHTNo
        {
            get { return sSCHTNo; }
            set
            {
                sSCHTNo = value;
                FirePropertyChanged("SSCHTNo");
            }
        }

        public string NameOfCollege
        {
            get { return nameOfCollege; }
            set
            {
                nameOfCollege = value;
                FirePropertyChanged("NameOfCollege");
            }
        }

        public string GamesAndSports
        {
            get { return gamesAndSports; }
            set
            {
                gamesAndSports = value;
                FirePropertyChanged("GamesAndSports");
            }
        }

        public string ExtraActivity
        {
            get { return extraActivity; }
            set
            {
                extraActivity = value;
                FirePropertyChanged("ExtraActivity");
            }
        }

        public string IncomeCertificateNo
        {
            get { return incomeCertificateNo; }
            set
            {
                incomeCertificateNo = value;
                FirePropertyChanged("IncomeCertificateNo");
            }
        }

        public string CertificateNo
        {
            get { return certificateNo; }
            set
            {
                certificateNo = value;
                FirePropertyChanged("CertificateNo");
            }
        }

        public string SubCaste
        {
            get { return subCaste; }
            set
            {
                subCaste = value;
                FirePropertyChanged("SubCaste");
            }
        }

        public string MothermobileNo
        {
            get { return mothermobileNo; }
            set
            {
                mothermobileNo = value;
                FirePropertyChanged("MothermobileNo");
            }
        }

        public string FathermobileNo
        {
            get { return fathermobileNo; }
            set
            {
                fathermobileNo = value;
                FirePropertyChanged("FathermobileNo");
            }
        }

        public string StudentmobileNo
        {
            get { return studentmobileNo; }
            set
            {
                studentmobileNo = value;
                FirePropertyChanged("StudentmobileNo");
            }
        }

        public string AadharCardNo
        {
            get { return aadharCardNo; }
            set
            {
                aadharCardNo = value;
                FirePropertyChanged("AadharCardNo");
            }
        }

        /// <summary>
        /// FirePropertyChanged has no branch for "AcademicYear", so a null assigned here is stored
        /// and returned as it is.
        /// </summary>
        public PrivoLia.CommonMstData AcademicYear
        {
            get { return academicYear; }
            set
            {
                academicYear = value;
                FirePropertyChanged("AcademicYear");
            }
        }

        public PrivoLia.CommonMstData OptionalSub
        {
            get { return optionalSub; }
            set
            {
                optionalSub = value;
                FirePropertyChanged("OptionalSub");
            }
        }

        /// <summary>
        /// Kept apart from FatherImagePath; assigning one never changes the other.
        /// </summary>
        public string ImagePath
        {
            get { return imagePath; }
            set
            {
                imagePath = value;
                FirePropertyChanged("ImagePath");
            }
        }

        public string FatherImagePath
        {
            get { return fatherImagePath; }
            set
            {
                fatherImagePath = value;
                FirePropertyChanged("FatherImagePath");
            }
        }

        /// <summary>
        /// None of the four ...ForConfig CommonMstData members has a branch in FirePropertyChanged,
        /// so null stays in place after assignment.
        /// </summary>
        public PrivoLia.CommonMstData BranchForConfig
        {
            get { return branchForConfig; }
            set
            {
                branchForConfig = value;
                FirePropertyChanged("BranchForConfig");
            }
        }

        public PrivoLia.CommonMstData IncomeAccountForConfig
        {
            get { return incomeAccountForConfig; }
            set
            {
                incomeAccountForConfig = value;
                FirePropertyChanged("IncomeAccountForConfig");
            }
        }

        public PrivoLia.CommonMstData CashAccountForConfig
        {
            get { return cashAccountForConfig; }
            set
            {
                cashAccountForConfig = value;
                FirePropertyChanged("CashAccountForConfig");
            }
        }

        public PrivoLia.CommonMstData CardAccountForConfig
        {
            get { return cardAccountForConfig; }
            set
            {
                cardAccountForConfig = value;
                FirePropertyChanged("CardAccountForConfig");
            }
        }

        /// <summary>
        /// Stored and raised like the other decimals. No range check is applied, so negative
        /// amounts pass through.
        /// </summary>
        public decimal RegFeeForConfig
        {
            get { return regFeeForConfig; }
            set
            {
                regFeeForConfig = value;
                FirePropertyChanged("RegFeeForConfig");
            }
        }

        public int ByCardForConfig
        {
            get { return byCardForConfig; }
            set
            {
                byCardForConfig = value;
                FirePropertyChanged("ByCardForConfig");
            }
        }

        public int ManualVoucher
        {
            get { return manualVoucher; }
            set
            {
                manualVoucher = value;
                FirePropertyChanged("ManualVoucher");
            }
        }

        /// <summary>
        /// An int kept apart from VoucherSeriesNo and LastVNo; nothing here keeps the three in
        /// step.
        /// </summary>
        public int VoucherNo
        {
            get { return voucherNo; }
            set
            {
                voucherNo = value;
                FirePropertyChanged("VoucherNo");
            }
        }

        public string VoucherSeriesNo
        {
            get { return voucherSeriesNo; }
            set
            {
                voucherSeriesNo = value;
                FirePropertyChanged("VoucherSeriesNo");
            }
        }

        public string VoucherSeries
        {
            get { return voucherSeries; }
            set
            {
                voucherSeries = value;
                FirePropertyChanged("VoucherSeries");
            }
        }

        public string LastVNo
        {
            get { return lastVNo; }
            set
            {
                lastVNo = value;
                FirePropertyChanged("LastVNo");
            }
        }

        public DateTime Date
        {
            get { return date; }
            set
            {
                date = value;
                FirePropertyChanged("Date");
            }
        }

        /// <summary>
        /// Computed on every read from the date field with a year-month-day pattern: 7 March 2024
        /// gives "2024-03-07". Assigning Date raises only "Date", so a binding on this property
        /// alone is not told to refresh.
        /// </summary>
        public string DateAsString
        {
            get
            {
                return date.ToString("yyyy-MM-dd");
            }
        }

        /// <summary>
        /// Uses the same pattern as DateAsString and so always returns the same text.
        /// </summary>
        public string DateAsyyyyMMdd
        {
            get
            {
                return date.ToString("yyyy-MM-dd");
            }
        }

        /// <summary>
        /// Day first: 7 March 2024 gives "07-03-2024".
        /// </summary>
        public string DateAsddMMyyyy
        {
            get
            {
                return date.ToString("dd-MM-yyyy");
            }
        }

        /// <summary>
        /// Month first: 7 March 2024 gives "03-07-2024". That text is also what the day-first form
        /// gives for 3 July 2024, so callers must know which form they asked for.
        /// </summary>
        public string DateAsMMddyyyy
        {
            get
            {
                return date.ToString("MM-dd-yyyy");
            }
        }

        public DateTime DOJ
        {
            get { return doj; }
            set
            {
                doj = value;
                FirePropertyChanged("DOJ");
            }
        }

        /// <summary>
        /// Applies the same year-month-day pattern to the doj field. Assigning DOJ raises only
        /// "DOJ", not this name or the other DOJ text forms.
        /// </summary>
        public string DOJAsString
        {
            get
            {
                return doj.ToString("yyyy-MM-dd");
            }
        }

        public string DOJAsyyyyMMdd
        {
            get
            {
                return doj.ToString("yyyy-MM-dd");
            }
        }

        public string DOJAsddMMyyyy
        {
            get
            {
                return doj.ToString("dd-MM-yyyy");
            }
        }

        public string DOJAsMMddyyyy
        {
            get
            {
                return doj.ToString("MM-dd-yyyy");
            }
        }

        public string AdmissionNo
        {
            get { return admissionNo; }
            set
            {
                admissionNo = value;
                FirePropertyChanged("AdmissionNo");
            }
        }

        /// <summary>
        /// Assigning a date raises "DOB". If a handler is attached, FirePropertyChanged then
        /// recomputes Age through its setter, which raises "Age" as well.
        /// </summary>
        public DateTime DOB
        {
            get { return dob; }
            set
            {
                dob = value;
                FirePropertyChanged("DOB");
            }
        }

        /// <summary>
        /// Reads through the DOB getter rather than the field; the result is the same
        /// year-month-day text.
        /// </summary>
        public string DOBAsString
        {
            get
            {
                return DOB.ToString("yyyy-MM-dd");
            }
        }

        /// <summary>
        /// Normally filled by the DOB rule in FirePropertyChanged. The setter is public, though, so
        /// a direct assignment can leave Age out of step with DOB until DOB is set again.
        /// </summary>
        public int Age
        {
            get { return age; }
            set
            {
                age = value;
                FirePropertyChanged("Age");
            }
        }

        /// <summary>
        /// On null, FirePropertyChanged stores a new CommonMstData by writing the field directly.
        /// So, unlike Branch or Caste, no second "Gender" event follows.
        /// </summary>
        public PrivoLia.CommonMstData Gender
        {
            get { return gender; }
            set
            {
                gender = value;
                FirePropertyChanged("Gender");
            }
        }

        public string Father
        {
            get { return father; }
            set
            {
                father = value;
                FirePropertyChanged("Father");
            }
        }

        public string Guardian
        {
            get { return guardian; }
            set
            {
                guardian = value;
                FirePropertyChanged("Guardian");
            }
        }

        public string Mother
        {
            get { return mother; }
            set
            {
                mother = value;
                FirePropertyChanged("Mother");
            }
        }

        public string Profession
        {
            get { return profession; }
            set
            {
                profession = value;
                FirePropertyChanged("Profession");
            }
        }

        public string BloodGroup
        {
            get { return bloodGroup; }
            set
            {
                bloodGroup = value;
                FirePropertyChanged("BloodGroup");
            }
        }

        public string IdentityMark1
        {
            get { return identityMark1; }
            set
            {
                identityMark1 = value;
                FirePropertyChanged("IdentityMark1");
            }
        }

        public string IdentityMark2
        {
            get { return identityMark2; }
            set
            {
                identityMark2 = value;
                FirePropertyChanged("IdentityMark2");
            }
        }

        public string Document1
        {
            get { return document1; }
            set
            {
                document1 = value;
                FirePropertyChanged("Document1");
            }
        }

        public string Document2
        {
            get { return document2; }
            set
            {
                document2 = value;
                FirePropertyChanged("Document2");
            }
        }

        public decimal Height
        {
            get { return height; }
            set
            {
                height = value;
                FirePropertyChanged("Height");
            }
        }

        public decimal Weight
        {
            get { return weight; }
            set
            {
                weight = value;
                FirePropertyChanged("Weight");
            }
        }

        public string MotherTongue
        {
            get { return motherTongue; }
            set
            {
                motherTongue = value;
                FirePropertyChanged("MotherTongue");
            }
        }

        public string Sibblings
        {
            get { return sibblings; }
            set
            {
                sibblings = value;
                FirePropertyChanged("Sibblings");
            }
        }

        public string Nationality
        {
            get { return nationality; }
            set
            {
                nationality = value;
                FirePropertyChanged("Nationality");
            }
        }

        /// <summary>
        /// A null value is replaced through this setter, which raises "Caste" a second time.
        /// </summary>
        public PrivoLia.CommonMstData Caste
        {
            get { return caste; }
            set
            {
                caste = value;
                FirePropertyChanged("Caste");
            }
        }

        public string Address1
        {
            get { return address1; }
            set
            {
                address1 = value;
                FirePropertyChanged("Address1");
            }
        }

        public string Address2
        {
            get { return address2; }
            set
            {
                address2 = value;
                FirePropertyChanged("Address2");
            }
        }

        public string Address3
        {
            get { return address3; }
            set
            {
                address3 = value;
                FirePropertyChanged("Address3");
            }
        }

        public string City
        {
            get { return city; }
            set
            {
                city = value;
                FirePropertyChanged("City");
            }
        }

        public string State
        {
            get { return state; }
            set
            {
                state = value;
                FirePropertyChanged("State");
            }
        }

        public string Country
        {
            get { return country; }
            set
            {
                country = value;
                FirePropertyChanged("Country");
            }
        }

        public string PIN
        {
            get { return pin; }
            set
            {
                pin = value;
                FirePropertyChanged("PIN");
            }
        }

        public string MobileNo
        {
            get { return mobileNo; }
            set
            {
                mobileNo = value;
                FirePropertyChanged("MobileNo");
            }
        }

        public string Email
        {
            get { return email; }
            set
            {
                email = value;
                FirePropertyChanged("Email");
            }
        }

        public string StudentName
        {
            get { return studentName; }
            set
            {
                studentName = value;
                FirePropertyChanged("StudentName");
            }
        }

        public string PreviousClass
        {
            get { return previousClass; }
            set
            {
                previousClass = value;
                FirePropertyChanged("PreviousClass");
            }
        }

        public string PreviousInstitute
        {
            get { return previousInstitute; }
            set
            {
                previousInstitute = value;
                FirePropertyChanged("PreviousInstitute");
            }
        }

        /// <summary>
        /// Stored independently; nothing here derives MarksPercentage or Grade from it, so each
        /// changes only when assigned.
        /// </summary>
        public decimal MarksObtained
        {
            get { return marksObtained; }
            set
            {
                marksObtained = value;
                FirePropertyChanged("MarksObtained");
            }
        }

        public decimal MarksPercentage
        {
            get { return marksPercentage; }
            set
            {
                marksPercentage = value;
                FirePropertyChanged("MarksPercentage");
            }
        }

        public string Grade
        {
            get { return grade; }
            set
            {
                grade = value;
                FirePropertyChanged("Grade");
            }
        }

        /// <summary>
        /// IncomeAccount, CashAccount and CardAccount each get the null replacement with a second
        /// event; their ...ForConfig counterparts do not.
        /// </summary>
        public PrivoLia.CommonMstData IncomeAccount
        {
            get { return incomeAccount; }
            set
            {
                incomeAccount = value;
                FirePropertyChanged("IncomeAccount");
            }
        }

        public PrivoLia.CommonMstData CashAccount
        {
            get { return cashAccount; }
            set
            {
                cashAccount = value;
                FirePropertyChanged("CashAccount");
            }
        }

        public PrivoLia.CommonMstData CardAccount
        {
            get { return cardAccount; }
            set
            {
                cardAccount = value;
                FirePropertyChanged("CardAccount");
            }
        }

        /// <summary>
        /// Kept separate from RegFeeForConfig; assigning one does not change the other.
        /// </summary>
        public decimal RegistrationFee
        {
            get { return registrationFee; }
            set
            {
                registrationFee = value;
                FirePropertyChanged("RegistrationFee");
            }
        }

        public PrivoLia.CommonMstData Branch
        {
            get { return branch; }
            set
            {
                branch = value;
                FirePropertyChanged("Branch");
            }
        }

        public string MartialStatus
        {
            get { return martialStatus; }
            set
            {
                martialStatus = value;
                FirePropertyChanged("MartialStatus");
            }
        }

        public string AnnualIncome
        {
            get { return annualIncome; }
            set
            {
                annualIncome = value;
                FirePropertyChanged("AnnualIncome");
            }
        }

        public string TestHTNo
        {
            get { return testHTNo; }
            set
            {
                testHTNo = value;
                FirePropertyChanged("TestHTNo");
            }
        }

        public string MarksinEntranceTest
        {
            get { return marksinEntranceTest; }
            set
            {
                marksinEntranceTest = value;
                FirePropertyChanged("MarksinEntranceTest");
            }
        }

        public string Remarks
        {
            get { return remarks; }
            set
            {
                remarks = value;
                FirePropertyChanged("Remarks");
            }
        }

        /// <summary>
        /// An int with no normalization. Unlike the document row's Select, any value above 1 is
        /// kept.
        /// </summary>
        public int ByCard
        {
            get { return byCard; }
            set
            {
                byCard = value;
                FirePropertyChanged("ByCard");
            }
        }

        /// <summary>
        /// The birth, entry and joining dates all default to the moment of construction. Age starts
        /// at 0, which matches what the DOB rule would give for a birth today.
        /// </summary>
        private DateTime dob = DateTime.Now;
        /// <summary>
        /// Each DateTime.Now initializer reads the clock separately, so dob, date and doj may
        /// differ slightly.
        /// </summary>
        private DateTime date = DateTime.Now;
        /// <summary>
        /// Every CommonMstData field gets its own instance, so changing the contents of one member
        /// never affects another.
        /// </summary>
        private PrivoLia.CommonMstData branch = new PrivoLia.CommonMstData();
        private string remarks = String.Empty;
        private int byCard = 0;
        private int age = 0;
        private PrivoLia.CommonMstData gender = new PrivoLia.CommonMstData();
        private PrivoLia.CommonMstData caste = new PrivoLia.CommonMstData();
        private string father = String.Empty;
        private string guardian = String.Empty;
        private string mother = String.Empty;
        private string profession = String.Empty;
        private string bloodGroup = String.Empty;
        private string identityMark1 = String.Empty;
        private string identityMark2 = String.Empty;
        private string document1 = String.Empty;
        private string document2 = String.Empty;
        private decimal height = 0;
        private decimal weight = 0;
        private string motherTongue = String.Empty;
        private string sibblings = String.Empty;
        private string nationality = String.Empty;
        private string address1 = String.Empty;
        private string address2 = String.Empty;
        private string address3 = String.Empty;
        private string city = String.Empty;
        private string state = String.Empty;
        private string country = String.Empty;
        private string pin = String.Empty;
        private string mobileNo = String.Empty;
        private string email = String.Empty;
        private string admissionNo = String.Empty;
        private DateTime doj = DateTime.Now;
        private string studentName = String.Empty;
        private string previousClass = String.Empty;
        private string previousInstitute = String.Empty;
        private decimal marksObtained = 0;
        private decimal marksPercentage = 0;
        private string grade = String.Empty;
        private PrivoLia.CommonMstData incomeAccount = new PrivoLia.CommonMstData();
        private PrivoLia.CommonMstData cashAccount = new PrivoLia.CommonMstData();
        private PrivoLia.CommonMstData cardAccount = new PrivoLia.CommonMstData();
        private decimal registrationFee = 0;
        private string lastVNo = String.Empty;
        private PrivoLia.CommonMstData branchForConfig = new PrivoLia.CommonMstData();
        private PrivoLia.CommonMstData incomeAccountForConfig = new PrivoLia.CommonMstData();
        private PrivoLia.CommonMstData cashAccountForConfig = new PrivoLia.CommonMstData();
        private PrivoLia.CommonMstData cardAccountForConfig = new PrivoLia.CommonMstData();
        private decimal regFeeForConfig = 0;
        private int byCardForConfig = 0;
        private string voucherSeries = String.Empty;
        private int voucherNo = 0;
        private int manualVoucher = 0;
        private string voucherSeriesNo = String.Empty;
        private string imagePath = String.Empty;
        private string fatherImagePath = String.Empty;
        private PrivoLia.CommonMstData optionalSub = new PrivoLia.CommonMstData();
        private PrivoLia.CommonMstData academicYear = new PrivoLia.CommonMstData();
        private string aadharCardNo = String.Empty;
        private string studentmobileNo = String.Empty;
        private string fathermobileNo = String.Empty;
        private string mothermobileNo = String.Empty;
        private string subCaste = String.Empty;
        private string certificateNo = String.Empty;
        private string incomeCertificateNo = String.Empty;
        private string extraActivity = String.Empty;
        private string gamesAndSports = String.Empty;
        private string nameOfCollege = String.Empty;
        private string sSCHTNo = String.Empty;
        private string interHTNo = String.Empty;
        private string qualifyingExam = String.Empty;
        private string previousGroup = String.Empty;
        private string classDivision = String.Empty;
        private string medium = String.Empty;
        private decimal marksInEnglish = 0;
        private string passedInOneAttempt = String.Empty;
        private PrivoLia.CommonMstData group = new PrivoLia.CommonMstData();
        private string martialStatus = String.Empty;
        private string annualIncome = String.Empty;
        private string testHTNo = String.Empty;
        private string marksinEntranceTest = String.Empty;

        /// <summary>
        /// Raises PropertyChanged, then, for the names in the branches below, repairs a null
        /// CommonMstData or recomputes Age. Any other name raises the event and nothing more.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            // Without a handler the method returns at once, so nulls are kept and Age is not
            // recalculated when DOB changes.
            if ( PropertyChanged != null )
            {
                if ( !String.IsNullOrEmpty(propertyName) )
                {
                    // Handlers run before any repair, so a handler reading Gender or Branch during
                    // the first event sees null.
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    if (propertyName == "Gender")
                    {
                        if ( gender == null )
                        {
                            // A field write with no event. Listeners that saw null keep that value
                            // until they read the property again.
                            gender = new PrivoLia.CommonMstData();
                        }
                    }
                    else if (propertyName == "Branch")
                    {
                        if ( Branch == null )
                        {
                            // The setter call re-enters this method with "Branch". The value is
                            // now not null, so it stops after that second event. The same holds
                            // for Group, Caste, OptionalSub and the three account members below.
                            Branch = new PrivoLia.CommonMstData();
                        }
                    }
                    else if (propertyName == "Group")
                    {
                        if ( Group == null )
                        {
                            Group = new PrivoLia.CommonMstData();
                        }
                    }
                    else if (propertyName == "Caste")
                    {
                        if ( Caste == null )
                        {
                            Caste = new PrivoLia.CommonMstData();
                        }
                    }
                    else if (propertyName == "OptionalSub")
                    {
                        if ( OptionalSub == null )
                        {
                            OptionalSub = new PrivoLia.CommonMstData();
                        }
                    }
                    else if (propertyName == "IncomeAccount")
                    {
                        if ( IncomeAccount == null )
                        {
                            IncomeAccount = new PrivoLia.CommonMstData();
                        }
                    }
                    else if (propertyName == "CashAccount")
                    {
                        if ( CashAccount == null )
                        {
                            CashAccount = new PrivoLia.CommonMstData();
                        }
                    }
                    else if (propertyName == "CardAccount")
                    {
                        if ( CardAccount == null )
                        {
                            CardAccount = new PrivoLia.CommonMstData();
                        }
                    }
                    else if (propertyName == "DOB")
                    {
                        // Age is the difference of calendar years, less one while this year's
                        // birthday is still ahead. Example: a birth in December of last year gives 0
                        // in January of this year. The local clock is read once,
                        // when DOB changes, so Age does not move as time passes.
                        DateTime cp = DateTime.Now;
                        // Uses the dob field and the fresh clock reading, then assigns through the
                        // Age setter, which re-enters this method with "Age" and raises it.
                        // Example: born 15 March 2010 and read on 10 March 2024 gives 2024 − 2010
                        // = 14; the month is the same but 10 < 15, so Age is 13.
                        Age = cp.Year - dob.Year - ((cp.Month < dob.Month || (cp.Month == dob.Month && cp.Day < dob.Day)) ? 1 : 0);
                    }
                }
            }
        }
    }
}
