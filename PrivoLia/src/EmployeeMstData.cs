/*
 * Holds a full employee master record for binding and editing. It covers scalar identity, contact
 * and registration strings, nested detail objects, and observable collections for education,
 * shifts, pay locations, positions and salary rows. Each property setter writes its private field
 * and then calls FirePropertyChanged with the property's name. That method notifies listeners and,
 * for BaseData, GroupData and EmployeeType, swaps a null value for a fresh empty instance through
 * the setter, which raises a second notification. Defaults come from field initializers, except
 * baseData, which the constructor creates.
 */
using PrivoLia.PayRollModel;
using TalleTor.Constants;
using TalleTor.DataModel;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace PrivoLia
{
    public class EmployeeMstData : System.ComponentModel.INotifyPropertyChanged
    {
        #region Private Member variables for the public properties

        /// <summary>
        /// GroupData, Group and EmployeeType are three separate MstType slots; only GroupData and
        /// EmployeeType get the null fallback in FirePropertyChanged.
        /// </summary>
        private MstType groupData = new MstType();
        /// <summary>
        /// Left unset here and created in the constructor, so it is non-null before any caller can
        /// read it.
        /// </summary>
        private CommonMstData baseData;
        private MstType employeeType = new MstType();
        /// <summary>
        /// importChecked and import are independent flags behind ImportChecked and Import; setting
        /// one never touches the other.
        /// </summary>
        private bool importChecked = false;
        private EmpJoiningDetailsData joiningData = new EmpJoiningDetailsData();
        private EmployeePersonalInfoData empPersonalInfoData = new EmployeePersonalInfoData();
        private EmployeePermanentAddressData empPermanentAddressData= new EmployeePermanentAddressData();
        /// <summary>
        /// Collections start empty rather than null, so callers can add to them or bind them
        /// without creating them first.
        /// </summary>
        private System.Collections.ObjectModel.ObservableCollection<EmployeeEducationalInfoData> empEducationalInfoDataSource = new System.Collections.ObjectModel.ObservableCollection<EmployeeEducationalInfoData>();
        /// <summary>
        /// Replacing a collection through its property raises PropertyChanged for that property.
        /// Adding or removing items raises only the collection's own CollectionChanged, never
        /// PropertyChanged on this object.
        /// </summary>
        private System.Collections.ObjectModel.ObservableCollection<EmployeeEducationalInfoData> empShiftsInfoDataSource = new System.Collections.ObjectModel.ObservableCollection<EmployeeEducationalInfoData>();
        private System.Collections.ObjectModel.ObservableCollection<EmployeePayLocationData> empPayLocationDataSource = new System.Collections.ObjectModel.ObservableCollection<EmployeePayLocationData>();
        private System.Collections.ObjectModel.ObservableCollection<EmployeePositionData> positionDataSource = new System.Collections.ObjectModel.ObservableCollection<EmployeePositionData>();
        private EmployeeRegistrationInfoData empRegistrationInfoData = new EmployeeRegistrationInfoData();
        /// <summary>
        /// This class never writes errorLabel or toolTip except through their setters, so any text
        /// in them comes from callers.
        /// </summary>
        private string errorLabel = string.Empty;
        private string toolTip = string.Empty;

        /// <summary>
        /// The scalar strings below start empty rather than null; their setters store null if given
        /// it.
        /// </summary>
        private string name = string.Empty;
        private string code = string.Empty;
        private string description = string.Empty;
        private MstType group = new MstType();
        private string address1 = string.Empty;
        private string address2 = string.Empty;
        private string city = string.Empty;
        private string state = string.Empty;
        private string country = string.Empty;
        private string postCode = string.Empty;
        private string phone = string.Empty;
        /// <summary>
        /// Captured at construction from the local clock, so an unset DOB reads as the moment the
        /// object was created rather than as a sentinel value.
        /// </summary>
        private DateTime dob = DateTime.Now;
        /// <summary>
        /// Gender and Employee are CommonMstData objects, not strings; their setters store whatever
        /// is given, including null, with no fallback.
        /// </summary>
        private CommonMstData gender = new CommonMstData();
        private string fatherName = string.Empty;
        private string firstName = string.Empty;
        private string lastName = string.Empty;
        private string bloodGroup = string.Empty;
        private string martialStatus = string.Empty;
        private string mobileNo = string.Empty;
        private string email = string.Empty;
        private string pan = string.Empty;
        private string tin = string.Empty;
        private string gst = string.Empty;
        private string cst = string.Empty;
        private string licenceNo = string.Empty;
        private string ceNo = string.Empty;
        private string ceDivision = string.Empty;
        private bool import = false;
        private CommonMstData employee = new CommonMstData();
        /// <summary>
        /// Holds EmpJoiningDetailsData rows, the same type as the single JoiningData object, but
        /// the two are not linked: changing one never updates the other.
        /// </summary>
        private System.Collections.ObjectModel.ObservableCollection<EmpJoiningDetailsData> salaryDataSource = new System.Collections.ObjectModel.ObservableCollection<EmpJoiningDetailsData>();

        #endregion Private Member variables for the public properties

        #region Public Property Definition

        public CommonMstData Employee
        {
            get
            {
                return employee;
            }
            set
            {
                employee = value;
                FirePropertyChanged("Employee");
            }
        }

        public bool Import
        {
            get
            {
                return import;
            }
            set
            {
                import = value;
                FirePropertyChanged("Import");
            }
        }

        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
                FirePropertyChanged("Name");
            }
        }

        public string Code
        {
            get
            {
                return code;
            }
            set
            {
                code = value;
                FirePropertyChanged("Code");
            }
        }

        public string Description
        {
            get
            {
                return description;
            }
            set
            {
                description = value;
                FirePropertyChanged("Description");
            }
        }

        /// <summary>
        /// Unlike GroupData, a null Group is not replaced in FirePropertyChanged and stays null
        /// after the notification.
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

        public string MobileNo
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
        /// <summary>
        /// The time of day given here is kept; DOBAsString drops it when formatting.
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
        /// Reads through DOB and formats it with a four-digit year and a two-digit month and day.
        /// No notification is raised under this name, so listeners must re-read it after a DOB
        /// notification.
        /// </summary>
        public string DOBAsString
        {
            get
            {
                return DOB.ToString("yyyy-MM-dd");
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

        public string FatherName
        {
            get
            {
                return fatherName;
            }
            set
            {
                fatherName = value;
                FirePropertyChanged("FatherName");
            }
        }

        public string FirstName
        {
            get
            {
                return firstName;
            }
            set
            {
                firstName = value;
                FirePropertyChanged("FirstName");
            }
        }

        public string LastName
        {
            get
            {
                return lastName;
            }
            set
            {
                lastName = value;
                FirePropertyChanged("LastName");
            }
        }

        public string BloodGroup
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

        public string MartialStatus
        {
            get
            {
                return martialStatus;
            }
            set
            {
                martialStatus = value;
                FirePropertyChanged("MartialStatus");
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
        public string PostCode
        {
            get
            {
                return postCode;
            }
            set
            {
                postCode = value;
                FirePropertyChanged("PostCode");
            }
        }

        public string Phone
        {
            get
            {
                return phone;
            }
            set
            {
                phone = value;
                FirePropertyChanged("Phone");
            }
        }

        public bool ImportChecked
        {
            get
            {
                return importChecked;
            }
            set
            {
                importChecked = value;
                FirePropertyChanged("ImportChecked");
            }
        }

        public string ErrorLabel
        {
            get
            {
                return errorLabel;
            }
            set
            {
                errorLabel = value;
                FirePropertyChanged("ErrorLabel");
            }
        }

        public string ToolTip
        {
            get
            {
                return toolTip;
            }
            set
            {
                toolTip = value;
                FirePropertyChanged("ToolTip");
            }
        }

        /// <summary>
        /// The setter stores the new collection without calling FirePropertyChanged, so listeners
        /// on this property get no notice of a replacement. Every other collection property here
        /// does notify.
        /// </summary>
        public ObservableCollection<EmployeePayLocationData> EmpPayLocationDataSource
        {
            get { return empPayLocationDataSource; }
            set { empPayLocationDataSource = value; }
        }

        public ObservableCollection<EmployeePositionData> PositionDataSource
        {
            get { return positionDataSource; }
            set
            {
                positionDataSource = value;
                FirePropertyChanged("PositionDataSource");
            }
        }


        public MstType EmployeeType
        {
            get
            {
                return employeeType;
            }
            set
            {
                employeeType = value;
                FirePropertyChanged("EmployeeType");
            }
        }


        /// <summary>
        /// A null assignment is stored as is, since the fallback in FirePropertyChanged covers only
        /// three properties.
        /// </summary>
        public ObservableCollection<EmployeeEducationalInfoData> EmpEducationalInfoDataSource
        {
            get { return empEducationalInfoDataSource; }
            set { empEducationalInfoDataSource = value;
                FirePropertyChanged("EmpEducationalInfoDataSource"); }
        }
        

        public ObservableCollection<EmployeeEducationalInfoData> EmpShiftsInfoDataSource
        {
            get { return empShiftsInfoDataSource; }
            set { empShiftsInfoDataSource = value;
                FirePropertyChanged("EmpShiftsInfoDataSource");}
        }
        

        /// <summary>
        /// Nested detail objects are exposed by reference. Editing their members does not pass
        /// through these setters, so no notification is raised on this object for such edits.
        /// </summary>
        public EmployeePersonalInfoData EmpPersonalInfoData
        {
            get { return empPersonalInfoData; }
            set { empPersonalInfoData = value;
                FirePropertyChanged("EmpPersonalInfoData"); }
        }

        public EmpJoiningDetailsData JoiningData
        {
            get { return joiningData; }
            set { joiningData = value;
                FirePropertyChanged("JoiningData"); }
        }

        public EmployeePermanentAddressData EmpPermanentAddressData
        {
            get { return empPermanentAddressData; }
            set { empPermanentAddressData = value;
                FirePropertyChanged("EmpPermanentAddressData"); }
        }

        /// <summary>
        /// The null fallback for this property lives in FirePropertyChanged, not in the setter.
        /// </summary>
        public CommonMstData BaseData
        {
            get { return baseData; }
            set
            {
                baseData = value;
                FirePropertyChanged("BaseData");
            }
        }
        public MstType GroupData
        {
            get
            {
                return groupData;
            }
            set
            {
                groupData = value;
                FirePropertyChanged("GroupData");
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

        public EmployeeRegistrationInfoData EmpRegistrationInfoData
        {
            get { return empRegistrationInfoData; }
            set { empRegistrationInfoData = value;
                FirePropertyChanged("EmpRegistrationInfoData"); }
        }

        /// <summary>
        /// PAN, TIN, GST, CST, LicenceNo, CENo and CEDivision are free-form strings stored without
        /// any format check.
        /// </summary>
        public string PAN
        {
            get
            {
                return pan;
            }
            set
            {
                pan = value;
                FirePropertyChanged("PAN");
            }
        }

        public string TIN
        {
            get
            {
                return tin;
            }
            set
            {
                tin = value;
                FirePropertyChanged("TIN");
            }
        }

        public string GST
        {
            get
            {
                return gst;
            }
            set
            {
                gst = value;
                FirePropertyChanged("GST");
            }
        }

        public string CST
        {
            get
            {
                return cst;
            }
            set
            {
                cst = value;
                FirePropertyChanged("CST");
            }
        }

        public string LicenceNo
        {
            get
            {
                return licenceNo;
            }
            set
            {
                licenceNo = value;
                FirePropertyChanged("LicenceNo");
            }
        }

        public string CENo
        {
            get
            {
                return ceNo;
            }
            set
            {
                ceNo = value;
                FirePropertyChanged("CENo");
            }
        }

        public string CEDivision
        {
            get
            {
                return ceDivision;
            }
            set
            {
                ceDivision = value;
                FirePropertyChanged("CEDivision");
            }
        }

        public System.Collections.ObjectModel.ObservableCollection<EmpJoiningDetailsData> SalaryDataSource
        {
            get { return salaryDataSource; }
            set { salaryDataSource = value;
                FirePropertyChanged("SalaryDataSource"); }
        }

        #endregion Public Property Definition

        #region ctor

        /// <summary>
        /// Only baseData is created here; every other field is initialized at its declaration,
        /// which runs before this body.
        /// </summary>
        public EmployeeMstData()
        {
            baseData = new CommonMstData();
        }
        #endregion ctor

        #region PropertyChange

        /// <summary>
        /// Raised with the property name as a literal string. A renamed property must have the
        /// string in its setter updated too, or listeners matching by name stop seeing its changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Notifies first and normalizes afterwards, so listeners can observe a null in BaseData,
        /// GroupData or EmployeeType before the replacement arrives.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            // With no subscriber the method returns at once, which also skips the null fallback
            // below. A record with no listeners keeps null in any property set to null.
            if (PropertyChanged != null)
            {
                // A null or empty name is ignored; nothing is raised and the fallback is skipped.
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    // set the default value for null objects...
                    if (propertyName == "BaseData")
                    {
                        // This reads the current property after the event, so if a listener
                        // assigned BaseData during the event, the fallback checks that value
                        // rather than the one originally set.
                        if (BaseData == null)
                        {
                            // Going through the setter raises a second BaseData notification. That
                            // call's own check finds a non-null value, so the recursion stops
                            // after one level.
                            BaseData = new CommonMstData();
                        }
                    }
                    else if (propertyName == "GroupData")
                    {
                        // Same pattern: a null GroupData becomes an empty MstType, announced by a
                        // second GroupData notification.
                        if (GroupData == null)
                        {
                            GroupData = new MstType();
                        }
                    }
                    else if (propertyName == "EmployeeType")
                    {
                        // Example: setting EmployeeType to null with one subscriber raises
                        // EmployeeType with null. The setter below then stores a new MstType and
                        // raises EmployeeType again, and the nested check sees a non-null value
                        // and ends.
                        if (EmployeeType == null)
                        {
                            EmployeeType = new MstType();
                        }
                    }
                }
            }
        }

        #endregion
    }
}
