/*
 * Holds one employee's personal details as bindable state. Each property setter writes its private
 * field and then calls FirePropertyChanged, which raises PropertyChanged with the property's name.
 * When at least one handler is attached, that method also replaces a null Gender, PaymentAccount,
 * MartialStatus or EmployeeType with a fresh default right after notifying, so those four read
 * back non-null. With no handler attached, a null assigned to any of them is kept.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace PrivoLia
{
    public class EmployeePersonalInfoData : INotifyPropertyChanged
    {
        public EmployeePersonalInfoData()
        { 
        }

        #region Fields

        /// <summary>
        /// Captured when the instance is constructed, so a new record's date of birth is that
        /// moment, time of day included, until DOB is assigned.
        /// </summary>
        private DateTime dob = DateTime.Now;
        /// <summary>
        /// Reference-typed members start as new empty objects rather than null, so reading their
        /// members on a freshly built record does not meet a null.
        /// </summary>
        private CommonMstData gender = new CommonMstData();
        private PartyMstData paymentAccount = new PartyMstData();
        private string fatherName = string.Empty;
        private string firstName = string.Empty;
        private string lastName = string.Empty;
        private string bloodGroup = string.Empty;
        private string martialStatus = string.Empty;
        private string spouse = string.Empty;
        private decimal height = 0;
        private decimal weight = 0;
        private string pfNumber = string.Empty;
        private string esiNumber = string.Empty;
        private string nationality = string.Empty;
        private string pan = string.Empty;
        private string drivingLicenseNo = string.Empty;
        private string accountNo = string.Empty;
        private string mobileNo = string.Empty;
        /// <summary>
        /// Like dob, this starts at the construction moment; DateTime cannot hold null, so there is
        /// no empty state for an unset marriage date.
        /// </summary>
        private DateTime marriageDate = DateTime.Now;
        private string residentialStatus = string.Empty;
        private string placeOfBirth = string.Empty;
        private string email = string.Empty;
        private MstType employeeType = new MstType();
        private string employeeId = string.Empty;
        #endregion Fields


        #region Properties
        public string EmployeeId { get { return employeeId; } set { employeeId = value; FirePropertyChanged("EmployeeId"); } }
        public MstType EmployeeType { get { return employeeType; } set { employeeType = value; FirePropertyChanged("EmployeeType"); } }
        public string Email { get { return email; } set { email = value; FirePropertyChanged("Email"); } }
        public string PlaceOfBirth { get { return placeOfBirth; } set { placeOfBirth = value; FirePropertyChanged("PlaceOfBirth"); } }
        public string ResidentialStatus { get { return residentialStatus; } set { residentialStatus = value; FirePropertyChanged("ResidentialStatus"); } }
        public DateTime MarriageDate { get { return marriageDate; } set { marriageDate = value; FirePropertyChanged("MarriageDate"); } }
        public string MobileNo { get { return mobileNo; } set { mobileNo = value; FirePropertyChanged("MobileNo"); } }
        public DateTime DOB { get { return dob; } set { dob = value; FirePropertyChanged("DOB"); } }
        /// <summary>
        /// Recomputed from DOB on every read using the fixed pattern yyyy-MM-dd, which drops the
        /// time. For example, a DOB of 5 March 1990 14:30 yields "1990-03-05". It has no setter and
        /// raises no notification of its own.
        /// </summary>
        public string DOBAsString { get { return DOB.ToString("yyyy-MM-dd"); } }
        public CommonMstData Gender { get { return gender; } set { gender = value; FirePropertyChanged("Gender"); } }
        public string FatherName { get { return fatherName; } set { fatherName = value; FirePropertyChanged("FatherName"); } }
        public string FirstName { get { return firstName; } set { firstName = value; FirePropertyChanged("FirstName"); } }
        public string LastName { get { return lastName; } set { lastName = value; FirePropertyChanged("LastName"); } }
        public string BloodGroup { get { return bloodGroup; } set { bloodGroup = value; FirePropertyChanged("BloodGroup"); } }
        /// <summary>
        /// The name string passed here must match the text tested in FirePropertyChanged exactly,
        /// or the null replacement for this property never runs.
        /// </summary>
        public string MartialStatus { get { return martialStatus; } set { martialStatus = value; FirePropertyChanged("MartialStatus"); } }
        public string Spouse { get { return spouse; } set { spouse = value; FirePropertyChanged("Spouse"); } }
        public decimal Height { get { return height; } set { height = value; FirePropertyChanged("Height"); } }
        public decimal Weight { get { return weight; } set { weight = value; FirePropertyChanged("Weight"); } }
        public string PFNumber { get { return pfNumber; } set { pfNumber = value; FirePropertyChanged("PFNumber"); } }
        public string ESINumber { get { return esiNumber; } set { esiNumber = value; FirePropertyChanged("ESINumber"); } }
        public string Nationality { get { return nationality; } set { nationality = value; FirePropertyChanged("Nationality"); } }
        public string PAN { get { return pan; } set { pan = value; FirePropertyChanged("PAN"); } }
        public string DrivingLicenseNo { get { return drivingLicenseNo; } set { drivingLicenseNo = value; FirePropertyChanged("DrivingLicenseNo"); } }
        public PartyMstData PaymentAccount { get { return paymentAccount; } set { paymentAccount = value; FirePropertyChanged("PaymentAccount"); } }
        public string AccountNo { get { return accountNo; } set { accountNo = value; FirePropertyChanged("AccountNo"); } }
        #endregion Properties

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Does nothing unless PropertyChanged has handlers and the name is non-empty. Handlers are
        /// called first; then, for four properties, a null current value is replaced through the
        /// public setter. That setter re-enters this method and raises a second event carrying the
        /// new object. The second pass finds a non-null value and stops. For example, setting
        /// Gender = null with one handler attached produces two notifications: the first while
        /// Gender is null, the second after it becomes a new CommonMstData.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    // Only one branch can match per call. Properties not named here, such as
                    // FirstName or Email, keep a null if one is assigned.
                    if (propertyName == "Gender")
                    {
                        if (this.Gender == null)
                        {
                            this.Gender = new CommonMstData();
                        }
                    }else if (propertyName == "PaymentAccount")
                    {
                        if (this.PaymentAccount == null)
                        {
                            this.PaymentAccount = new PartyMstData();
                        }
                    }
                    else if (propertyName == "MartialStatus")
                    {
                        if (this.MartialStatus == null)
                        {
                            // Unlike the other three branches, this one substitutes an empty
                            // string rather than a new object, so MartialStatus reads back as ""
                            // after a null assignment while handlers are attached.
                            this.MartialStatus = string.Empty;
                        }
                    }
                    else if (propertyName == "EmployeeType")
                    {
                        if (this.EmployeeType == null)
                        {
                            this.EmployeeType = new MstType();
                        }
                    }
                }
            }
        }
    }
}
