/*
 * Holds the header values of an education management screen (branch, year, class, student, fee,
 * exam, payment and personal details) as bindable properties. Almost every setter stores its value
 * and raises PropertyChanged through FirePropertyChanged. The exceptions are the auto-properties
 * VoucherSeries, VoucherNo and VoucherSeriesNo, and ExamTypeStr and ExamSequence. After notifying
 * listeners, FirePropertyChanged runs follow-ups for some names: it swaps a null reference for a
 * fresh empty object, derives Cash from AmountPaid and Card, refreshes the student's photo path,
 * and pushes price list, tax class or per-day penalty changes into the owning view model's rows.
 * Follow-ups assign through setters, so one write can cascade into further notifications. Each
 * DateTime property also has read-only string forms in three fixed layouts.
 */
using System;
using System.ComponentModel;
using System.Configuration;
using TalleTor.Constants;
using TalleTor.Helpers;

namespace PrivoLia
{
    /// <summary>
    /// Implements INotifyPropertyChanged so bound views follow each header field. It keeps a
    /// reference to its owning view model so that some header changes can update that model's body
    /// rows directly.
    /// </summary>
    public class EducationManagementHeaderData : INotifyPropertyChanged
    {
        /// <summary>
        /// Owning view model. The PriceList, TaxClass and PPD follow-ups read it to reach its
        /// material-issue and fee-collection row collections. Only the EducationManagementViewModel
        /// constructor assigns it.
        /// </summary>
        EducationManagementViewModel _viewModel;
        /// <summary>
        /// Helper that looks up the photo path of the selected student each time Student is
        /// assigned. Both constructors create it.
        /// </summary>
        MasterPropertiesHelper _mph;

        #region Header



        /// <summary>
        /// Each DateTime field is set to the moment the instance is built, time of day included, so
        /// its string forms show that day until a caller assigns another value.
        /// </summary>
        private DateTime date = DateTime.Now;
        /// <summary>
        /// Reference fields start as empty objects rather than null, so code reading members such
        /// as Student.Id works before any selection is made. For most of them FirePropertyChanged
        /// keeps this true after a later null assignment.
        /// </summary>
        private PartyMstData branch = new PartyMstData();
        private CommonMstData academicYear = new CommonMstData();
        private CommonMstData holidayList = new CommonMstData();  
        private CommonMstData stdClass = new CommonMstData();
        private CommonMstData student = new CommonMstData();
        private CommonMstData section = new CommonMstData();
        /// <summary>
        /// Fields without an access modifier are private by default in C#, the same as the
        /// neighbouring fields marked private.
        /// </summary>
        CommonMstData feeStructure = new CommonMstData();
        CommonMstData lateFeeStructure = new CommonMstData();
        private DateTime effectiveDate = DateTime.Now;
        private DateTime dueDate = DateTime.Now;
        private CommonMstData byClass = new CommonMstData();
        private CommonMstData executive = new CommonMstData();
        private CommonMstData bankName = new CommonMstData();
        private string chequeNo = string.Empty;
        private DateTime chequeDate = DateTime.Now;
        private int autoFill = 0;
        private string remarks = string.Empty;
        private string lastVNo = string.Empty;
        private CommonMstData gradeStructure = new CommonMstData();
        private int noOfPeriods = 0;
        private CommonMstData teacher = new CommonMstData();
        private int noOfSubjects = 0;
        int count = 0;
        private int copyRolNoToHTNo = 0;
        /// <summary>
        /// Unlike most reference fields, Name has no null guard in FirePropertyChanged, so a null
        /// assigned to it stays null.
        /// </summary>
        private MstType name = new MstType();
        private DateTime attendancefor = DateTime.Now;
        private CommonMstData subject = new CommonMstData();
        CommonMstData exam = new CommonMstData();
        CommonMstData examType = new CommonMstData();
        DateTime examDate = DateTime.Now;
        string admissionNo = string.Empty;
        string rollNo = string.Empty;
        private string hallTicketNo = string.Empty;
        string instrumentNo = string.Empty;
        CommonMstData admissionType = new CommonMstData();
        PartyMstData penaltyAccount = new PartyMstData();
        /// <summary>
        /// AmountPaid, Cash and Card form one payment. Cash is recomputed whenever AmountPaid or
        /// Card is assigned, so it is normally derived rather than entered.
        /// </summary>
        decimal amountPaid = 0.00m;
        decimal cash = 0.00m;
        decimal card = 0.00m;

        private DateTime startDate = DateTime.Now;
        /// <summary>
        /// ByStudent starts at 1 and ByAdmissionNo at 0. The two are separate ints, and nothing
        /// here keeps them exclusive.
        /// </summary>
        private int byStudent = 1;
        private int byAdmissionNo = 0;
        /// <summary>
        /// Starts at 1 rather than 0, unlike the other numeric fields in this class.
        /// </summary>
        private decimal exchangeRate = 1;
        /// <summary>
        /// string.Format with a string argument ignores the HH:mm specifier, because String does
        /// not implement IFormattable. This field and durationofBreakPeriods therefore start as the
        /// literal text 00:00.
        /// </summary>
        private string dayStartsat = string.Format("{0:HH:mm}", "00:00");
        private int noofDailyPeriods = 0;
        /// <summary>
        /// Read and written only through the DurationofPeriods property.
        /// </summary>
        private string durationofBreakPeriods = string.Format("{0:HH:mm}", "00:00");
        private int noofBreakPeriods = 0;
        private CommonMstData toAcademicYear = new CommonMstData();
        private CommonMstData joiningClass = new CommonMstData();
        private CommonMstData toClass = new CommonMstData();
        private CommonMstData toSection = new CommonMstData();
        private CommonMstData reason = new CommonMstData();
        private int copyForAllDays = 0;
        private int bulkStudentAdmission = 0;
        private string transportation = string.Empty;
        private int month = 0;
        private CommonMstData taxClass = new CommonMstData();
        private CommonMstData priceList = new CommonMstData();
        private MstType productGroup = new MstType();
        private int status = 0;
        private CommonMstData toFeeStructure = new CommonMstData();
        private string father = string.Empty;
        private string mother = string.Empty;
        private string mobile = string.Empty;
        private string address = string.Empty;
        private string city = string.Empty;
        /// <summary>
        /// ExamTypeStr and ExamSequence back the only two hand-written properties whose setters
        /// raise no change notification.
        /// </summary>
        private long examTypeStr = 0;
        private int examSequence = 0;
        private decimal alreadyReceivedAmount = 0;
        private decimal amounttobePaid = 0;
        private decimal advanceAmount = 0;
        private int getTransportationFee = 0;
        private int getNonTransportationFee = 0;
        private DateTime assigningDate = DateTime.Now;
        /// <summary>
        /// Per-day amount that the PPD follow-up multiplies by each fee row's LateDays.
        /// </summary>
        private decimal pPD = 0;
        private int manualVoucher = 0;
        private MstType toClassGroup = new MstType();
        private string code = string.Empty;
        private string description = string.Empty;
        private string studentGroup = string.Empty;
        private string profession = string.Empty;
        private string document1 = string.Empty;
        private string document2 = string.Empty;
        private decimal height = 0;
        private decimal weight = 0;
        private string sibblings = string.Empty;
        private string address1 = string.Empty;
        private CommonMstData course = new CommonMstData();
        private int manualSelectionForConfiguration = 0;
        private PartyMstData incomeAccount = new PartyMstData();
        private PartyMstData cashCardAccount = new PartyMstData();
        private int rst = 0;
        private int rstForConfig = 0;
        private int sT = 0;
        private CommonMstData secondLanguage = new CommonMstData();
        private CommonMstData optionalSubjects = new CommonMstData();


        private decimal feeDue = 0;
        private string wayBill = string.Empty;
        private string broker = string.Empty;
        private string driver = string.Empty;
        private string vehicle = string.Empty;
        private decimal payments = 0;
        private bool isSplit = false;

        private bool typeWiseSplit = false;
        private bool fCWFP = false;

        private int aCRGZ = 0;
        private decimal feeAmount = 0;

        private string classDesc = string.Empty;
        private string optionalSubjectsDesc = string.Empty;
        private string regVNo = string.Empty;
        private long pendingId = 0;
        private decimal balanceDue = 0;
        private long studentPreviousGroupId = 0;
        private int cardChecked = 0;

        private int import = 0;
        private int manualSelection = 0;
        private string text = string.Empty;
        private PartyMstData contraAccount = new PartyMstData();
        private CommonMstData voucherType = new CommonMstData();
        private DateTime endDate = DateTime.Now;
        private string instrumentType = string.Empty;
        private string instrumentDetails = string.Empty;
        private CommonMstData acdClass = new CommonMstData();
        private CommonMstData  acdSection = new CommonMstData();
        private string refBillNo = string.Empty;
        private CommonMstData ewstudent = new CommonMstData();
        private DateTime refBillDate = DateTime.Now;
        private DateTime doj = DateTime.Now;
        private DateTime dob = DateTime.Now;
        private int age = 0;
        private CommonMstData gender = new CommonMstData();
        private string guardian = string.Empty;
        private string fatherProfession = string.Empty;
        private string bloodGroup = string.Empty;
        private string identityMark1 = string.Empty;
        private string identityMark2 = string.Empty;
        private string motherTongue = string.Empty;
        private string siblings = string.Empty;
        private string nationality = string.Empty;
        private CommonMstData caste = new CommonMstData();
        private string address2 = string.Empty;
        private string address3 = string.Empty;
        private string state = string.Empty;
        private string country = string.Empty;
        private string pin = string.Empty;
        private string email = string.Empty;
        private string imagePath = string.Empty;

        /// <summary>
        /// Starts with an empty delegate, so raising the event before any view has subscribed runs
        /// that no-op instead of failing on null.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };

        /// <summary>
        /// Main constructor. It keeps the view model that FirePropertyChanged reaches into for
        /// PriceList, TaxClass and PPD, and creates the photo lookup helper.
        /// </summary>
        public EducationManagementHeaderData(EducationManagementViewModel viewModel)
        {
            _viewModel = viewModel;            
            _mph = new MasterPropertiesHelper();
        }        

        /// <summary>
        /// The argument is not stored, so _viewModel stays null on instances built here. The photo
        /// lookup helper is still created, so Student follow-ups keep working.
        /// </summary>
        public EducationManagementHeaderData(StudentAttendanceViewModel viewModel)
        {            
            _mph = new MasterPropertiesHelper();
        }

        /// <summary>
        /// Notification hook called by the setters after each backing field is written. It raises
        /// PropertyChanged first and only then runs the follow-up for that name. Listeners can
        /// therefore observe a null reference before the follow-up replaces it. Any follow-up that
        /// assigns a property re-enters this method through that property's setter.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                // A null or empty name is dropped without raising anything and without running any
                // follow-up.
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    // Null guard pattern used for most reference properties. Assigning null raises
                    // this name with null, then the guard assigns a new empty object through the
                    // setter. That raises the same name again, and the second pass finds a
                    // non-null value and stops, so recursion is one level deep. Example: Branch =
                    // null gives two Branch notifications, the first carrying null.
                    if (propertyName == "Branch")
                    {
                        if (Branch == null)
                        {
                            this.Branch = new PartyMstData();
                        }
                    }

                    if (propertyName == "AcademicYear")
                    {
                        if (this.AcademicYear == null)
                        {
                            this.AcademicYear = new CommonMstData();
                        }
                    }

                    if (propertyName == "HolidayList")
                    {
                        if (this.HolidayList == null)
                        {
                            this.HolidayList = new CommonMstData();
                        }
                    }

                    // Student also refreshes ImagePath from the helper using the selected
                    // student's Id. When Student was set to null, the nested assignment of the
                    // empty object runs this lookup once, and the outer pass runs it again for the
                    // same empty object.
                    if (propertyName == "Student")
                    {
                        if (this.Student == null)
                        {
                            this.Student = new CommonMstData();
                        }
                        this.ImagePath = _mph.GetMstPhotoDataByGivenId(this.Student.Id);
                    }

                    // EWStudent gets only the null guard. ImagePath is refreshed for Student
                    // alone.
                    if (propertyName == "EWStudent")
                    {
                        if (this.EWStudent == null)
                        {
                            this.EWStudent = new CommonMstData();
                        }                        
                    }

                    if (propertyName == "ToAcademicYear")
                    {
                        if (this.ToAcademicYear == null)
                        {
                            this.ToAcademicYear = new CommonMstData();
                        }
                    }

                    if (propertyName == "JoiningClass")
                    {
                        if (this.JoiningClass == null)
                        {
                            this.JoiningClass = new CommonMstData();
                        }
                    }

                    if (propertyName == "ByClass")
                    {
                        if (this.ByClass == null)
                        {
                            this.ByClass = new CommonMstData();
                        }
                    }

                    if (propertyName == "ToClass")
                    {
                        if (this.ToClass == null)
                        {
                            this.ToClass = new CommonMstData();
                        }
                    }

                    if (propertyName == "ToSection")
                    {
                        if (this.ToSection == null)
                        {
                            this.ToSection = new CommonMstData();
                        }
                    }

                    if (propertyName == "ToFeeStructure")
                    {
                        if (this.ToFeeStructure == null)
                        {
                            this.ToFeeStructure = new CommonMstData();
                        }
                    }

                    // The property named Class stores into the stdClass field. The guard matches
                    // on the property name passed by the setter, not on the field name.
                    if (propertyName == "Class")
                    {
                        if (this.Class == null)
                        {
                            this.Class = new CommonMstData();
                        }
                    }

                    if (propertyName == "Section")
                    {
                        if (this.Section == null)
                        {
                            this.Section = new CommonMstData();
                        }
                    }

                    if (propertyName == "FeeStructure")
                    {
                        if (this.FeeStructure == null)
                        {
                            this.FeeStructure = new CommonMstData();
                        }
                    }

                    if (propertyName == "LateFeeStructure")
                    {
                        if (this.LateFeeStructure == null)
                        {
                            this.LateFeeStructure = new CommonMstData();
                        }
                    }

                    if (propertyName == "Executive")
                    {
                        if (this.Executive == null)
                        {
                            this.Executive = new CommonMstData();
                        }
                    }

                    if (propertyName == "BankName")
                    {
                        if (this.BankName == null)
                        {
                            this.BankName = new CommonMstData();
                        }
                    }

                    if (propertyName == "GradeStructure")
                    {
                        if (this.GradeStructure == null)
                        {
                            this.GradeStructure = new CommonMstData();
                        }
                    }

                    if (propertyName == "Teacher")
                    {
                        if (this.Teacher == null)
                        {
                            this.Teacher = new CommonMstData();
                        }
                    }

                    if (propertyName == "Exam")
                    {
                        if (this.Exam == null)
                        {
                            this.Exam = new CommonMstData();
                        }
                    }

                    if (propertyName == "Subject")
                    {
                        if (this.Subject == null)
                        {
                            this.Subject = new CommonMstData();
                        }
                    }

                    if (propertyName == "ExamType")
                    {
                        if (this.ExamType == null)
                        {
                            this.ExamType = new CommonMstData();
                        }
                    }

                    if (propertyName == "AdmissionType")
                    {
                        if (this.AdmissionType == null)
                        {
                            this.AdmissionType = new CommonMstData();
                        }
                    }

                    if (propertyName == "Reason")
                    {
                        if (this.Reason == null)
                        {
                            this.Reason = new CommonMstData();
                        }
                    }

                    // Derives Cash from Card against AmountPaid. A positive Card covers part or
                    // all of the amount, and Cash takes the rest, floored at 0. Example with
                    // AmountPaid 1000: Card 300 gives Cash 700, Card 1000 or 1500 gives Cash 0,
                    // and Card 0 gives Cash 1000. A negative Card matches no branch and leaves
                    // Cash as it was.
                    if (propertyName.Equals("Card"))
                    {
                        if (Card > 0)
                        {
                            if (Card >= this.AmountPaid)
                            {
                                this.Cash = 0;
                            }

                            // Only a card portion below the amount leaves a cash remainder.
                            // Example: 1000 − 250 leaves 750 in Cash.
                            if (Card < this.AmountPaid)
                            {
                                this.Cash = this.AmountPaid - Card;
                            }

                            if (Card > this.AmountPaid)
                            {
                                this.Cash = 0;
                            }
                        }
                        else if (this.Card == 0)
                        {
                            // A card portion of exactly zero hands the whole amount back to cash.
                            this.Cash = this.AmountPaid;
                        }
                    }

                    // A PriceList change re-prices every material-issue row that already has a
                    // product with a positive Id, using each row's own rate routine. This branch
                    // reads _viewModel, so it expects an instance built with the
                    // EducationManagementViewModel constructor.
                    if (propertyName == "PriceList")
                    {
                        if (this.PriceList == null)
                        {
                            this.PriceList = new CommonMstData();
                        }

                        // If the row collection is null, nothing is re-priced and only the null
                        // guard above has any effect.
                        if ((this.PriceList != null) && (this._viewModel._schoolMaterialIssueBodyDataSource!=null))
                        {
                            foreach (var spq in this._viewModel._schoolMaterialIssueBodyDataSource)
                            {
                                // Rows with a product Id of 0 or less are treated as empty lines
                                // and keep their current rates.
                                if (spq.Product.BaseData.Id > 0)
                                {
                                    spq.SetRateMRPAndDiscRateByChangeOfProductOrUnit();
                                }
                            }
                        }
                    }

                    // A TaxClass change re-applies tax rates on each material-issue row whose
                    // Product is present and has a positive Id. It runs again on every assignment,
                    // even of the same object.
                    if (propertyName == "TaxClass")
                    {
                        if (this.TaxClass == null)
                        {
                            this.TaxClass = new CommonMstData();
                        }

                        if ((this.TaxClass != null) && (this._viewModel._schoolMaterialIssueBodyDataSource != null))
                        {
                            foreach (var spq in this._viewModel._schoolMaterialIssueBodyDataSource)
                            {
                                if (spq.Product != null)
                                {
                                    if (spq.Product.BaseData.Id > 0)
                                    {
                                        spq.SetTaxRates();
                                    }
                                }
                            }
                        }
                    }

                    // Recomputes late fees on every fee-collection row. A row gets PPD × LateDays
                    // only if PPD, the component Id, the fee account Id and FeeAmount are all
                    // positive. Any other row gets back its LateFeeAmountfromDB. Example: PPD 5 on
                    // a row with 12 late days gives 60, and setting PPD to 0 restores each row's
                    // stored amount.
                    if (propertyName == "PPD")
                    {                        
                        // Rows are recomputed only here, at the moment PPD is assigned. A null or
                        // empty collection means no row is touched.
                        if ((this._viewModel._feeCollectionBodyDataSource != null) && (this._viewModel._feeCollectionBodyDataSource.Count > 0))
                        {
                            foreach (var pfphc in this._viewModel._feeCollectionBodyDataSource)
                            {                                
                                if (PPD > 0 && pfphc.FeeComponent.Id > 0 && pfphc.FeeAccount.BaseData.Id > 0 && pfphc.FeeAmount > 0)
                                {
                                    pfphc.LateFeeAmount = PPD * pfphc.LateDays;
                                }
                                else
                                {
                                    pfphc.LateFeeAmount = pfphc.LateFeeAmountfromDB;
                                }
                            }
                        }
                    }

                    if (propertyName == "PenaltyAccount")
                    {
                        if (this.PenaltyAccount == null)
                        {
                            this.PenaltyAccount = new PartyMstData();
                        }                        
                    }

                    if (propertyName == "VoucherType")
                    {
                        if (this.VoucherType == null)
                        {
                            this.VoucherType = new CommonMstData();
                        }
                    }

                    if (propertyName == "ContraAccount")
                    {
                        if (this.ContraAccount == null)
                        {
                            this.ContraAccount = new PartyMstData();
                        }
                    }

                    // AmountPaid resets Cash to the full amount without looking at Card, so the
                    // Card split holds only if Card is set after AmountPaid. Example: AmountPaid
                    // 1000, then Card 300, leaves Cash 700. Assigning AmountPaid 1000 again puts
                    // Cash back to 1000 while Card stays 300.
                    if (propertyName == "AmountPaid")
                    {
                        this.Cash = this.AmountPaid;
                    }

                    // ToClassGroup is an MstType, so its fresh default is an MstType rather than a
                    // CommonMstData.
                    if (propertyName == "ToClassGroup")
                    {
                        if (this.ToClassGroup == null)
                        {
                            this.ToClassGroup = new MstType();
                        }
                    }

                    if (propertyName == "Course")
                    {
                        if (this.Course == null)
                        {
                            this.Course = new CommonMstData();
                        }
                    }

                    // Account references are declared as PartyMstData, so their null guards create
                    // PartyMstData instances. This matches Branch, PenaltyAccount and
                    // ContraAccount above.
                    if (propertyName == "IncomeAccount")
                    {
                        if (this.IncomeAccount == null)
                        {
                            this.IncomeAccount = new PartyMstData();
                        }
                    }

                    if (propertyName == "CashCardAccount")
                    {
                        if (this.CashCardAccount == null)
                        {
                            this.CashCardAccount = new PartyMstData();
                        }
                    }

                    if (propertyName == "SecondLanguage")
                    {
                        if (this.SecondLanguage == null)
                        {
                            this.SecondLanguage = new CommonMstData();
                        }
                    }

                    if (propertyName == "OptionalSubjects")
                    {
                        if (this.OptionalSubjects == null)
                        {
                            this.OptionalSubjects = new CommonMstData();
                        }
                    }

                    if (propertyName == "AcdClass")
                    {
                        if (this.AcdClass == null)
                        {
                            this.AcdClass = new CommonMstData();
                        }
                    }

                    if (propertyName == "AcdSection")
                    {
                        if (this.AcdSection == null)
                        {
                            this.AcdSection = new CommonMstData();
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Plain notifying property, the pattern most properties below follow. There is no equality
        /// check, so assigning the current value still raises the event. FirePropertyChanged has no
        /// follow-up for this name, so this class updates nothing else.
        /// </summary>
        public decimal FeeAmount
        {
            get { return this.feeAmount; }
            set { this.feeAmount = value; FirePropertyChanged("FeeAmount"); }
        }

        public decimal BalanceDue
        {
            get { return balanceDue; }
            set { this.balanceDue = value; this.FirePropertyChanged("BalanceDue"); }
        }

        public int ACRGZ
        {
            get { return this.aCRGZ; }
            set { this.aCRGZ = value; FirePropertyChanged("ACRGZ"); }
        }

        public bool TypeWiseSplit
        {
            get { return this.typeWiseSplit; }
            set { this.typeWiseSplit = value; FirePropertyChanged("TypeWiseSplit"); }
        }

        public bool FCWFP
        {
            get { return this.fCWFP; }
            set { this.fCWFP = value; FirePropertyChanged("FCWFP"); }
        }

        /// <summary>
        /// IsSplit, TypeWiseSplit and FCWFP are stored as given. Nothing in this class reads them
        /// or links them to the payment fields.
        /// </summary>
        public bool IsSplit
        {
            get { return this.isSplit; }
            set { this.isSplit = value; FirePropertyChanged("IsSplit"); }
        }

        public decimal Payments
        {
            get { return this.payments; }
            set { this.payments = value; FirePropertyChanged("Payments"); }
        }

        /// <summary>
        /// A null assigned here is replaced by an empty CommonMstData in FirePropertyChanged, as is
        /// the case for OptionalSubjects.
        /// </summary>
        public CommonMstData SecondLanguage
        {
            get { return this.secondLanguage; }
            set { this.secondLanguage = value; FirePropertyChanged("SecondLanguage"); }
        }

        public CommonMstData OptionalSubjects
        {
            get { return this.optionalSubjects; }
            set { this.optionalSubjects = value; FirePropertyChanged("OptionalSubjects"); }
        }

        /// <summary>
        /// FeeDue, BalanceDue and Payments are stored as entered. No follow-up here derives one
        /// from another or from AmountPaid.
        /// </summary>
        public decimal FeeDue
        {
            get { return this.feeDue; }
            set { this.feeDue = value; FirePropertyChanged("FeeDue"); }
        }

        public string WayBill
        {
            get { return this.wayBill; }
            set { this.wayBill = value; FirePropertyChanged("WayBill"); }
        }

        public string Broker
        {
            get { return this.broker; }
            set { this.broker = value; FirePropertyChanged("Broker"); }
        }

        public string Driver
        {
            get { return this.driver; }
            set { this.driver = value; FirePropertyChanged("Driver"); }
        }

        public string Vehicle
        {
            get { return this.vehicle; }
            set { this.vehicle = value; FirePropertyChanged("Vehicle"); }
        }

        //Configuration VM Specific Header Fields
        public int ST
        {
            get { return this.sT; }
            set { this.sT = value; FirePropertyChanged("ST"); }
        }

        public int RST
        {
            get { return this.rst; }
            set { this.rst = value; FirePropertyChanged("RST"); }
        }

        public int RSTForConfig
        {
            get { return this.rstForConfig; }
            set { this.rstForConfig = value; FirePropertyChanged("RSTForConfig"); }
        }

        public int ManualSelectionForConfiguration
        {
            get { return this.manualSelectionForConfiguration; }
            set { this.manualSelectionForConfiguration = value; FirePropertyChanged("ManualSelectionForConfiguration"); }
        }

        //DataSource VM Specific Header Fields
        public string Code
        {
            get { return this.code; }
            set { this.code = value; FirePropertyChanged("Code"); }
        }

        public string Description
        {
            get { return this.description; }
            set { this.description = value; FirePropertyChanged("Description"); }
        }

        public string StudentGroup
        {
            get { return this.studentGroup; }
            set { this.studentGroup = value; FirePropertyChanged("StudentGroup"); }
        }

        public string Profession
        {
            get { return this.profession; }
            set { this.profession = value; FirePropertyChanged("Profession"); }
        }

        public string Document1
        {
            get { return this.document1; }
            set { this.document1 = value; FirePropertyChanged("Document1"); }
        }

        public string Document2
        {
            get { return this.document2; }
            set { this.document2 = value; FirePropertyChanged("Document2"); }
        }

        /// <summary>
        /// Height and Weight are stored as given, with no range check, so zero or negative values
        /// pass through unchanged.
        /// </summary>
        public decimal Height
        {
            get { return this.height; }
            set { this.height = value; FirePropertyChanged("Height"); }
        }

        public decimal Weight
        {
            get { return this.weight; }
            set { this.weight = value; FirePropertyChanged("Weight"); }
        }

        /// <summary>
        /// Sibblings and Siblings are separate properties with separate fields. Writing one does
        /// not change the other.
        /// </summary>
        public string Sibblings
        {
            get { return this.sibblings; }
            set { this.sibblings = value; FirePropertyChanged("Sibblings"); }
        }

        /// <summary>
        /// Address1 is separate from Address, Address2 and Address3. Each has its own field and
        /// notification name.
        /// </summary>
        public string Address1
        {
            get { return this.address1; }
            set { this.address1 = value; FirePropertyChanged("Address1"); }
        }

        /// <summary>
        /// A null Course is replaced by an empty CommonMstData, so readers of Course always find an
        /// object.
        /// </summary>
        public CommonMstData Course
        {
            get { return this.course; }
            set { this.course = value; FirePropertyChanged("Course"); }
        }

        //Specifically required for Re-Calculate ToClassGroup Student Fee Assignment Logic
        public long StudentPreviousGroupId
        {
            get { return this.studentPreviousGroupId; }
            set { this.studentPreviousGroupId = value; FirePropertyChanged("StudentPreviousGroupId"); }
        }

        /// <summary>
        /// A null assignment is replaced with a new MstType, unlike ProductGroup and Name, which
        /// share the type but have no guard.
        /// </summary>
        public MstType ToClassGroup
        {
            get { return this.toClassGroup; }
            set { this.toClassGroup = value; FirePropertyChanged("ToClassGroup"); }
        }

        public int ManualVoucher
        {
            get { return this.manualVoucher; }
            set { this.manualVoucher = value; FirePropertyChanged("ManualVoucher"); }
        }

        /// <summary>
        /// Every assignment, even of an unchanged value, reruns the late-fee recomputation across
        /// the view model's fee rows.
        /// </summary>
        public decimal PPD
        {
            get { return this.pPD; }
            set { this.pPD = value; FirePropertyChanged("PPD"); }
        }

        /// <summary>
        /// Its string forms below are computed on read and raise no notification of their own. The
        /// setter raises only AssigningDate, so a binding to one of the string forms is not told
        /// when it changes.
        /// </summary>
        public DateTime AssigningDate
        {
            get { return this.assigningDate; }
            set { this.assigningDate = value; FirePropertyChanged("AssigningDate"); }
        }

        /// <summary>
        /// AsString and AsyyyyMMdd produce the same text, year first. The hyphens are literal
        /// characters in the pattern, so the separator does not follow the culture's date
        /// separator. Example: the fifth of March renders as the four-digit year, then -03-05.
        /// </summary>
        public string AssigningDateAsString
        {
            get { return assigningDate.ToString("yyyy-MM-dd"); }
        }

        public string AssigningDateAsyyyyMMdd
        {
            get { return assigningDate.ToString("yyyy-MM-dd"); }
        }

        /// <summary>
        /// Day first: the fifth of March renders as 05-03- followed by the four-digit year.
        /// </summary>
        public string AssigningDateAsddMMyyyy
        {
            get { return assigningDate.ToString("dd-MM-yyyy"); }
        }

        /// <summary>
        /// Month first: the fifth of March renders as 03-05- followed by the four-digit year.
        /// </summary>
        public string AssigningDateAsMMddyyyy
        {
            get { return assigningDate.ToString("MM-dd-yyyy"); }
        }

        public int GetNonTransportationFee
        {
            get { return this.getNonTransportationFee; }
            set { this.getNonTransportationFee = value; FirePropertyChanged("GetNonTransportationFee"); }
        }

        public int GetTransportationFee
        {
            get { return this.getTransportationFee; }
            set { this.getTransportationFee = value; FirePropertyChanged("GetTransportationFee"); }
        }

        public CommonMstData Reason
        {
            get { return this.reason; }
            set { this.reason = value; FirePropertyChanged("Reason"); }
        }

        /// <summary>
        /// AlreadyReceivedAmount, AmounttobePaid and AdvanceAmount are stored as entered. Nothing
        /// here ties them to each other or to AmountPaid.
        /// </summary>
        public decimal AlreadyReceivedAmount
        {
            get { return this.alreadyReceivedAmount; }
            set { this.alreadyReceivedAmount = value; FirePropertyChanged("AlreadyReceivedAmount"); }
        }

        public decimal AmounttobePaid
        {
            get { return this.amounttobePaid; }
            set { this.amounttobePaid = value; FirePropertyChanged("AmounttobePaid"); }
        }

        public decimal AdvanceAmount
        {
            get { return this.advanceAmount; }
            set { this.advanceAmount = value; FirePropertyChanged("AdvanceAmount"); }
        }

        /// <summary>
        /// This setter raises no change notification, so bound views do not refresh when
        /// ExamTypeStr is assigned.
        /// </summary>
        public long ExamTypeStr
        {
            get { return this.examTypeStr; }
            set { this.examTypeStr = value; }
        }

        /// <summary>
        /// Like ExamTypeStr, this setter only stores the value and raises nothing.
        /// </summary>
        public int ExamSequence
        {
            get { return this.examSequence; }
            set { this.examSequence = value; }
        }

        /// <summary>
        /// Normally written by the AmountPaid and Card follow-ups. A direct write lasts only until
        /// the next AmountPaid or Card assignment. Assigning Cash itself triggers no follow-up.
        /// </summary>
        public decimal Cash
        {
            get { return this.cash; }
            set { this.cash = value; FirePropertyChanged("Cash"); }
        }

        /// <summary>
        /// Each write recomputes Cash from the current AmountPaid. See the Card branch in
        /// FirePropertyChanged for the rules and worked values.
        /// </summary>
        public decimal Card
        {
            get { return this.card; }
            set { this.card = value; FirePropertyChanged("Card"); }
        }

        /// <summary>
        /// Separate from Card: changing this flag does not recompute Cash.
        /// </summary>
        public int CardChecked
        {
            get { return this.cardChecked; }
            set { this.cardChecked=value; FirePropertyChanged("CardChecked"); }
        }

        public int Import
        {
            get { return this.import; }
            set { this.import = value; FirePropertyChanged("Import"); }
        }

        public int ManualSelection
        {
            get { return this.manualSelection; }
            set { this.manualSelection = value; FirePropertyChanged("ManualSelection"); }
        }

        public string Text
        {
            get { return this.text; }
            set { this.text = value; FirePropertyChanged("Text"); }
        }

        /// <summary>
        /// A null assignment is replaced with an empty PartyMstData after listeners have seen the
        /// null.
        /// </summary>
        public PartyMstData ContraAccount
        {
            get { return this.contraAccount; }
            set { this.contraAccount = value; FirePropertyChanged("ContraAccount"); }
        }        

        public string Father
        {
            get { return this.father; }
            set { this.father = value; FirePropertyChanged("Father"); }
        }

        public string Mother
        {
            get { return this.mother; }
            set { this.mother = value; FirePropertyChanged("Mother"); }
        }

        public int Status
        {
            get { return this.status; }
            set { this.status = value; FirePropertyChanged("Status"); }
        }

        public string Mobile
        {
            get { return this.mobile; }
            set { this.mobile = value; FirePropertyChanged("Mobile"); }
        }

        public string Address
        {
            get { return this.address; }
            set { this.address = value; FirePropertyChanged("Address"); }
        }

        public string City
        {
            get { return this.city; }
            set { this.city = value; FirePropertyChanged("City"); }
        }

        /// <summary>
        /// A null assignment is replaced with an empty CommonMstData by the VoucherType guard.
        /// </summary>
        public CommonMstData VoucherType
        {
            get { return this.voucherType; }
            set { this.voucherType = value; FirePropertyChanged("VoucherType"); }
        }

        public CommonMstData ToFeeStructure
        {
            get { return this.toFeeStructure; }
            set { this.toFeeStructure = value; FirePropertyChanged("ToFeeStructure"); }
        }

        /// <summary>
        /// Any value, zero or negative included, is stored without a check.
        /// </summary>
        public decimal ExchangeRate
        {
            get { return this.exchangeRate; }
            set { this.exchangeRate = value; FirePropertyChanged("ExchangeRate"); }
        }

        /// <summary>
        /// There is no null guard for ProductGroup, so a null assigned here stays null.
        /// </summary>
        public MstType ProductGroup
        {
            get { return this.productGroup; }
            set { this.productGroup = value; FirePropertyChanged("ProductGroup"); }
        }

        /// <summary>
        /// Each assignment reruns SetTaxRates on the material-issue rows that have a product,
        /// through the TaxClass follow-up.
        /// </summary>
        public CommonMstData TaxClass
        {
            get { return this.taxClass; }
            set { this.taxClass = value; FirePropertyChanged("TaxClass"); }
        }

        /// <summary>
        /// Each assignment re-prices the material-issue rows that have a product, through the
        /// PriceList follow-up.
        /// </summary>
        public CommonMstData PriceList
        {
            get { return this.priceList; }
            set { this.priceList = value; FirePropertyChanged("PriceList"); }
        }

        /// <summary>
        /// Any int is stored. No month range is enforced here.
        /// </summary>
        public int Month
        {
            get { return this.month; }
            set { this.month = value; FirePropertyChanged("Month"); }
        }

        public int BulkStudentAdmission
        {
            get { return this.bulkStudentAdmission; }
            set { this.bulkStudentAdmission = value; FirePropertyChanged("BulkStudentAdmission"); }
        }

        public string Transportation
        {
            get { return this.transportation; }
            set { this.transportation = value; FirePropertyChanged("Transportation"); }
        }

        public int CopyForAllDays
        {
            get { return this.copyForAllDays; }
            set { this.copyForAllDays = value; FirePropertyChanged("CopyForAllDays"); }
        }

        public CommonMstData ToAcademicYear
        {
            get { return this.toAcademicYear; }
            set { this.toAcademicYear = value; FirePropertyChanged("ToAcademicYear"); }
        }

        public CommonMstData HolidayList
        {
            get { return this.holidayList; }
            set { this.holidayList = value; FirePropertyChanged("HolidayList"); }
        }

        public CommonMstData ToClass
        {
            get { return this.toClass; }
            set { this.toClass = value; FirePropertyChanged("ToClass"); }
        }

        public CommonMstData ToSection
        {
            get { return this.toSection; }
            set { this.toSection = value; FirePropertyChanged("ToSection"); }
        }

        /// <summary>
        /// Kept as free text with no time parsing or validation, so values in any shape are stored
        /// exactly as given.
        /// </summary>
        public string DayStartsat
        {
            get { return this.dayStartsat; }
            set { this.dayStartsat = value; FirePropertyChanged("DayStartsat"); }
        }

        /// <summary>
        /// Reads and writes the durationofBreakPeriods field and raises the DurationofPeriods name.
        /// </summary>
        public string DurationofPeriods
        {
            get { return this.durationofBreakPeriods; }
            set { this.durationofBreakPeriods = value; FirePropertyChanged("DurationofPeriods"); }
        }

        /// <summary>
        /// Period counts are plain ints with no range check. Nothing here relates daily periods to
        /// break periods.
        /// </summary>
        public int NoofDailyPeriods
        {
            get { return this.noofDailyPeriods; }
            set { this.noofDailyPeriods = value; FirePropertyChanged("NoofDailyPeriods"); }
        }

        public int NoofBreakPeriods
        {
            get { return this.noofBreakPeriods; }
            set { this.noofBreakPeriods = value; FirePropertyChanged("NoofBreakPeriods"); }
        }

        /// <summary>
        /// Setting ByStudent does not reset ByAdmissionNo, nor the reverse.
        /// </summary>
        public int ByStudent
        {
            get { return this.byStudent; }
            set { this.byStudent = value; FirePropertyChanged("ByStudent"); }
        }

        public int ByAdmissionNo
        {
            get { return this.byAdmissionNo; }
            set { this.byAdmissionNo = value; FirePropertyChanged("ByAdmissionNo"); }
        }

        public CommonMstData ByClass
        {
            get { return this.byClass; }
            set { this.byClass = value; FirePropertyChanged("ByClass"); }
        }

        /// <summary>
        /// These three auto-properties raise no notification, so bound views are not refreshed when
        /// they change. VoucherSeries and VoucherSeriesNo start as null, unlike the string fields
        /// above, which start empty. VoucherSeriesNo is not built from the other two in this class.
        /// </summary>
        public string VoucherSeries { get; set; }
        public int VoucherNo { get; set; }
        public string VoucherSeriesNo { get; set; }

        /// <summary>
        /// No ordering between StartDate and EndDate is enforced. Both start at the time of
        /// construction.
        /// </summary>
        public DateTime StartDate
        {
            get { return this.startDate; }
            set { this.startDate = value; FirePropertyChanged("StartDate"); }
        }

        /// <summary>
        /// Same year-first text as StartDateAsyyyyMMdd. Both are computed on each read.
        /// </summary>
        public string StartDateAsString
        {
            get { return startDate.ToString("yyyy-MM-dd"); }
        }

        public string StartDateAsyyyyMMdd
        {
            get { return startDate.ToString("yyyy-MM-dd"); }
        }

        public string StartDateAsddMMyyyy
        {
            get { return startDate.ToString("dd-MM-yyyy"); }
        }

        public string StartDateAsMMddyyyy
        {
            get { return startDate.ToString("MM-dd-yyyy"); }
        }

        /// <summary>
        /// EndDate may be set earlier than StartDate. The string forms below follow the same three
        /// layouts.
        /// </summary>
        public DateTime EndDate
        {
            get { return this.endDate; }
            set { this.endDate = value; FirePropertyChanged("EndDate"); }
        }

        public string EndDateAsString
        {
            get { return endDate.ToString("yyyy-MM-dd"); }
        }

        public string EndDateAsyyyyMMdd
        {
            get { return endDate.ToString("yyyy-MM-dd"); }
        }

        public string EndDateAsddMMyyyy
        {
            get { return endDate.ToString("dd-MM-yyyy"); }
        }

        public string EndDateAsMMddyyyy
        {
            get { return endDate.ToString("MM-dd-yyyy"); }
        }

        /// <summary>
        /// AdmissionNo has no link to Student here. Changing it selects no student and updates no
        /// photo.
        /// </summary>
        public string AdmissionNo
        {
            get { return this.admissionNo; }
            set { this.admissionNo = value; FirePropertyChanged("AdmissionNo"); }
        }       

        /// <summary>
        /// The instrument number, type and details are stored independently. Nothing here clears
        /// them when payment amounts change.
        /// </summary>
        public string InstrumentNo
        {
            get { return this.instrumentNo; }
            set { this.instrumentNo = value; FirePropertyChanged("InstrumentNo"); }
        }

        public string InstrumentType
        {
            get { return this.instrumentType; }
            set { this.instrumentType = value; FirePropertyChanged("InstrumentType"); }
        }

        public string InstrumentDetails
        {
            get { return this.instrumentDetails; }
            set { this.instrumentDetails = value; FirePropertyChanged("InstrumentDetails"); }
        }

        /// <summary>
        /// RollNo and HallTicketNo are stored independently. Nothing in this class copies one into
        /// the other.
        /// </summary>
        public string RollNo
        {
            get { return this.rollNo; }
            set { this.rollNo = value; FirePropertyChanged("RollNo"); }
        }

        public string HallTicketNo
        {
            get { return this.hallTicketNo; }
            set { this.hallTicketNo = value; FirePropertyChanged("HallTicketNo"); }
        }        

        /// <summary>
        /// Each write resets Cash to this amount. Set Card afterwards to split it between card and
        /// cash.
        /// </summary>
        public decimal AmountPaid
        {
            get { return this.amountPaid; }
            set { this.amountPaid = value; FirePropertyChanged("AmountPaid"); }
        }

        /// <summary>
        /// Each write, a null included, refreshes ImagePath through the photo lookup for the
        /// student's Id.
        /// </summary>
        public CommonMstData Student
        {
            get { return this.student; }
            set { this.student = value; FirePropertyChanged("Student"); }
        }        

        /// <summary>
        /// A null assignment is replaced with an empty PartyMstData.
        /// </summary>
        public PartyMstData PenaltyAccount
        {
            get { return this.penaltyAccount; }
            set { this.penaltyAccount = value; FirePropertyChanged("PenaltyAccount"); }
        }     

        public CommonMstData AdmissionType
        {
            get { return this.admissionType; }
            set { this.admissionType = value; FirePropertyChanged("AdmissionType"); }
        }

        /// <summary>
        /// Exam, ExamType and Subject each get a null guard that puts an empty CommonMstData in
        /// place of null.
        /// </summary>
        public CommonMstData Exam
        {
            get { return this.exam; }
            set { this.exam = value; FirePropertyChanged("Exam"); }
        }

        

        public CommonMstData ExamType
        {
            get { return this.examType; }
            set { this.examType = value; FirePropertyChanged("ExamType"); }
        }

        public DateTime ExamDate
        {
            get { return this.examDate; }
            set { this.examDate = value; FirePropertyChanged("ExamDate"); }
        }

        /// <summary>
        /// Computed on read in the year-first layout. ExamDate's setter does not notify for this
        /// name.
        /// </summary>
        public string ExamDateAsString
        {
            get { return examDate.ToString("yyyy-MM-dd"); }
        }

        public string ExamDateAsyyyyMMdd
        {
            get { return examDate.ToString("yyyy-MM-dd"); }
        }

        public string ExamDateAsddMMyyyy
        {
            get { return examDate.ToString("dd-MM-yyyy"); }
        }

        public string ExamDateAsMMddyyyy
        {
            get { return examDate.ToString("MM-dd-yyyy"); }
        }

        public CommonMstData Subject
        {
            get { return this.subject; }
            set { this.subject = value; FirePropertyChanged("Subject"); }
        }

        /// <summary>
        /// There is no null guard for Name, so a null assignment stays null.
        /// </summary>
        public MstType Name
        {
            get { return this.name; }
            set { this.name = value; FirePropertyChanged("Name"); }
        }

        public CommonMstData Teacher
        {
            get { return this.teacher; }
            set { this.teacher = value; FirePropertyChanged("Teacher"); }
        }

        public int NoOfSubjects
        {
            get { return this.noOfSubjects; }
            set { this.noOfSubjects = value; FirePropertyChanged("NoOfSubjects"); }
        }

        public int Count
        {
            get { return this.count; }
            set { this.count = value; FirePropertyChanged("Count"); }
        }

        public int NoOfPeriods
        {
            get { return this.noOfPeriods; }
            set { this.noOfPeriods = value; FirePropertyChanged("NoOfPeriods"); }
        }

        public int CopyRollNoToHTNo
        {
            get { return this.copyRolNoToHTNo; }
            set { this.copyRolNoToHTNo = value; FirePropertyChanged("CopyRNoToHTNo"); }
        }

        /// <summary>
        /// Date and Attendancefor are separate values. Each has its own string forms in the same
        /// three layouts.
        /// </summary>
        public DateTime Date
        {
            get { return this.date; }
            set { this.date = value; FirePropertyChanged("Date"); }
        }

        /// <summary>
        /// Year-first text, identical to DateAsyyyyMMdd, computed from the current date field on
        /// each read.
        /// </summary>
        public string DateAsString
        {
            get { return date.ToString("yyyy-MM-dd"); }
        }

        public string DateAsyyyyMMdd
        {
            get { return date.ToString("yyyy-MM-dd"); }
        }

        public string DateAsddMMyyyy
        {
            get { return date.ToString("dd-MM-yyyy"); }
        }

        public string DateAsMMddyyyy
        {
            get { return date.ToString("MM-dd-yyyy"); }
        }

        /// <summary>
        /// Attendancefor has no follow-up. Changing it does not affect Date or any other field
        /// here.
        /// </summary>
        public DateTime Attendancefor
        {
            get { return this.attendancefor; }
            set { this.attendancefor = value; FirePropertyChanged("Attendancefor"); }
        }

        public string AttendanceforAsString
        {
            get { return attendancefor.ToString("yyyy-MM-dd"); }
        }

        public string AttendanceforAsyyyyMMdd
        {
            get { return attendancefor.ToString("yyyy-MM-dd"); }
        }

        public string AttendanceforAsddMMyyyy
        {
            get { return attendancefor.ToString("dd-MM-yyyy"); }
        }

        public string AttendanceforAsMMddyyyy
        {
            get { return attendancefor.ToString("MM-dd-yyyy"); }
        }

        /// <summary>
        /// A null assignment is replaced with an empty PartyMstData, so listeners see two Branch
        /// notifications, the first carrying null.
        /// </summary>
        public PartyMstData Branch
        {
            get { return this.branch; }
            set { this.branch = value; FirePropertyChanged("Branch"); }
        }

        /// <summary>
        /// A null AcademicYear is replaced with an empty CommonMstData. ToAcademicYear is a
        /// separate value with its own guard.
        /// </summary>
        public CommonMstData AcademicYear
        {
            get { return this.academicYear; }
            set { this.academicYear = value; FirePropertyChanged("AcademicYear"); }
        }

        public CommonMstData GradeStructure
        {
            get { return this.gradeStructure; }
            set { this.gradeStructure = value; FirePropertyChanged("GradeStructure"); }
        }

        /// <summary>
        /// Exposed as Class but stored in the stdClass field. The guard in FirePropertyChanged
        /// matches on the name Class.
        /// </summary>
        public CommonMstData Class
        {
            get { return this.stdClass; }
            set { this.stdClass = value; FirePropertyChanged("Class"); }
        }

        /// <summary>
        /// AcdClass and Class are separate selections with separate fields. The same holds for
        /// AcdSection and Section.
        /// </summary>
        public CommonMstData AcdClass
        {
            get { return this.acdClass; }
            set { this.acdClass = value; FirePropertyChanged("AcdClass"); }
        }

        public CommonMstData JoiningClass
        {
            get { return this.joiningClass; }
            set { this.joiningClass = value; FirePropertyChanged("JoiningClass"); }
        }

        public CommonMstData Section
        {
            get { return this.section; }
            set { this.section = value; FirePropertyChanged("Section"); }
        }

        public CommonMstData AcdSection
        {
            get { return this.acdSection; }
            set { this.acdSection = value; FirePropertyChanged("AcdSection"); }
        }

        /// <summary>
        /// FeeStructure, ToFeeStructure and LateFeeStructure are independent selections. Each has
        /// its own null guard.
        /// </summary>
        public CommonMstData FeeStructure
        {
            get { return this.feeStructure; }
            set { this.feeStructure = value; FirePropertyChanged("FeeStructure"); }
        }

        public CommonMstData LateFeeStructure
        {
            get { return this.lateFeeStructure; }
            set { this.lateFeeStructure = value; FirePropertyChanged("LateFeeStructure");}
        }

        /// <summary>
        /// Its string forms are computed on read. EffectiveDateAsString yields the same year-first
        /// text as EffectiveDateAsyyyyMMdd.
        /// </summary>
        public DateTime EffectiveDate
        {
            get { return this.effectiveDate; }
            set { this.effectiveDate = value; FirePropertyChanged("EffectiveDate"); }
        }

        public string EffectiveDateAsyyyyMMdd
        {
            get { return effectiveDate.ToString("yyyy-MM-dd"); }
        }

        public string EffectiveDateAsddMMyyyy
        {
            get { return effectiveDate.ToString("dd-MM-yyyy"); }
        }

        public string EffectiveDateAsMMddyyyy
        {
            get { return effectiveDate.ToString("MM-dd-yyyy"); }
        }

        public string EffectiveDateAsString
        {
            get { return effectiveDate.ToString("yyyy-MM-dd"); }
        }

        /// <summary>
        /// No relation to EffectiveDate is enforced. A due date before the effective date is stored
        /// as given.
        /// </summary>
        public DateTime DueDate
        {
            get { return this.dueDate; }
            set { this.dueDate = value; FirePropertyChanged("DueDate"); }
        }

        public string DueDateAsString
        {
            get { return dueDate.ToString("yyyy-MM-dd"); }
        }

        public string DueDateAsyyyyMMdd
        {
            get { return dueDate.ToString("yyyy-MM-dd"); }
        }

        public string DueDateAsddMMyyyy
        {
            get { return dueDate.ToString("dd-MM-yyyy"); }
        }

        public string DueDateAsMMddyyyy
        {
            get { return dueDate.ToString("MM-dd-yyyy"); }
        }      

        public string RefBillNo
        {
            get { return this.refBillNo; }
            set { this.refBillNo = value; FirePropertyChanged("RefBillNo"); }
        }
        
        /// <summary>
        /// Gets only a null guard. Unlike Student, assigning it does not refresh ImagePath.
        /// </summary>
        public CommonMstData EWStudent
        {
            get { return this.ewstudent; }
            set { this.ewstudent = value; FirePropertyChanged("EWStudent"); }
        }                

        public string LastVNo
        {
            get { return this.lastVNo; }
            set { this.lastVNo = value; FirePropertyChanged("LastVNo"); }
        }

        /// <summary>
        /// The reference bill date starts at construction time, like the other dates, and has the
        /// same three string layouts.
        /// </summary>
        public DateTime RefBillDate
        {
            get { return this.refBillDate; }
            set { this.refBillDate = value; FirePropertyChanged("RefBillDate"); }
        }

        public string RefBillDateAsString
        {
            get { return refBillDate.ToString("yyyy-MM-dd"); }
        }

        public string RefBillDateAsyyyyMMdd
        {
            get { return refBillDate.ToString("yyyy-MM-dd"); }
        }

        public string RefBillDateAsddMMyyyy
        {
            get { return refBillDate.ToString("dd-MM-yyyy"); }
        }

        public string RefBillDateAsMMddyyyy
        {
            get { return refBillDate.ToString("MM-dd-yyyy"); }
        }
       
        /// <summary>
        /// A null assignment is replaced with an empty CommonMstData.
        /// </summary>
        public CommonMstData Executive
        {
            get { return this.executive; }
            set { this.executive = value; FirePropertyChanged("Executive"); }
        }

        public string Remarks
        {
            get { return this.remarks; }
            set { this.remarks = value; FirePropertyChanged("Remarks"); }
        }

        /// <summary>
        /// A null BankName is replaced with an empty CommonMstData. ChequeNo and ChequeDate are
        /// stored alongside it with no link to Card or Cash.
        /// </summary>
        public CommonMstData BankName
        {
            get { return this.bankName; }
            set { this.bankName = value; FirePropertyChanged("BankName"); }
        }

        public string ChequeNo
        {
            get { return this.chequeNo; }
            set { this.chequeNo = value; FirePropertyChanged("ChequeNo"); }
        }

        public DateTime ChequeDate
        {
            get { return this.chequeDate; }
            set { this.chequeDate = value; FirePropertyChanged("ChequeDate"); }
        }

        public int AutoFill
        {
            get { return this.autoFill; }
            set { this.autoFill = value; FirePropertyChanged("AutoFill"); }
        }        

        /// <summary>
        /// Date of joining, stored independently of DOB and Date. Its string forms follow the same
        /// three layouts.
        /// </summary>
        public DateTime DOJ
        {
            get { return this.doj; }
            set { this.doj = value; FirePropertyChanged("DOJ"); }
        }

        public string DOJAsString
        {
            get { return doj.ToString("yyyy-MM-dd"); }
        }

        public string DOJAsyyyyMMdd
        {
            get { return doj.ToString("yyyy-MM-dd"); }
        }

        public string DOJAsddMMyyyy
        {
            get { return doj.ToString("dd-MM-yyyy"); }
        }

        public string DOJAsMMddyyyy
        {
            get { return doj.ToString("MM-dd-yyyy"); }
        }

        /// <summary>
        /// DOB has no follow-up. Setting it does not recompute Age.
        /// </summary>
        public DateTime DOB
        {
                get { return this.dob; }
                set { this.dob = value; FirePropertyChanged("DOB"); }
        }

        public string DOBAsString
        {
            get { return dob.ToString("yyyy-MM-dd"); }
        }

        public string DOBAsyyyyMMdd
        {
            get { return dob.ToString("yyyy-MM-dd"); }
        }

        public string DOBAsddMMyyyy
        {
            get { return dob.ToString("dd-MM-yyyy"); }
        }

        public string DOBAsMMddyyyy
        {
            get { return dob.ToString("MM-dd-yyyy"); }
        }


        /// <summary>
        /// Stored as given and not derived from DOB here, so the two can disagree.
        /// </summary>
        public int Age
        {
            get { return this.age; }
            set { this.age = value; FirePropertyChanged("Age"); }
        }

        /// <summary>
        /// There is no null guard for Gender, so a null assignment stays null.
        /// </summary>
        public CommonMstData Gender
        {
            get { return this.gender; }
            set { this.gender = value; FirePropertyChanged("Gender"); }
        }

        public string Guardian
        {
            get { return this.guardian; }
            set { this.guardian = value; FirePropertyChanged("Guardian"); }
        }

        public string FatherProfession
        {
            get { return this.fatherProfession; }
            set { this.fatherProfession = value; FirePropertyChanged("FatherProfession"); }
        }

        public string BloodGroup
        {
            get { return this.bloodGroup; }
            set { this.bloodGroup = value; FirePropertyChanged("BloodGroup"); }
        }

        public string IdentityMark1
        {
            get { return this.identityMark1; }
            set { this.identityMark1 = value; FirePropertyChanged("IdentityMark1"); }
        }

        public string IdentityMark2
        {
            get { return this.identityMark2; }
            set { this.identityMark2 = value; FirePropertyChanged("IdentityMark2"); }
        }

        public string MotherTongue
        {
            get { return this.motherTongue; }
            set { this.motherTongue = value; FirePropertyChanged("MotherTongue"); }
        }

        public string Siblings
        {
            get { return this.siblings; }
            set { this.siblings = value; FirePropertyChanged("Siblings"); }
        }

        public string Nationality
        {
            get { return this.nationality; }
            set { this.nationality = value; FirePropertyChanged("Nationality"); }
        }

        /// <summary>
        /// There is no null guard for Caste, so a null assignment stays null.
        /// </summary>
        public CommonMstData Caste
        {
            get { return this.caste; }
            set { this.caste = value; FirePropertyChanged("Caste"); }
        }

        public string Address2
        {
            get { return this.address2; }
            set { this.address2 = value; FirePropertyChanged("Address2"); }
        }

        public string Address3
        {
            get { return this.address3; }
            set { this.address3 = value; FirePropertyChanged("Address3"); }
        }

        public string State
        {
            get { return this.state; }
            set { this.state = value; FirePropertyChanged("State"); }
        }

        public string Country
        {
            get { return this.country; }
            set { this.country = value; FirePropertyChanged("Country"); }
        }

        /// <summary>
        /// Kept as text, so leading zeros survive.
        /// </summary>
        public string PIN
        {
            get { return this.pin; }
            set { this.pin = value; FirePropertyChanged("PIN"); }
        }

        /// <summary>
        /// Stored without format validation.
        /// </summary>
        public string Email
        {
            get { return this.email; }
            set { this.email = value; FirePropertyChanged("Email"); }
        }

        /// <summary>
        /// IncomeAccount and CashCardAccount get PartyMstData defaults when null is assigned.
        /// </summary>
        public PartyMstData IncomeAccount
        {
            get { return this.incomeAccount; }
            set { this.incomeAccount = value; FirePropertyChanged("IncomeAccount"); }
        }

        public PartyMstData CashCardAccount
        {
            get { return this.cashCardAccount; }
            set { this.cashCardAccount = value; FirePropertyChanged("CashCardAccount"); }
        }

        /// <summary>
        /// Also written by the Student follow-up, so a manually assigned value is overwritten on
        /// the next Student assignment.
        /// </summary>
        public string ImagePath
        {
            get { return this.imagePath; }
            set { this.imagePath = value; FirePropertyChanged("ImagePath"); }
        }

        /// <summary>
        /// Not derived from Class here. It is set on its own and can differ from the selected
        /// class.
        /// </summary>
        public string ClassDesc
        {
            get { return this.classDesc; }
            set { this.classDesc = value; FirePropertyChanged("ClassDesc"); }
        }

        /// <summary>
        /// Not derived from OptionalSubjects here. Callers keep the two in step themselves.
        /// </summary>
        public string OptionalSubjectsDesc
        {
            get { return this.optionalSubjectsDesc; }
            set { this.optionalSubjectsDesc = value; FirePropertyChanged("OptionalSubjectsDesc"); }
        }

        public string RegVNo
        {
            get { return this.regVNo; }
            set { this.regVNo = value; FirePropertyChanged("RegVNo"); }
        }

        /// <summary>
        /// Plain notifying value with no follow-up. It starts at 0.
        /// </summary>
        public long PendingId
        {
            get { return this.pendingId; }
            set { this.pendingId = value; FirePropertyChanged("PendingId"); }
        }
        #endregion Header
    }
}
