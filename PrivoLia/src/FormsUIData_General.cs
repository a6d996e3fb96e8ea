/*
 * Two bindable data holders for an application form: a header with applicant, passport, branch,
 * course and voucher details, and a per-subject marks row. Each setter stores its value and then
 * calls the class's private FirePropertyChanged, which raises PropertyChanged and afterwards runs
 * side effects. In the header those side effects replace a null reference value with a fresh empty
 * object. In the marks row they recompute Total and Percentage. The side effects run only while
 * something is subscribed to PropertyChanged, so an object filled in before any binding exists
 * keeps nulls and stale totals.
 */
using System;
using System.ComponentModel;
using TalleTor.Constants;


namespace PrivoLia {
	/// <summary>
	/// Reference-typed fields start as empty objects so that bindings reading nested members find a
	/// value on a new instance.
	/// </summary>
	public class ApplicationFormHeaderData :INotifyPropertyChanged {

		/// <summary>
		/// Every DateTime field takes the clock time at construction, so an untouched form reports
		/// its creation moment rather than DateTime.MinValue.
		/// </summary>
		DateTime date = DateTime.Now;
		string name   = string.Empty;
		MstType group = new MstType();
		CommonMstData gender = new CommonMstData();
		DateTime dob         = DateTime.Now;
		string placeofBirth  = string.Empty;
		string nationality   = string.Empty;
		string nameoftheParent = string.Empty;
		string occupation    = string.Empty;
		string passportFileNo = string.Empty;
		string passportNumber = string.Empty;
		string place          = string.Empty;
		DateTime dateofSubmission = DateTime.Now;
		DateTime dateofIssue      = DateTime.Now;
		DateTime dateofExpiry     = DateTime.Now;
		PartyMstData branch       = new PartyMstData();
		CommonMstData executive   = new CommonMstData();
		string remarks              = string.Empty;
		CommonMstData admissionType = new CommonMstData();
		CommonMstData cjCountry     = new CommonMstData();
		CommonMstData student       = new CommonMstData();
		CommonMstData joiningYear   = new CommonMstData();
		CommonMstData university    = new CommonMstData();
		CommonMstData courses       = new CommonMstData();
		CommonMstData feeStructure  = new CommonMstData();
		string enquiryNo          = string.Empty;
		string status             = string.Empty;
		int manualVoucher         = 0;

		public int ManualVoucher {
			get { return manualVoucher; }
			set { manualVoucher = value; FirePropertyChanged ("ManualVoucher"); }
		}

		/// <summary>
		/// Unlike the other properties, the three voucher auto-properties raise no change
		/// notification, so bound views see them only when they re-read.
		/// </summary>
		public string VoucherSeries {
			get;
			set;
		}

		public int VoucherNo {
			get;
			set;
		}

		public string VoucherSeriesNo {
			get;
			set;
		}

		public string EnquiryNo {
			get { return enquiryNo; }
			set { enquiryNo = value; FirePropertyChanged("EnquiryNo"); }
		}

		public string Status {
			get { return status; }
			set { status = value; FirePropertyChanged("Status");  }
		}

		public CommonMstData Student {
			get { return student; }
			set { student = value; FirePropertyChanged("Student");   }
		}

		public MstType Group {
			get { return group; }
			set { group = value; FirePropertyChanged ("Group"); }
		}

		public CommonMstData JoiningYear {
			get { return joiningYear; }
			set { joiningYear = value; FirePropertyChanged ("JoiningYear"); }
		}
		public CommonMstData University {
			get { return university;}
			set { university = value; FirePropertyChanged ("University"); }
		}
		public CommonMstData Courses {
			get { return courses; }
			set { courses = value; FirePropertyChanged ("Courses"); }
		}
		public CommonMstData FeeStructure {
			get { return feeStructure; }
			set { feeStructure = value; FirePropertyChanged ("FeeStructure"); }
		}
		public CommonMstData CjCountry {
			get { return cjCountry; }
			set { cjCountry = value; FirePropertyChanged ("CjCountry"); }
		}
		public CommonMstData AdmissionType {
			get { return admissionType; }
			set { admissionType = value; FirePropertyChanged ("AdmissionType"); }
		}
		public PartyMstData Branch {
			get { return branch; }
			set { branch = value; FirePropertyChanged ("Branch"); }
		}

		public CommonMstData Executive {
			get { return executive; }
			set { executive = value; FirePropertyChanged ("Executive"); }
		}

		public string Remarks {
			get { return remarks; }
			set { remarks = value; FirePropertyChanged ("Remarks"); }
		}

		public DateTime Date {
			get { return date; }
			set { date = value; FirePropertyChanged ("Date"); }
		}

		/// <summary>
		/// Formatted from the field on each read; changing Date raises "Date" only, not
		/// "DateAsString".
		/// </summary>
		public string DateAsString {
			get { return date.ToString ("yyyy-MM-dd"); }
		}

		public string Name {
			get { return name; }
			set { name = value; FirePropertyChanged ("Name"); }
		}

		public CommonMstData Gender {
			get { return gender; }
			set { gender = value; FirePropertyChanged ("Gender"); }
		}

		public DateTime DOB {
			get { return dob; }
			set { dob = value; FirePropertyChanged ("DOB"); }
		}
		public string DobAsString {
			get { return dob.ToString ("yyyy-MM-dd"); }
		}

		public string PlaceofBirth {
			get { return placeofBirth; }
			set { placeofBirth = value; FirePropertyChanged ("PlaceofBirth"); }
		}

		public string Nationality {
			get { return nationality; }
			set { nationality = value; FirePropertyChanged ("Nationality"); }
		}

		public string NameoftheParent {
			get { return nameoftheParent; }
			set { nameoftheParent = value; FirePropertyChanged ("NameoftheParent"); }
		}

		public string Occupation {
			get { return occupation; }
			set { occupation = value; FirePropertyChanged ("Occupation"); }
		}

		public string PassportFileNo {
			get { return passportFileNo; }
			set { passportFileNo = value; FirePropertyChanged ("PassportFileNo"); }
		}

		public string PassportNumber {
			get { return passportNumber; }
			set { passportNumber = value; FirePropertyChanged ("PassportNumber"); }
		}

		public string Place {
			get { return place; }
			set { place = value; FirePropertyChanged ("Place"); }
		}

		public DateTime DateofSubmission {
			get { return dateofSubmission; }
			set { dateofSubmission = value; FirePropertyChanged ("DateofSubmission"); }
		}
		public DateTime DateofIssue {
			get { return dateofIssue; }
			set { dateofIssue = value; FirePropertyChanged ("DateofIssue"); }
		}
		public DateTime DateofExpiry {
			get { return dateofExpiry; }
			set { dateofExpiry = value; FirePropertyChanged ("DateofExpiry"); }
		}

		public event PropertyChangedEventHandler PropertyChanged;
		/// <summary>
		/// Notifies first, then repairs nulls. The repair goes through the public setter, so a
		/// second notification follows carrying the replacement object.
		/// </summary>
		void FirePropertyChanged(string propertyName) {
			if (PropertyChanged != null) {
				if (!String.IsNullOrEmpty (propertyName)) {
					PropertyChanged (this, new PropertyChangedEventArgs (propertyName));

					// Example: with a subscriber, Branch = null raises "Branch" with a null value,
					// then the setter is re-entered with a new PartyMstData and raises "Branch"
					// again. That second pass finds a non-null value and stops. Group is not in
					// this chain and can stay null.
					if (propertyName.Equals("Branch")) {
						if (Branch == null) {
							Branch = new PartyMstData ();
						}
					} else if (propertyName.Equals("Student")) {
						if (Student == null) {
							Student = new CommonMstData ();
						}
					} else if (propertyName.Equals ("JoiningYear")) {
						if (JoiningYear == null) {
							JoiningYear = new CommonMstData ();
						}
					} else if (propertyName.Equals ("University")) {
						if (University == null) {
							University = new CommonMstData ();
						}
					} else if (propertyName.Equals ("Courses")) {
						if (Courses == null) {
							Courses = new CommonMstData ();
						}
					} else if (propertyName.Equals ("CjCountry")) {
						if (CjCountry == null) {
							CjCountry = new CommonMstData ();
						}
					} else if (propertyName.Equals ("AdmissionType")) {
						if (AdmissionType == null) {
							AdmissionType = new CommonMstData ();
						}
					} else if (propertyName.Equals ("Executive")) {
						if (Executive == null) {
							Executive = new CommonMstData ();
						}
					} else if (propertyName.Equals("EnquiryNo")) {
						if (EnquiryNo == null) {
							EnquiryNo = string.Empty;
						}
					} else if (propertyName.Equals("Gender")) {
						if (Gender == null) {
							Gender = new CommonMstData ();
						}
					}

				}
			}
		}

	}

	/// <summary>
	/// One subject's marks. Total and Percentage are normally derived from the mark fields rather
	/// than entered.
	/// </summary>
	public class ApplicationFormSubjectWiseMarksBodyData :INotifyPropertyChanged 
	{
		string subjects = string.Empty;
		int maxMarks    ;
		int iYear       ;
		int iiYear      ;
		int practical   ;
		int total       ;
		decimal percenage=0M;
		string grade    = string.Empty;
		string lastVNo  = string.Empty;

		public string LastVNo {
			get { return lastVNo; }
			set { lastVNo = value; FirePropertyChanged ("LastVNo"); }
		}

		public string Subjects {
			get { return subjects; }
			set { subjects = value; FirePropertyChanged ("Subjects"); }
		}

		public int MaxMarks {
			get { return maxMarks; }
			set { maxMarks = value; FirePropertyChanged ("MaxMarks"); }
		}

		public int IYear {
			get { return iYear; }
			set { iYear = value; FirePropertyChanged ("IYear"); }
		}

		public int IIYear {
			get { return iiYear; }
			set { iiYear = value; FirePropertyChanged ("IIYear"); }
		}

		public int Practical {
			get { return practical; }
			set { practical = value; FirePropertyChanged ("Practical"); }
		}

		/// <summary>
		/// A value set here directly stays only until the next change to a mark or to MaxMarks
		/// overwrites it.
		/// </summary>
		public int Total {
			get { return total; }
			set { total = value; FirePropertyChanged ("Total"); }
		}

		public decimal Percentage {
			get { return percenage; }
			set { percenage = value; FirePropertyChanged ("Percentage"); }
		}
		public string Grade {
			get { return grade; }
			set { grade = value; FirePropertyChanged ("Grade"); }
		}


		public event PropertyChangedEventHandler PropertyChanged;
		/// <summary>
		/// Setting Total or Percentage from inside this method re-enters it, but neither name is in
		/// the recompute list, so the recursion ends after one level.
		/// </summary>
		void FirePropertyChanged(string propertyName) {
			if (PropertyChanged != null) {
				if (!String.IsNullOrEmpty (propertyName)) {
					PropertyChanged (this, new PropertyChangedEventArgs (propertyName));

					// Only these four names recompute the row.
					if (propertyName=="IYear" || propertyName== "IIYear" || propertyName =="Practical" || propertyName == "MaxMarks") {
						// Example: IYear 40, IIYear 45 and Practical 15 give Total 100. With
						// MaxMarks 200, Percentage is 100 / 200 × 100 = 50.
						Total = IYear + IIYear + Practical;
						// The zero check avoids a DivideByZeroException from decimal division
						// while MaxMarks is still unset.
						if (MaxMarks == 0) {
							Percentage = 0M;
						} else {
							// Both operands are cast to decimal so the division keeps its
							// fraction. Integer division of 100 by 200 would give 0 before the
							// multiplication.
							Percentage = ((decimal)Total / (decimal)MaxMarks) * 100;
						}
					}
				}
			}
		}

	}

}
