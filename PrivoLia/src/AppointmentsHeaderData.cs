/*
 * Holds the patient, appointment and voucher fields of one clinic appointment as a bindable
 * object. Each hand-written setter stores its field and then passes the property name to
 * FirePropertyChanged, the one place where listeners are notified and follow-up state is computed.
 * If one of the five CommonMstData selections is assigned null, FirePropertyChanged puts a new
 * instance back through the same setter, so listeners get two notifications for that name.
 * Assigning DOB recomputes Age through the Age setter, so listeners see DOB and then Age. The
 * string properties ending in AsString or AsyyyyMMdd are read-only views of the dates and raise no
 * event of their own.
 */
using System;
using System.ComponentModel;
using TalleTor.Constants;
using System.Windows;
using PrivoLia;

namespace PrivoLia
{
    /// <summary>
    /// Bindable header of a clinic appointment. Each settable property raises PropertyChanged,
    /// except VoucherSeriesNo. The lookup selections are kept non-null.
    /// </summary>
    public class AppointmentsHeaderData : INotifyPropertyChanged
    {
        #region Private Variables

        /// <summary>
        /// Starts at the current date and time, including the time of day, which DateAsString and
        /// DateAsyyyyMMdd drop when they format it.
        /// </summary>
        private DateTime date = DateTime.Now;
        /// <summary>
        /// Like date, this starts at the moment of construction, so a new header already shows
        /// today as the appointment date.
        /// </summary>
        private DateTime appdate = DateTime.Now;
        /// <summary>
        /// The appointment time is free text; nothing in this class parses or checks its format.
        /// </summary>
        private string apptime = string.Empty;

       
        private string firstname = string.Empty;
        private string lastname = string.Empty;

        /// <summary>
        /// Age stays 0 until DOB is assigned, even though DOB starts at today.
        /// </summary>
        private DateTime dob = DateTime.Now;
        private string sonof = string.Empty;
        /// <summary>
        /// A new header starts with this nationality, not an empty string, so a form bound to it
        /// shows this value until the user changes it.
        /// </summary>
        private string nationality = "Indian";
        private string religion = string.Empty;
        private string panno = string.Empty;
        private string passportno = string.Empty;
        private string aadharcardno = string.Empty;
        private string address1 = string.Empty;
        private string address2 = string.Empty;
        private string address3 = string.Empty;
        private string city = string.Empty;
        private string state = string.Empty;
        private string pin = string.Empty;
        /// <summary>
        /// Country starts non-empty for the same reason as nationality.
        /// </summary>
        private string country = "India";
        private string residenceno = string.Empty;
        private string officeno = string.Empty;
        private string mobileno = string.Empty;
        private string email = string.Empty;
        private string notes = string.Empty;

        /// <summary>
        /// Stored as an int, not a bool, and nothing here limits which values it may take.
        /// </summary>
        private int existing = 0;
        private string regNo = string.Empty;
        private string voucherSeries = string.Empty;
        private string lastVNo = string.Empty;
        /// <summary>
        /// Starts at 0; nothing in this class assigns the next number, so it stays 0 until a caller
        /// sets VoucherNo.
        /// </summary>
        private int voucherNo = 0;
        private int manualVoucher = 0;
        private string transactedUser = string.Empty;

        #endregion
        /*Constructor of the class where values are initialized*/
        public AppointmentsHeaderData()
        {
            // The five lookup selections start as new objects, so callers that read their members
            // never find null before the user picks a value.
            branch = new CommonMstData();
            specialization = new CommonMstData();
            doctor = new CommonMstData();
            disease = new CommonMstData();
            gender = new CommonMstData();
        }
        /*Property Declarations*/

        public string TransactedUser
        {
            get { return transactedUser; }
            set
            {
                transactedUser = value;
                FirePropertyChanged("TransactedUser");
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
        public int Existing
        {
            get { return existing; }
            set
            {
                existing = value;
                FirePropertyChanged("Existing");
            }
        }
        public string OPRegNo
        {
            get { return regNo; }
            set
            {
                regNo = value;
                FirePropertyChanged("OPRegNo");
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
        /// Uses the format yyyy-MM-dd, so the time of day is dropped. Setting Date raises an event
        /// only under the name Date, never under this name.
        /// </summary>
        public string DateAsString
        {
            get { return date.ToString("yyyy-MM-dd"); }
        }
        /// <summary>
        /// Returns the same text as DateAsString; the two names exist side by side for different
        /// callers.
        /// </summary>
        public string DateAsyyyyMMdd
        {
            get { return date.ToString("yyyy-MM-dd"); }
        }
        /// <summary>
        /// This field is set by the constructor and by the Branch setter; FirePropertyChanged stops
        /// it from staying null.
        /// </summary>
        private CommonMstData branch;

        public CommonMstData Branch
        {
            get { return branch; }
            set
            {
                // A null value is accepted here for a moment; FirePropertyChanged then replaces it
                // with a new CommonMstData.
                branch = value;
                FirePropertyChanged("Branch");
            }
        }
        private CommonMstData specialization;

        public CommonMstData Specialization
        {
            get { return specialization; }
            set
            {
                specialization = value;
                FirePropertyChanged("Specialization");
            }
        }
        private CommonMstData doctor;

        public CommonMstData Doctor
        {
            get { return doctor; }
            set
            {
                doctor = value;
                FirePropertyChanged("Doctor");
            }
        }
        private CommonMstData disease;

        public CommonMstData Disease
        {
            get { return disease; }
            set
            {
                disease = value;
                FirePropertyChanged("Disease");
            }
        }

        public DateTime AppointmentDate
        {
            get { return appdate; }
            set
            {
                appdate = value;
                FirePropertyChanged("AppointmentDate");
            }
        }
        public string AppointmentDateAsString
        {
            // Reads the value through the property rather than the field, so the result is the
            // same as formatting appdate.
            get { return AppointmentDate.ToString("yyyy-MM-dd"); }
        }
        public string AppointmentTime
        {
            get { return apptime; }
            set
            {
                apptime = value;
                FirePropertyChanged("AppointmentTime");
            }
        }

        /// <summary>
        /// Starts at 0 and is changed only by callers through AppointmentNo.
        /// </summary>
        private int appNo = 0;
        public int AppointmentNo
        {
            get { return appNo; }
            set
            {
                appNo = value;
                FirePropertyChanged("AppointmentNo");
            }
        }

        public string FirstName
        {
            get { return firstname; }
            set
            {
                firstname = value;
                FirePropertyChanged("FirstName");
            }
        }
        public string LastName
        {
            get { return lastname; }
            set
            {
                lastname = value;
                FirePropertyChanged("LastName");
            }
        }
        private CommonMstData gender;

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
                // Changing DOB recomputes Age in FirePropertyChanged, so a value assigned to Age
                // before this line is overwritten.
                dob = value;
                FirePropertyChanged("DOB");
            }
        }
        public string DOBAsyyyyMMdd
        {
            // Formats the stored birth date, including its default of today when no DOB has been
            // assigned.
            get { return dob.ToString("yyyy-MM-dd"); }
        }
        private int age = 0;
        /// <summary>
        /// Can be set directly, but the next DOB change overwrites it.
        /// </summary>
        public int Age
        {
            get { return age; }
            set
            {
                // Assigning Age directly does not change DOB; the two agree only when Age was last
                // set by the DOB step.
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
        public string Notes
        {
            get { return notes; }
            set
            {
                notes = value;
                FirePropertyChanged("Notes");
            }
        }
        public string VoucherSeries
        {
            get { return voucherSeries; }
            set
            {
                voucherSeries = value;
                // Only the series text changes here; VoucherNo and VoucherSeriesNo are not rebuilt
                // from it.
                FirePropertyChanged("VoucherSeries");
            }
        }
        public int VoucherNo
        {
            get { return voucherNo; }
            set
            {
                voucherNo = value;
                FirePropertyChanged("VoucherNo");
            }
        }

        /// <summary>
        /// This is an auto-property, so it starts as null while the other string properties start
        /// as empty strings. Its setter raises no event.
        /// </summary>
        public string VoucherSeriesNo { get; set; }

        public string LastVNo
        {
            get { return lastVNo; }
            set
            {
                lastVNo = value;
                FirePropertyChanged("LastVNo");
            }
        }

        /// <summary>
        /// Raised once for each hand-written setter call, and a second time when a null lookup
        /// selection is replaced or when DOB updates Age.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises the change event, then repairs or derives state. The repair and derive steps run
        /// whether or not a subscriber is attached.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            // The event is raised only when a subscriber is attached; the steps after it always run.
            {
                // A null or empty name skips everything: no event, no null repair and no age
                // update.
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // The event is raised before the repair, so a subscriber that reads the
                    // property while handling a null assignment still sees null. The new instance
                    // then arrives in a second event.
                    if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    // Each case is matched on the exact property name string, so renaming a
                    // property without changing the string here silently turns off its repair.
                    if (propertyName == "Branch")
                    {
                        if (this.Branch == null)
                        {
                            // Assigning through the property calls FirePropertyChanged again with
                            // Branch. The value is now non-null, so the repair stops after this
                            // one extra step.
                            this.Branch = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Specialization")
                    {
                        if (this.Specialization == null)
                        {
                            this.Specialization = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Doctor")
                    {
                        if (this.Doctor == null)
                        {
                            this.Doctor = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Disease")
                    {
                        if (this.Disease == null)
                        {
                            this.Disease = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Gender")
                    {
                        if (this.Gender == null)
                        {
                            this.Gender = new CommonMstData();
                        }
                    }
                    else if (propertyName == "DOB")
                    {
                        // Today is used rather than Now, so only calendar dates are compared and
                        // the time of day in DOB has no effect.
                        DateTime now = DateTime.Today;
                        // The first estimate counts calendar years only. For example, a birth year
                        // 30 years before the current year gives 30, before this year's birthday
                        // is checked.
                        int years = now.Year - this.DOB.Year;
                        // If this year's birthday has not come yet, one year is taken off. For
                        // example, on the 10th of month 3 with a DOB on the 15th of month 3, the
                        // 30 becomes 29. A DOB on the 29th of month 2 counts as reached only from
                        // the 1st of month 3 in non-leap years.
                        if (now.Month < this.DOB.Month || (now.Month == this.DOB.Month && now.Day < this.DOB.Day))
                        {
                            years--;
                        }
                        // Goes through the Age property, so listeners also receive an Age event. A
                        // DOB later than today gives a negative age, for example -1 for a date
                        // next month, and nothing clamps it.
                        this.Age = years;
                    }
                }
            }
        }
    }
}
