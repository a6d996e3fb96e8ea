/*
 * Holds one patient's registration and admission details as a bindable object. Every property
 * setter stores its value and then raises PropertyChanged with the property's name. The shared
 * FirePropertyChanged helper does more than notify once handlers are attached. It replaces a null
 * assigned to several lookup-typed properties with a fresh empty instance, and it recomputes Age
 * in whole years each time DOB is set. Because that extra work runs only inside the subscriber
 * check, setting DOB or nulling those properties before anyone subscribes gives neither the age
 * update nor the replacement.
 */
using TalleTor.Constants;
using System;
using System.ComponentModel;

namespace PrivoLia.HospitalManagementModel
{
    /// <summary>
    /// Setters make no equality check, so assigning the same value again still raises
    /// PropertyChanged.
    /// </summary>
    public class HSPPatientBasicInfoData : INotifyPropertyChanged
    {


        /// <summary>
        /// This field is public, like roomAmount, state, maritalStatus and outBaseData. Writing any
        /// of them directly raises no PropertyChanged and skips the null replacement that the
        /// matching property would get.
        /// </summary>
        public CommonMstData baseData = new CommonMstData();
        private CommonMstData gender = new CommonMstData();
        /// <summary>
        /// The date fields default to the clock at construction time, so an unset DOB reads as
        /// today and DateAsyyyyMMdd returns today's date. Age still starts at 0, because it is
        /// derived only when DOB is set through its property.
        /// </summary>
        private DateTime dob = DateTime.Now;
        private DateTime admittedDate = DateTime.Now;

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
        private DateTime createdDate = DateTime.Now;
        private DateTime date1 = DateTime.Now;
        private string floor = string.Empty;
        private string ward = string.Empty;
        private string rgId = string.Empty;
        private CommonMstData consultantDoctor = new CommonMstData();
        private string refDoctor = string.Empty;
        private Int64 inPatientTransId = 0;
        private string admittedStatus = string.Empty;
        private CommonMstData idProof = new CommonMstData();
        private string idNo = string.Empty;
        private string imagePath = string.Empty;
        private decimal balance = 0;
        public decimal roomAmount = 0;
        private DateTime admittedTime = DateTime.Now;
        private string address1 = string.Empty;
        private string address2 = string.Empty;
        private string address3 = string.Empty;
        private string city = string.Empty;
        public CommonMstData state = new CommonMstData();
        public MstType maritalStatus = new MstType();
        private string pin = string.Empty;
        private string country = string.Empty;
        private string residenceno = string.Empty;
        private string officeno = string.Empty;
        private string mobileno = string.Empty;
        private string email = string.Empty;
        private string occupation = string.Empty;
        private string patientRemarks = string.Empty;
        private CommonMstData roomNo = new CommonMstData();
        private CommonMstData roomtypes = new CommonMstData();
        private string ipName = string.Empty;
        private string ipMobile = string.Empty;
        private string ipPatientName = string.Empty;
        private string previousPatientId = string.Empty;

        public CommonMstData outBaseData = new CommonMstData();

        public HSPPatientBasicInfoData()
        {
            // The field initializer has already created an instance, and this assigns another
            // empty one. It writes the field directly, so no notification fires, and no handler
            // could be attached yet anyway.
            baseData = new CommonMstData();


        }
      


        /// <summary>
        /// Reads and writes the public roomAmount field, and only writes made through this property
        /// are announced.
        /// </summary>
        public decimal RoomAmount
        {
            get { return roomAmount; }
            set { roomAmount = value; FirePropertyChanged("RoomAmount"); }
        }
        public decimal Balance
        {
            get { return balance; }
            set { balance = value; FirePropertyChanged("Balance"); }
        }
        public string ImagePath
        {
            get { return imagePath; }
            set { imagePath = value; FirePropertyChanged("ImagePath"); }
        }
        public string IdNo
        {
            get { return idNo; }
            set { idNo = value; FirePropertyChanged("IdNo"); }
        }
        /// <summary>
        /// With a handler attached, assigning null here raises IdProof twice. The first
        /// notification shows the null to handlers, and the second follows once FirePropertyChanged
        /// stores a new empty CommonMstData through this same setter.
        /// </summary>
        public CommonMstData IdProof
        {
            get { return idProof; }
            set { idProof = value; FirePropertyChanged("IdProof"); }
        }

        public string PreviousPatientId
        {
            get { return previousPatientId; }
            set { previousPatientId = value; FirePropertyChanged("PreviousPatientId"); }
        }
        public string Address1
        {
            get { return address1; }
            set { address1 = value; FirePropertyChanged("Address1"); }
        }
        public string Address2
        {
            get { return address2; }
            set { address2 = value; FirePropertyChanged("Address2"); }
        }
        public string Address3
        {
            get { return address3; }
            set { address3 = value; FirePropertyChanged("Address3"); }
        }
        public string City
        {
            get { return city; }
            set { city = value; FirePropertyChanged("City"); }
        }
        public CommonMstData State
        {
            get { return state; }
            set { state = value; FirePropertyChanged("State"); }
        }
        public string PIN
        {
            get { return pin; }
            set { pin = value; FirePropertyChanged("PIN"); }
        }
        public string Country
        {
            get { return country; }
            set { country = value; FirePropertyChanged("Country"); }
        }
        public string ResidenceNo
        {
            get { return residenceno; }
            set { residenceno = value; FirePropertyChanged("ResidenceNo"); }
        }
        public string OfficeNo
        {
            get { return officeno; }
            set { officeno = value; FirePropertyChanged("OfficeNo"); }
        }
        public string MobileNo
        {
            get { return mobileno; }
            set { mobileno = value; FirePropertyChanged("MobileNo"); }
        }
        public string Email
        {
            get { return email; }
            set { email = value; FirePropertyChanged("Email"); }
        }
        public string Occupation
        {
            get { return occupation; }
            set { occupation = value; FirePropertyChanged("Occupation"); }
        }
        public string PatientRemarks
        {
            get { return patientRemarks; }
            set { patientRemarks = value; FirePropertyChanged("PatientRemarks"); }
        }
        /// <summary>
        /// This is the only property of type MstType, so a null assigned here is replaced with new
        /// MstType() rather than a CommonMstData.
        /// </summary>
        public MstType MaritalStatus
        {
            get { return maritalStatus; }
            set { maritalStatus = value; FirePropertyChanged("MaritalStatus"); }
        }

        public string RgId
        {
            get { return rgId; }
            set { rgId = value; FirePropertyChanged("RgId"); }
        }

        public string IpName
        {
            get { return ipName; }
            set { ipName = value; FirePropertyChanged("IpName"); }
        }
        public string IpMobile
        {
            get { return ipMobile; }
            set { ipMobile = value; FirePropertyChanged("IpMobile"); }
        }
        public string IpPatientName
        {
            get { return ipPatientName; }
            set { ipPatientName = value; FirePropertyChanged("IpPatientName"); }
        }
       
        public string Floor
        {
            get { return floor; }
            set { floor = value; FirePropertyChanged("Floor"); }
        }
        public string Ward
        {
            get { return ward; }
            set { ward = value; FirePropertyChanged("Ward"); }
        }
        public CommonMstData RoomNo
        {
            get { return roomNo; }
            set { roomNo = value; FirePropertyChanged("RoomNo"); }
        }
        public CommonMstData RoomTypes
        {
            get { return roomtypes; }
            set { roomtypes = value; FirePropertyChanged("RoomTypes"); }
        }
       
        public DateTime AdmittedDate
        {
            get { return admittedDate; }
            set { admittedDate = value; FirePropertyChanged("AdmittedDate"); }
        }

        public string AdmittedStatus
        {
            get { return admittedStatus; }
            set { admittedStatus = value; FirePropertyChanged("AdmittedStatus"); }
        }
        public DateTime Date1
        {
            get { return date1; }
            set { date1 = value; FirePropertyChanged("Date1"); }
        }

        public decimal Height
        {
            get { return height; }
            set { height = value; FirePropertyChanged("Height"); }
        }
        public decimal Weight
        {
            get { return weight; }
            set { weight = value; FirePropertyChanged("Weight"); }
        }
        public string AttenderName
        {
            get { return attenderName; }
            set { attenderName = value; FirePropertyChanged("AttenderName"); }
        }
        public string AttenderMobileNo
        {
            get { return attenderMobileNo; }
            set { attenderMobileNo = value; FirePropertyChanged("AttenderMobileNo"); }
        }

        public string Description
        {
            get { return description; }
            set { description = value; FirePropertyChanged("Description"); }
        }
        public string Code
        {
            get { return code; }
            set { code = value; FirePropertyChanged("Code"); }
        }
        public string Name
        {
            get { return name; }
            set { name = value; FirePropertyChanged("Name"); }
        }
        public string CaseFile
        {
            get { return caseFile; }
            set { caseFile = value; FirePropertyChanged("CaseFile"); }
        }
        public string ContactNo
        {
            get { return contactNo; }
            set { contactNo = value; FirePropertyChanged("ContactNo"); }
        }
        public string Relation
        {
            get { return relation; }
            set { relation = value; FirePropertyChanged("Relation"); }
        }
       
        public CommonMstData Gender
        {
            get { return gender; }
            set { gender = value; FirePropertyChanged("Gender"); }
        }

        public CommonMstData BaseData
        {
            get { return baseData; }
            set { baseData = value; FirePropertyChanged("BaseData"); }
        }
        public CommonMstData OutBaseData
        {
            get { return outBaseData; }
            set { outBaseData = value; FirePropertyChanged("OutBaseData"); }
        }
        /// <summary>
        /// Setting DOB drives Age. FirePropertyChanged derives the age from the new value and
        /// assigns it through Age, so handlers see a DOB notification followed by an Age
        /// notification.
        /// </summary>
        public DateTime DOB
        {
            get { return dob; }
            set { dob = value; FirePropertyChanged("DOB"); }
        }

        public DateTime CreatedDate
        {
            get { return createdDate; }
            set { createdDate = value; FirePropertyChanged("CreatedDate"); }
        }
        /// <summary>
        /// Derived from dob and read-only. No setter ever fires this name, so handlers are not told
        /// it changed when DOB changes.
        /// </summary>
        public string DateAsyyyyMMdd
        {
            get { return dob.ToString("yyyy-MM-dd"); }
        }

        private int age;
        /// <summary>
        /// Age is writable directly, so a caller can set a value that disagrees with DOB. The next
        /// DOB assignment made with a handler attached overwrites it.
        /// </summary>
        public int Age
        {
            get { return age;}
            set { age = value; FirePropertyChanged("Age"); }
        }
        public string SonOf
        {
            get { return sonof; }
            set { sonof = value; FirePropertyChanged("SonOf"); }
        }
        public string Nationality
        {
            get { return nationality; }
            set { nationality = value; FirePropertyChanged("Nationality"); }
        }
        public string Religion
        {
            get { return religion; }
            set { religion = value; FirePropertyChanged("Religion"); }
        }
        public string PANNo
        {
            get { return panno; }
            set { panno = value; FirePropertyChanged("PANNo"); }
        }
        public string PassportNo
        {
            get { return passportno; }
            set { passportno = value; FirePropertyChanged("PassportNo"); }
        }
        public string AadharCardNo
        {
            get { return aadharcardno; }
            set { aadharcardno = value; FirePropertyChanged("AadharCardNo"); }
        }
        public string BloodGroup
        {
            get { return bloodGroup; }
            set { bloodGroup = value; FirePropertyChanged("BloodGroup"); }
        }
        /// <summary>
        /// A null assigned here stays null, unlike Gender or IdProof, because FirePropertyChanged
        /// has no branch for this name.
        /// </summary>
        public CommonMstData ConsultantDoctor
        {
            get { return consultantDoctor; }
            set { consultantDoctor = value; FirePropertyChanged("ConsultantDoctor"); }
        }
        public string RefDoctor
        {
            get { return refDoctor; }
            set { refDoctor = value; FirePropertyChanged("RefDoctor"); }
        }
        public Int64 InPatientTransId
        {
            get { return inPatientTransId; }
            set { inPatientTransId = value; FirePropertyChanged("InPatientTransId"); }
        }
        /// <summary>
        /// Kept apart from AdmittedDate. Both start at construction time, and nothing in this class
        /// keeps them consistent with each other.
        /// </summary>
        public DateTime AdmittedTime
        {
            get { return admittedTime; }
            set { admittedTime = value; FirePropertyChanged("AdmittedTime"); }
        }

        /// <summary>
        /// Null while nobody has subscribed, and FirePropertyChanged checks this before doing any
        /// of its work.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises the event first and only then applies the per-name follow-up, so handlers see the
        /// value exactly as assigned, including a short-lived null. The follow-up writes go back
        /// through the public setters and therefore re-enter this method.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {

            // Everything below is skipped when there are no subscribers, including the null
            // replacement and the Age update.
            if (PropertyChanged != null)
            {
                // A null or empty name raises nothing, but every caller in this class passes a
                // non-empty literal.
                if (!String.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    // Gender is tested in its own if, ahead of the else-if chain. The chain below
                    // still runs its comparisons afterwards, but none match "Gender", so nothing
                    // else happens.
                    if (propertyName == "Gender")
                    {
                        if (Gender == null)
                        {
                            // Re-enters this method with "Gender". The second pass finds a
                            // non-null value, so the recursion stops after one level.
                            Gender = new CommonMstData();
                        }
                    }
                    if (propertyName == "IdProof")
                    {
                        if (IdProof == null)
                        {
                            IdProof = new CommonMstData();
                        }
                    }
                    else
                    if (propertyName == "State")
                    {
                        if (State == null)
                        {
                            State = new CommonMstData();
                        }
                    }
                    else
                        if (propertyName == "BaseData")
                    {
                        if (BaseData == null)
                        {
                            BaseData = new CommonMstData();
                        }
                    }

                    else if (propertyName == "OutBaseData")
                    {
                        if (OutBaseData == null)
                        {
                            OutBaseData = new CommonMstData();
                        }
                    }
                    else if (propertyName == "MaritalStatus")
                    {
                        if (MaritalStatus == null)
                        {
                            MaritalStatus = new MstType();
                        }
                    }
                    else if (propertyName == "RoomNo")
                    {
                        if (RoomNo == null)
                        {
                            RoomNo = new CommonMstData();
                        }
                    }
                    else if (propertyName == "RoomTypes")
                    {
                        if (RoomTypes == null)
                        {
                            RoomTypes = new CommonMstData();
                        }
                    }
                   
                    else if (propertyName == "DOB")
                    {

                        // Takes the difference in calendar years, then steps back one if this
                        // year's birthday has not arrived yet. Example: for someone born 30
                        // calendar years ago whose birthday is still later this year, years starts
                        // at 30 and dob.Date.AddYears(30) is after today, so Age becomes 29. On
                        // the birthday itself the comparison is false and Age stays 30.
                        int years = DateTime.Now.Year - dob.Year;
                        // Comparing .Date values ignores the time of day on both sides. AddYears
                        // maps a 29 February birth to 28 February in non-leap years, so such a
                        // patient's age ticks over on 28 February. A DOB later in the current year
                        // gives years 0, then -1.
                        if (DateTime.Now.Date < dob.Date.AddYears(years))
                        {
                            years--;
                        }
                        // Goes through the Age setter, so handlers get an Age notification right
                        // after the DOB one. That nested call matches no branch and ends there.
                        Age = years;
                        
                    }
                    

                }
            }
        }
    }
}
