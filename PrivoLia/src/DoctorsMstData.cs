/*
 * Holds the bindable data for a doctor record: contact details, fee entries, the main record,
 * personal details and qualifications, each in its own class that implements
 * INotifyPropertyChanged. Most setters store the value and then call a private
 * FirePropertyChanged, which raises PropertyChanged only when a handler is attached and the name
 * is non-empty. Several of these methods then act on the new value. They replace a null reference
 * member with a fresh instance, or keep DOB and Age in step. Because that follow-on work sits
 * behind the handler check, it runs only on objects someone is listening to. DoctorsMstData keeps
 * a list of DoctorsFeesMstData entries and an observable collection of its own type.
 */
using TalleTor.Constants;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace PrivoLia
{
    /// <summary>
    /// Contact and status details for a record. Every setter calls FirePropertyChanged, even when
    /// the new value equals the old one. String fields start as empty strings and both MstType
    /// fields start as new instances, so a freshly built object has no null members until a caller
    /// assigns one.
    /// </summary>
    public class DoctorsContactInfoMstData : INotifyPropertyChanged
    {
        /// <summary>
        /// All strings start empty rather than null. Only MaritalStatus is reset to empty if later
        /// set to null; the address, phone and other strings keep a null that is assigned to them.
        /// </summary>
        private string address1 = string.Empty;
        private string address2 = string.Empty;
        private string address3 = string.Empty;
        private string city = string.Empty;
        private string state = string.Empty;
        private string pin = string.Empty;
        private string country = string.Empty;
        private string residenceno = string.Empty;
        private string officeno = string.Empty;
        private string mobileno = string.Empty;
        private string email = string.Empty;
        private string occupation = string.Empty;
        private string remarks = string.Empty;
        private string maritalStatus = string.Empty;
        private long mstId;
        /// <summary>
        /// Both MstType members start non-null. FirePropertyChanged also puts a new MstType back
        /// when either is set to null, but only while a PropertyChanged handler is attached.
        /// </summary>
        private MstType mstState = new MstType();
        private MstType mStatus = new MstType();

        public MstType MStatus
        {
            get { return mStatus; }
            set
            {
                mStatus = value;
                FirePropertyChanged("MStatus");
            }
        }

        public MstType MstState
        {
            get { return mstState; }
            set
            {
                mstState = value;
                FirePropertyChanged("MstState");
            }
        }
        public long MstId
        {
            get { return mstId; }
            set
            {
                mstId = value;
                FirePropertyChanged("MstId");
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

        public string PIN
        {
            get { return pin; }
            set
            {
                pin = value;
                FirePropertyChanged("PIN");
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

        public string ResidenceNo
        {
            get { return residenceno; }
            set
            {
                residenceno = value;
                FirePropertyChanged("ResidenceNo");
            }
        }

        public string OfficeNo
        {
            get { return officeno; }
            set
            {
                officeno = value;
                FirePropertyChanged("OfficeNo");
            }
        }

        public string MobileNo
        {
            get { return mobileno; }
            set
            {
                mobileno = value;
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

        public string Occupation
        {
            get { return occupation; }
            set
            {
                occupation = value;
                FirePropertyChanged("Occupation");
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

        public string MaritalStatus
        {
            get { return maritalStatus; }
            set
            {
                maritalStatus = value;
                FirePropertyChanged("MaritalStatus");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// A null or empty name is dropped without raising anything, and so is every call made
        /// while no handler is attached. After raising the event it repairs null values: MstState
        /// or MStatus set to null become a new MstType, and MaritalStatus set to null becomes an
        /// empty string. The repair goes through the public setter, so subscribers see the name
        /// raised twice, first with the null value and then with the replacement.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!String.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    // The setter re-enters this method with the same name. The second pass finds a
                    // non-null value and stops, so the recursion is one level deep.
                    if (propertyName.Equals("MstState"))
                    {
                        if (MstState == null)
                        {
                            MstState = new MstType();
                        }
                    }
                    if (propertyName.Equals("MStatus"))
                    {
                        if (MStatus== null)
                        {
                            MStatus = new MstType();
                        }
                    }
                    else if (propertyName.Equals("MaritalStatus"))
                    {
                        // MaritalStatus is the string member, separate from the MStatus MstType
                        // above; each is repaired on its own name.
                        if (MaritalStatus == null)
                        {
                            MaritalStatus = string.Empty;
                        }
                    }

                }
            }
        }
    }

    /// <summary>
    /// One fee entry, an Amount that applies from EffectiveFrom. Nothing here orders entries or
    /// checks that Amount is non-negative.
    /// </summary>
    public class DoctorsFeesMstData : INotifyPropertyChanged
    {
        private long mstId;
        /// <summary>
        /// Defaults to the moment of construction, time of day included, not midnight. Two entries
        /// created a moment apart therefore get different values.
        /// </summary>
        private DateTime effectivefrom = DateTime.Now;
        private decimal amount = 0;
        public long MstId
        {
            get { return mstId; }
            set
            {
                mstId = value;
                FirePropertyChanged("MstId");
            }
        }
        public DateTime EffectiveFrom
        {
            get { return effectivefrom; }
            set
            {
                effectivefrom = value;
                FirePropertyChanged("EffectiveFrom");
            }
        }
        public decimal Amount
        {
            get { return amount; }
            set
            {
                amount = value;
                FirePropertyChanged("Amount");
            }
        }
        /// <summary>
        /// Same guard as the other classes: no event without a handler or with a null or empty
        /// name. No values are repaired here.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!String.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }
        public event PropertyChangedEventHandler PropertyChanged;
    }
    /// <summary>
    /// Main doctor record. Its five lookup members are CommonMstData objects, and it also carries a
    /// fee list, a selection flag and a fee amount, so it can also serve as a row in a list.
    /// </summary>
    public class DoctorsMstData : INotifyPropertyChanged
    {
        #region"Data Members"
        private long mstId;
        private CommonMstData employeetype;
        private CommonMstData department;
        private CommonMstData designation;
        private CommonMstData specialization;
        private CommonMstData shift;
        private string imagePath = string.Empty;
        private string name = string.Empty;
        private string registrationNo = string.Empty;
        private string mobileNo = string.Empty;
        private string name1 = string.Empty;
        private List<DoctorsFeesMstData> doctorsfeemstDataList;
        /// <summary>
        /// A public field, not a property, holding records of this same type. Replacing it raises
        /// no PropertyChanged. The ObservableCollection still reports its own adds and removes to
        /// listeners subscribed to it.
        /// </summary>
        public ObservableCollection<DoctorsMstData> detailsList = new ObservableCollection<DoctorsMstData>();
        /// <summary>
        /// Select and FeeAmount are plain per-object values. Nothing in this class computes
        /// FeeAmount from the entries in DoctorsFeeMstDataList.
        /// </summary>
        private bool select = false;
        private decimal feeAmount = 0;
        #endregion
        /// <summary>
        /// Creates every CommonMstData member and the fee list up front, so on a new object reading
        /// Department, Shift or DoctorsFeeMstDataList does not meet null. These assignments go to
        /// the fields directly and raise no events.
        /// </summary>
        public DoctorsMstData()
        {
            employeetype = new CommonMstData();
            department = new CommonMstData();
            designation = new CommonMstData();
            specialization = new CommonMstData();
            shift = new CommonMstData();
            doctorsfeemstDataList = new List<DoctorsFeesMstData>();
        }
        public decimal FeeAmount
        {
            get { return feeAmount; }
            set
            {
                feeAmount = value;
                FirePropertyChanged("FeeAmount");
            }
        }
        public bool Select
        {
            get { return select; }
            set
            {
                select = value;
                FirePropertyChanged("Select");
            }
        }
        public event PropertyChangedEventHandler PropertyChanged;
        public long MstId
        {
            get
            {
                return mstId;
            }
            set
            {
                mstId = value;
                FirePropertyChanged("MstId");
            }
        }

        public CommonMstData EmployeeType
        {
            get { return employeetype; }
            set
            {
                employeetype = value;
                FirePropertyChanged("EmployeeType");
            }
        }

        public CommonMstData Department
        {
            get { return department; }
            set
            {
                department = value;
                FirePropertyChanged("Department");
            }
        }

        public CommonMstData Designation
        {
            get { return designation; }
            set
            {
                designation = value;
                FirePropertyChanged("Designation");
            }
        }
        public CommonMstData Specialization
        {
            get { return specialization; }
            set
            {
                specialization = value;
                FirePropertyChanged("Specialization");
            }
        }

        public CommonMstData Shift
        {
            get { return shift; }
            set
            {
                shift = value;
                FirePropertyChanged("Shift");
            }
        }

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
        /// Unlike the other properties, this setter raises no PropertyChanged, so listeners are not
        /// told when the list is replaced. A null assigned here is not repaired by
        /// FirePropertyChanged.
        /// </summary>
        public List<DoctorsFeesMstData> DoctorsFeeMstDataList
        {
            get { return doctorsfeemstDataList; }
            set
            {
                doctorsfeemstDataList = value;
            }
        }
        public string Name
        {
            get { return name; }
            set
            {
                name = value;
                FirePropertyChanged("Name");
            }
        }
        public string Name1
        {
            get { return name1; }
            set
            {
                name1 = value;
                FirePropertyChanged("Name1");
            }
        }
        public string RegistrationNo
        {
            get { return registrationNo; }
            set
            {
                registrationNo = value;
                FirePropertyChanged("RegistrationNo");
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

        /// <summary>
        /// After raising the event, any of the five CommonMstData properties found null is replaced
        /// with a new instance through its setter. That setter raises a second event for the same
        /// name, and the second pass sees a non-null value and stops. With no handler attached, a
        /// null assignment stays null.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!String.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    if (propertyName == "EmployeeType")
                    {
                        if (EmployeeType == null)
                        {
                            EmployeeType = new CommonMstData();
                        }
                    }
                    if (propertyName == "Department")
                    {
                        if (Department == null)
                        {
                            Department = new CommonMstData();
                        }
                    }
                    if (propertyName == "Designation")
                    {
                        if (Designation == null)
                        {
                            Designation = new CommonMstData();
                        }
                    }
                    if (propertyName == "Specialization")
                    {
                        if (Specialization == null)
                        {
                            Specialization = new CommonMstData();
                        }
                    }
                    if (propertyName == "Shift")
                    {
                        if (Shift == null)
                        {
                            Shift = new CommonMstData();
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Personal details in which DOB and Age are kept in step against a reference date. With a view
    /// model, the reference is its _headerData.Date, and changing either DOB or Age updates the
    /// other. With the parameterless constructor, DOB changes recompute Age against today, but Age
    /// changes leave DOB alone.
    /// </summary>
    public class DoctorsPersonalInfoMstData : INotifyPropertyChanged
    {
        /// <summary>
        /// Null when the parameterless constructor is used. The DOB and Age branches of
        /// FirePropertyChanged test it before reading _headerData.
        /// </summary>
        private AppointmentsViewModel _viewModel;
        #region "Data Members"
        private long mstId;
        private CommonMstData gender;
        /// <summary>
        /// Field initializers bypass the setters, so no Age calculation runs at construction. age
        /// simply starts at 0, which matches dob because AgeOn of a date against itself gives 0.
        /// </summary>
        private DateTime dob = DateTime.Now;
        private int age;
        private string sonof = string.Empty;
        private string nationality = string.Empty;
        private string religion = string.Empty;
        private string panno = string.Empty;
        private string passportno = string.Empty;
        private string aadharcardno = string.Empty;
        private string bloodGroup = string.Empty;
        private string contactNo = string.Empty;
        private string relation = string.Empty;
        private string caseFile = string.Empty;
        private string name = string.Empty;
        private string code = string.Empty;
        private string description = string.Empty;
        private string attenderName = string.Empty;
        private string attenderMobileNo = string.Empty;
        private decimal height = 0;
        private decimal weight = 0;
        #endregion
        public DoctorsPersonalInfoMstData()
        {
            gender = new CommonMstData();
        }
        /// <summary>
        /// Only stores the view model. Its header date is read later, whenever DOB or Age is set.
        /// </summary>
        public DoctorsPersonalInfoMstData(AppointmentsViewModel viewModel)
        {
            _viewModel = viewModel;
            gender = new CommonMstData();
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
        public string AttenderName
        {
            get { return attenderName; }
            set
            {
                attenderName = value;
                FirePropertyChanged("AttenderName");
            }
        }
        public string AttenderMobileNo
        {
            get { return attenderMobileNo; }
            set
            {
                attenderMobileNo = value;
                FirePropertyChanged("AttenderMobileNo");
            }
        }
        public string Description
        {
            get { return description; }
            set
            {
                description = value;
                FirePropertyChanged("Description");
            }
        }
        public string Code
        {
            get { return code; }
            set
            {
                code = value;
                FirePropertyChanged("Code");
            }
        }
        public string Name
        {
            get { return name; }
            set
            {
                name = value;
                FirePropertyChanged("Name");
            }
        }
        public string CaseFile
        {
            get { return caseFile; }
            set
            {
                caseFile = value;
                FirePropertyChanged("CaseFile");
            }
        }
        public string ContactNo
        {
            get { return contactNo; }
            set
            {
                contactNo = value;
                FirePropertyChanged("ContactNo");
            }
        }

        public string Relation
        {
            get { return relation; }
            set
            {
                relation = value;
                FirePropertyChanged("Relation");
            }
        }

        public long MstId
        {
            get { return mstId; }
            set
            {
                mstId = value;
                FirePropertyChanged("MstId");
            }
        }


        public CommonMstData Gender
        {
            get { return gender; }
            set
            {
                gender = value;
                FirePropertyChanged("Gender");
            }
        }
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
        /// Read-only text of dob, for example 1994-06-15. Setting DOB raises "DOB" only, not this
        /// name.
        /// </summary>
        public string DateAsyyyyMMdd
        {
            get { return dob.ToString("yyyy-MM-dd"); }
        }

        /// <summary>
        /// With a view model attached, setting Age can rewrite DOB, and DOB in turn sets Age again.
        /// The cycle is handled in FirePropertyChanged.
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

        public string SonOf
        {
            get { return sonof; }
            set
            {
                sonof = value;
                FirePropertyChanged("SonOf");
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

        public string Religion
        {
            get { return religion; }
            set
            {
                religion = value;
                FirePropertyChanged("Religion");
            }
        }

        public string PANNo
        {
            get { return panno; }
            set
            {
                panno = value;
                FirePropertyChanged("PANNo");
            }
        }

        public string PassportNo
        {
            get { return passportno; }
            set
            {
                passportno = value;
                FirePropertyChanged("PassportNo");
            }
        }

        public string AadharCardNo
        {
            get { return aadharcardno; }
            set
            {
                aadharcardno = value;
                FirePropertyChanged("AadharCardNo");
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
        
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises the event first and then applies follow-on rules for particular names. None of
        /// these rules run when no handler is attached. On an object nobody listens to, DOB and Age
        /// stay independent, and a null Gender stays null.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!String.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    if (propertyName == "Date")
                    {
                        DOB = _viewModel._headerData.Date;
                    }
                    else if (propertyName=="Gender")
                    {
                        // A null Gender is replaced with a new CommonMstData. That raises "Gender"
                        // a second time, and the second pass finds a non-null value.
                        if (Gender == null)
                        {
                            Gender = new CommonMstData();
                        }
                    }
                    else if (propertyName == "DOB")
                    {
                        if (_viewModel != null)
                        {
                            // Age counts only birthdays reached on or before the reference date.
                            // The reference date is the view model's header date.
                            Age = AgeOn(dob, _viewModel._headerData.Date);
                        }
                        else
                        {
                            // With no view model, the reference is DateTime.Today. The same DOB
                            // can therefore produce a larger Age when DOB is set again on a later
                            // day.
                            Age = AgeOn(dob, DateTime.Today);
                        }
                    }
                    else if (propertyName == "Age")
                    {
                        if (_viewModel != null)
                        {
                            // DOB is only rewritten when the age it gives disagrees with the
                            // new age. This check ends the loop. Setting DOB below sets Age back
                            // to the same value, which raises "Age" again, now finds a match and
                            // stops.
                            if (AgeOn(dob, _viewModel._headerData.Date) != age)
                            {
                                // Steps back exactly age whole years from the header date, so DOB
                                // keeps the header's day, month and time of day. For example,
                                // header 2024-06-15 with age 30 gives 1994-06-15, and AgeOn turns
                                // that back into 30. A header of 2024-02-29 with age 1 gives
                                // 2023-02-28, which also yields 1. Age 0 gives the header date
                                // itself. An age large enough to go before year 1 makes AddYears
                                // throw ArgumentOutOfRangeException.
                                DOB = _viewModel._headerData.Date.AddYears(-age);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Counts whole years from birth to reference. It takes the difference of the year numbers,
        /// then subtracts one if the birthday has not yet come in the reference year. For example,
        /// with birth 2000-06-15 the result on 2024-06-14 is 23, and on 2024-06-15 it is 24. Time
        /// of day plays no part because only the Date parts are compared.
        /// </summary>
        private static int AgeOn(DateTime birth, DateTime reference)
        {
            // Can be zero or negative. A birth after the reference, such as birth 2024-12-01 with
            // reference 2024-06-01, starts at 0 and ends at -1.
            int years = reference.Year - birth.Year;
            // Moves the reference back rather than moving the birth forward. A 29 February birth
            // therefore has its birthday on 1 March in other years. With reference 2023-02-28,
            // stepping back 23 years gives 2000-02-28, which is earlier than 2000-02-29, so the
            // result is 22. With reference 2023-03-01 the result is 23.
            if (birth.Date > reference.Date.AddYears(-years))
            {
                years--;
            }
            return years;
        }
    }

    /// <summary>
    /// One qualification entry. Year is a plain int starting at 0 with no range check. Text1 to
    /// Text5 are extra string slots that carry no rules in this class.
    /// </summary>
    public class DoctorsQualificationMstData : INotifyPropertyChanged
    {
        private long mstId;
        private string qualification = string.Empty;
        private string university = string.Empty;
        private int year;
        private string text1 = string.Empty;
        private string text2 = string.Empty;
        private string text3 = string.Empty;
        private string text4 = string.Empty;
        private string text5 = string.Empty;

        public long MstId
        {
            get { return mstId; }
            set
            {
                mstId = value;
                FirePropertyChanged("MstId");
            }
        }
        public string Qualification
        {
            get { return qualification; }
            set
            {
                qualification = value;
                FirePropertyChanged("Qualification");
            }
        }

        public string University
        {
            get { return university; }
            set
            {
                university = value;
                FirePropertyChanged("University");
            }
        }

        public int Year
        {
            get { return year; }
            set
            {
                year = value;
                FirePropertyChanged("Year");
            }
        }
        public string Text1
        {
            get { return text1; }
            set
            {
                text1 = value;
                FirePropertyChanged("Text1");
            }
        }

        public string Text2
        {
            get { return text2; }
            set
            {
                text2 = value;
                FirePropertyChanged("Text2");
            }
        }

        public string Text3
        {
            get { return text3; }
            set
            {
                text3 = value;
                FirePropertyChanged("Text3");
            }
        }

        public string Text4
        {
            get { return text4; }
            set
            {
                text4 = value;
                FirePropertyChanged("Text4");
            }
        }

        public string Text5
        {
            get { return text5; }
            set
            {
                text5 = value;
                FirePropertyChanged("Text5");
            }
        }
        /// <summary>
        /// Only raises the event, with the same handler and empty-name guard as the other classes.
        /// Unlike the contact, doctor and personal classes, it repairs no values afterwards.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!String.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }
        public event PropertyChangedEventHandler PropertyChanged;
    }
}
