/*
 * A bindable record for one outpatient visit: its voucher, patient, address, contact and payment
 * fields. Every property with a backing field stores the new value and then raises PropertyChanged
 * through FirePropertyChanged. That method also does the follow-up work once a handler is
 * attached. It recreates an empty CommonMstData when Branch, Specialization, Disease or Gender is
 * set to null, and it recomputes Age whenever DOB is set. Without a handler, setters only store
 * values. The constructor fills the five CommonMstData fields, so a new instance starts with no
 * null lookup objects.
 */
using TalleTor.Constants;
using Newtonsoft.Json;
using System;
using System.ComponentModel;

namespace PrivoLia
{
    /// <summary>
    /// Each setter below notifies even when the new value equals the old one, so bound listeners
    /// may get repeated notices for an unchanged value.
    /// </summary>
    public class OPHeaderData : INotifyPropertyChanged
    {
        public string TransactedUser
        {
            get
            {
                return transactedUser;
            }
            set
            {
                transactedUser = value;
                FirePropertyChanged("TransactedUser");
            }
        }

        /// <summary>
        /// A plain int that defaults to 0; nothing in this class reads it or limits its range.
        /// </summary>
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
        public string VoucherSeries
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

        public int VoucherNo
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

        /// <summary>
        /// An auto-property with no backing field and no notification. It starts as null rather
        /// than an empty string, and binding listeners never hear when it changes.
        /// </summary>
        public string VoucherSeriesNo { get; set; }

        public string LastVNo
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
        /// Unlike Branch or Gender, a null assigned here is stored as is; FirePropertyChanged has
        /// no fix-up branch for Group.
        /// </summary>
        public MstType Group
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

        public string ImagePath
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
     
        /// <summary>
        /// An int flag that starts at 0; this class gives it no meaning beyond storing and
        /// notifying.
        /// </summary>
        public int Existing
        {
            get
            {
                return existing;
            }
            set
            {
                existing = value;
                FirePropertyChanged("Existing");
            }
        }
        /// <summary>
        /// Setting Date raises only the Date notice; FirePropertyChanged takes an empty branch for
        /// it, so nothing else is recomputed.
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
        /// Read-only text built from the date part of Date, with month and day padded to two digits
        /// and dash separators, so the time of day is dropped. No notice is raised under this name,
        /// so a listener bound only to it is not told when Date changes.
        /// </summary>
        public string DateAsyyyyMMdd
        {
            get { return date.ToString("yyyy-MM-dd"); }
        }
        /// <summary>
        /// When a handler is attached, assigning null raises Branch with the null value.
        /// FirePropertyChanged then assigns a new CommonMstData through this setter, which raises
        /// Branch a second time. Because the new value is not null, the chain stops there.
        /// </summary>
        public CommonMstData Branch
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
        public CommonMstData Specialization
        {
            get
            {
                return specialization;
            }
            set
            {
                specialization = value;
                FirePropertyChanged("Specialization");
            }
        }
        /// <summary>
        /// Doctor is the only CommonMstData property that keeps a null; FirePropertyChanged passes
        /// it through an empty branch.
        /// </summary>
        public CommonMstData Doctor
        {
            get
            {
                return doctor;
            }
            set
            {
                doctor = value;
                FirePropertyChanged("Doctor");
            }
        }
        public CommonMstData Disease
        {
            get
            {
                return disease;
            }
            set
            {
                disease = value;
                FirePropertyChanged("Disease");
            }
        }
        public string OPRegNo
        {
            get
            {
                return regNo;
            }
            set
            {
                regNo = value;
                FirePropertyChanged("OPRegNo");
            }
        }
        public string ProblemDescription
        {
            get
            {
                return problemDesc;
            }
            set
            {
                problemDesc = value;
                FirePropertyChanged("ProblemDescription");
            }
        }
        public string FirstName
        {
            get
            {
                return firstname;
            }
            set
            {
                firstname = value;
                FirePropertyChanged("FirstName");
            }
        }
        public string LastName
        {
            get
            {
                return lastname;
            }
            set
            {
                lastname = value;
                FirePropertyChanged("LastName");
            }
        }
        public CommonMstData Gender
        {
            get
            {
                return gender;
            }
            set
            {
                gender = value;
                FirePropertyChanged("Gender");
            }
        }
        /// <summary>
        /// With a handler attached, each assignment also resets Age from this date, so the two stay
        /// in step. Without a handler, Age keeps its previous value.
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
        /// Same layout as DateAsyyyyMMdd, but taken from DOB; it gets no notice of its own when DOB
        /// changes.
        /// </summary>
        public string DOBAsyyyyMMdd
        {
            get { return dob.ToString("yyyy-MM-dd"); }
        }
        /// <summary>
        /// Starts at 0, which matches a dob of DateTime.Now. The constructor does not compute it,
        /// so it only follows DOB after a DOB assignment made while a handler is attached.
        /// </summary>
        private int age;
        /// <summary>
        /// Can be set directly, but FirePropertyChanged overwrites it the next time DOB changes
        /// with a handler attached.
        /// </summary>
        public int Age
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
        public string SonOf
        {
            get
            {
                return sonof;
            }
            set
            {
                sonof = value;
                FirePropertyChanged("SonOf");
            }
        }
        public string Nationality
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
        public string Religion
        {
            get
            {
                return religion;
            }
            set
            {
                religion = value;
                FirePropertyChanged("Religion");
            }
        }
        public string PANNo
        {
            get
            {
                return panno;
            }
            set
            {
                panno = value;
                FirePropertyChanged("PANNo");
            }
        }
        public string PassportNo
        {
            get
            {
                return passportno;
            }
            set
            {
                passportno = value;
                FirePropertyChanged("PassportNo");
            }
        }
        public string AadharCardNo
        {
            get
            {
                return aadharcardno;
            }
            set
            {
                aadharcardno = value;
                FirePropertyChanged("AadharCardNo");
            }
        }
        public string Address1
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
        public string Address2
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
        public string Address3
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
        public string City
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
        public string State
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
        public string PIN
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
        public string Country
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
        public string ResidenceNo
        {
            get
            {
                return residenceno;
            }
            set
            {
                residenceno = value;
                FirePropertyChanged("ResidenceNo");
            }
        }
        public string OfficeNo
        {
            get
            {
                return officeno;
            }
            set
            {
                officeno = value;
                FirePropertyChanged("OfficeNo");
            }
        }
        public string MobileNo
        {
            get
            {
                return mobileno;
            }
            set
            {
                mobileno = value;
                FirePropertyChanged("MobileNo");
            }
        }
        public string Email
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
        public string Notes
        {
            get
            {
                return notes;
            }
            set
            {
                notes = value;
                FirePropertyChanged("Notes");
            }
        }
        /// <summary>
        /// Nothing in this class ties Cash, Card, Discount or Refund to this fee. Each money setter
        /// only stores a decimal and notifies, and all of them start at 0.
        /// </summary>
        public decimal ConsultationFee
        {
            get
            {
                return consultationfee;
            }
            set
            {
                consultationfee = value;
                FirePropertyChanged("ConsultationFee");
            }
        }
        public decimal Discount
        {
            get
            {
                return discount;
            }
            set
            {
                discount = value;
                FirePropertyChanged("Discount");
            }
        }
        public decimal Cash
        {
            get
            {
                return cash;
            }
            set
            {
                cash = value;
                FirePropertyChanged("Cash");
            }
        }
        public decimal Card
        {
            get
            {
                return card;
            }
            set
            {
                card = value;
                FirePropertyChanged("Card");
            }
        }
        public decimal Refund
        {
            get
            {
                return refund;
            }
            set
            {
                refund = value;
                FirePropertyChanged("Refund");
            }
        }
        /// <summary>
        /// Plain text stored alongside Discount; no check links it to a nonzero discount.
        /// </summary>
        public string DiscountReason
        {
            get
            {
                return discreason;
            }
            set
            {
                discreason = value;
                FirePropertyChanged("DiscountReason");
            }
        }
        #region Private Members
        /// <summary>
        /// Most text fields start as empty strings rather than null, so a fresh instance reads as
        /// blank. A setter can still store null, since none of them checks its value.
        /// </summary>
        private string regNo = string.Empty;
        /// <summary>
        /// Holds the full moment of construction, including the time of day, until Date is set.
        /// </summary>
        private DateTime date = DateTime.Now;
        private string problemDesc = string.Empty;
        private string firstname = string.Empty;
        private string lastname = string.Empty;
        /// <summary>
        /// Starting at the moment of construction makes a fresh record's DOB equal to today,
        /// consistent with the initial Age of 0.
        /// </summary>
        private DateTime dob = DateTime.Now;
        private string sonof = string.Empty;
        /// <summary>
        /// One of two text fields with a non-empty default; the other is country.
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
        private string country = "India";
        private string residenceno = string.Empty;
        private string officeno = string.Empty;
        private string mobileno = string.Empty;
        private string email = string.Empty;
        private string notes = string.Empty;
        private decimal consultationfee = 0;
        private decimal cash = 0;
        private decimal card = 0;
        private decimal discount = 0;
        private decimal refund = 0;
        private string discreason = string.Empty;
        private int existing = 0;
        private string imagePath = string.Empty;
        /// <summary>
        /// Created here so Group is non-null on a new instance; afterwards a null assignment is
        /// kept.
        /// </summary>
        private MstType group = new MstType();
        private string lastVNo = string.Empty;
        /// <summary>
        /// Declared together without initializers; the constructor below gives each one its own new
        /// object.
        /// </summary>
        private CommonMstData branch, specialization, doctor, disease, gender;
        private string transactedUser = string.Empty;
        private string voucherSeries = string.Empty;
        private int voucherNo = 0;
        private int manualVoucher = 0;
        /// <summary>
        /// Writes the fields directly rather than through the properties, so no notices are raised
        /// during construction, and no handler could be attached yet anyway.
        /// </summary>
        public OPHeaderData()
        {
            this.branch = new CommonMstData();
            this.specialization = new CommonMstData();
            this.doctor = new CommonMstData();
            this.disease = new CommonMstData();
            this.gender = new CommonMstData();
        }
        #endregion
        #region "INotifyPropertyChanged Members"

        /// <summary>
        /// The only way notices leave this object. While it has no subscribers, FirePropertyChanged
        /// skips all of its work, including the null fix-ups and the Age recompute.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion
        #region "Class Functions : FirePropertyChanged(string propertyName)"

        /// <summary>
        /// Called by every notifying setter after the field is stored. It raises the event first
        /// and then applies per-name follow-ups. Branch, Specialization, Disease and Gender get a
        /// new CommonMstData if they are now null. Doctor and Date fall into an empty branch. DOB
        /// recomputes Age. Any other name only raises the event.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            // The null check on the event is what makes the fix-ups depend on a subscriber. A
            // record filled before binding can keep a null Branch or a stale Age.
            if (PropertyChanged != null)
            {
                // Every caller passes a literal name, so this guard only matters if a caller is
                // added that passes null or an empty string.
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // Raised before any fix-up, so handlers first see the value exactly as
                    // assigned, which can be null. Any replacement then arrives as a nested second
                    // notice for the same name.
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    // The replacement is assigned through the property, not the field, so
                    // listeners are told about the new object. The recursive call sees a non-null
                    // value and takes no further action.
                    if (propertyName == "Branch")
                    {
                        if (this.Branch == null)
                        {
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
                    else if (propertyName.Equals("Doctor") || propertyName.Equals("Date"))
                    {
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
                        // Only the Year, Month and Day of this local date are used, so the time of
                        // day at which DOB is set never changes the result.
                        DateTime today = DateTime.Today;
                        // Calendar years are compared, less one while this year's birthday is
                        // still ahead. A DOB in December of year Y gives Age 9 in January of year
                        // Y+10. Setting Age here raises an Age notice nested inside the DOB
                        // one. Any value assigned to Age directly is replaced the next time DOB
                        // changes while a handler is attached.
                        this.Age = today.Year - this.dob.Year - ((today.Month < this.dob.Month || (today.Month == this.dob.Month && today.Day < this.dob.Day)) ? 1 : 0);
                    }
                }
            }
        }

        #endregion
    }
}
