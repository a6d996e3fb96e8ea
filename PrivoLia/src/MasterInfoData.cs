/*
 * Defines four bindable record types for chit fund membership: a master record that owns
 * collections of member, nominee and image records, and the three record types those collections
 * hold. Each type stores values in private fields and raises PropertyChanged from every scalar
 * setter through its own private FirePropertyChanged. That method skips empty names and does
 * nothing when no handler is attached. The master record's collection properties are plain get/set
 * pairs: replacing a whole collection raises no PropertyChanged, while item additions and removals
 * are reported by the ObservableCollection itself.
 */
using System;
using System.ComponentModel;
using System.Collections.ObjectModel;

namespace PrivoLia
{
    /// <summary>
    /// A master record: identity fields (Code, Name, Description, Group, BaseData, MStId, Import)
    /// plus four child collections. Assigning null to Group or BaseData keeps null; no replacement
    /// is made here.
    /// </summary>
    public class ChitFundMembersInfoData : INotifyPropertyChanged
    {
        /// <summary>
        /// Each collection is created empty with the instance, so callers can add to it at once.
        /// MastersDataSource holds records of this same type, so one instance can serve as a list
        /// of masters whose entries each start with their own empty collections.
        /// </summary>
        private ObservableCollection<ChitFundMembersInfoData> mastersDataSource = new ObservableCollection<ChitFundMembersInfoData>();
        /// <summary>
        /// Member, nominee and image records sit in separate collections. Nothing here ties an
        /// entry in one to an entry in another besides each record's own MasterName.
        /// </summary>
        private ObservableCollection<MemberInfodata> memberInfoDataSource = new ObservableCollection<MemberInfodata>();
        private ObservableCollection<ChitFundNomineeInfodata> nomineeInfoDataSource = new ObservableCollection<ChitFundNomineeInfodata>();
        private ObservableCollection<ChitFundImageInfodata> imageInfoDataSource = new ObservableCollection<ChitFundImageInfodata>();
       
        private string name = string.Empty;
        private CommonMstData group = new CommonMstData();
        /// <summary>
        /// Unlike group, baseData has no initializer and starts as null, so readers of BaseData
        /// must handle null until it is set.
        /// </summary>
        private CommonMstData baseData;
        private string code = string.Empty;
        private string description = string.Empty;
        private string errorLabel = string.Empty;
        private string toolTip = string.Empty;
        /// <summary>
        /// Convert.ToInt64(0) and Convert.ToInt32(0) simply yield zero, so both numbers start at 0.
        /// </summary>
        private long mstId = Convert.ToInt64(0);
        private int import = Convert.ToInt32(0);

        public int Import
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
        /// <summary>
        /// The notification name "MStId" matches this property's exact casing, which is the name a
        /// binding on MStId listens for. It differs from the MstId spelling used by the other data
        /// classes.
        /// </summary>
        public long MStId
        {
            get
            {
               return mstId;
            }
            set
            {
                mstId = value;
                FirePropertyChanged("MStId");
            }
        }

        /// <summary>
        /// ErrorLabel and ToolTip are text slots that notify like any other property; this class
        /// never sets them itself.
        /// </summary>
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
        public CommonMstData BaseData
        {
            get
            {
               return baseData;
            }
            set
            {
                baseData = value;
                FirePropertyChanged("BaseData");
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
        /// <summary>
        /// Replacing a collection through these four setters raises no PropertyChanged. Only
        /// additions and removals within the current collection are announced, through its
        /// CollectionChanged event.
        /// </summary>
        public ObservableCollection<ChitFundMembersInfoData> MastersDataSource
        {
            get { return mastersDataSource; }
            set { mastersDataSource = value; }
        }
        public ObservableCollection<MemberInfodata> MemberInfoDataSource
        {
            get { return memberInfoDataSource; }
            set { memberInfoDataSource = value; }
        }
        public ObservableCollection<ChitFundNomineeInfodata> NomineeInfoDataSource
        {
            get { return nomineeInfoDataSource; }
            set { nomineeInfoDataSource = value; }
        }
        public ObservableCollection<ChitFundImageInfodata> ImageInfoDataSource
        {
            get { return imageInfoDataSource; }
            set { imageInfoDataSource = value; }
        }

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region INotifyPropertyChanged Members

        /// <summary>
        /// Checks the name before the handler, the reverse order of the other data classes, with
        /// the same result: a null or empty name, or no subscriber, raises nothing.
        /// </summary>
        private void FirePropertyChanged(string PropertyName)
        {
                       
            if (!String.IsNullOrEmpty(PropertyName))
            {
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(PropertyName));
                }
            }

        }
        #endregion
    }


 /// <summary>
 /// A member's contact, personal and two-part address details. It refers to a master record only
 /// through the MasterName string.
 /// </summary>
 public class MemberInfodata : INotifyPropertyChanged
    {
     
        private string mobile = string.Empty;
        private string altMobile = string.Empty;
        private string email = string.Empty;
        private string altEmail = string.Empty;
        /// <summary>
        /// Age starts at 0 and is stored without a range check.
        /// </summary>
        private int age = Convert.ToInt32(0);
        /// <summary>
        /// Gender starts as a new empty CommonMstData while BaseData starts as null. On a fresh
        /// instance BaseData must be null-checked before use; Gender need not be.
        /// </summary>
        private CommonMstData gender = new CommonMstData();
        private CommonMstData baseData;
        private string occupation = string.Empty;
        private string fatherName = string.Empty;
        private string businessType = string.Empty;
        private string doorno = string.Empty;
        private string street = string.Empty;
        private string district = string.Empty;
        private string city = string.Empty;
        private string pin = string.Empty;
        /// <summary>
        /// The Per-prefixed fields form a second address alongside doorno, street, district and
        /// city; the class holds one pin only.
        /// </summary>
        private string perDoorno = string.Empty;
        private string perStreet = string.Empty;
        private string perDistrict = string.Empty;
        private string perCity = string.Empty;
        private string masterName = string.Empty;
        private string errorLabel = string.Empty;
        private string toolTip = string.Empty;

       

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
        /// MasterName is the only field here that names a master record; setting it raises only its
        /// own notification.
        /// </summary>
        public string MasterName
        {
            get
            {
              return masterName;
            }
            set
            {
                masterName = value;
                FirePropertyChanged("MasterName");
            }
        }

        #region Property Vaules

        /// <summary>
        /// These one-line setters keep the same order as the longer ones above: store first, then
        /// notify, so handlers read the new value.
        /// </summary>
        public string PIN
        {
            get { return pin; }
            set { pin = value; FirePropertyChanged("PIN"); }
        }
        public string Mobile
        {
            get { return mobile; }
            set { mobile = value; FirePropertyChanged("Mobile"); }
        }
        public string AltMobile
        {
            get { return altMobile; }
            set { altMobile = value; FirePropertyChanged("AltMobile"); }
        }
        public string Email
        {
            get { return email; }
            set { email = value; FirePropertyChanged("Email"); }
        }
        public string AltEmail
        {
            get { return altEmail; }
            set { altEmail = value; FirePropertyChanged("AltEmail"); }
        }
        public int Age
        {
            get { return age; }
            set { age = value; FirePropertyChanged("Age"); }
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
        public string Occupation
        {
            get { return occupation; }
            set { occupation = value; FirePropertyChanged("Occupation"); }
        }
        public string BusinessType
        {
            get { return businessType; }
            set { businessType = value; FirePropertyChanged("BusinessType"); }
        }
        public string FatherName
        {
            get { return fatherName; }
            set { fatherName = value; FirePropertyChanged("FatherName"); }
        }
        public string DoorNo
        {
            get { return doorno; }
            set { doorno = value; FirePropertyChanged("DoorNo"); }
        }
        public string Street
        {
            get { return street; }
            set { street = value; FirePropertyChanged("Street"); }
        }
        public string District
        {
            get { return district; }
            set { district = value; FirePropertyChanged("District"); }
        }
        public string City
        {
            get { return city; }
            set { city = value; FirePropertyChanged("City"); }
        }
        public string PerDoorNo
        {
            get { return perDoorno; }
            set { perDoorno = value; FirePropertyChanged("PerDoorNo"); }
        }
        public string PerStreet
        {
            get { return perStreet; }
            set { perStreet = value; FirePropertyChanged("PerStreet"); }
        }
        public string PerDistrict
        {
            get { return perDistrict; }
            set { perDistrict = value; FirePropertyChanged("PerDistrict"); }
        }
        public string PerCity
        {
            get { return perCity; }
            set { perCity = value; FirePropertyChanged("PerCity"); }
        }
        #endregion

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region INotifyPropertyChanged Members

        /// <summary>
        /// Same guard as in the master record: nothing is raised for an empty name or when no
        /// handler is attached.
        /// </summary>
        private void FirePropertyChanged(string PropertyName)
        {

            if (!String.IsNullOrEmpty(PropertyName))
            {
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(PropertyName));
                }
            }

        }
        #endregion
    }


    /// <summary>
    /// A nominee's name, relation, age, mobile number and address, linked to its master only
    /// through MasterName.
    /// </summary>
    public class ChitFundNomineeInfodata : INotifyPropertyChanged
    {
        private string nominee = string.Empty;
        private string nomineeRelation = string.Empty;
        /// <summary>
        /// NomineeAge starts at 0 and takes any int.
        /// </summary>
        private int nomineeAge = Convert.ToInt32(0);
        private string nomMobileNo = string.Empty;
        private string nomDoorno = string.Empty;
        private string nomStreet = string.Empty;
        private string nomDistrict = string.Empty;
        private string nomCity = string.Empty;
        private string masterName = string.Empty;
        private string errorLabel = string.Empty;
        private string toolTip = string.Empty;

        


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
        public string MasterName
        {
            get
            {
              return masterName;
            }
            set
            {
                masterName = value;
                FirePropertyChanged("MasterName");
            }
        }
        #region Property Vaules
        public string NomMobileNo
        {
            get { return nomMobileNo; }
            set { nomMobileNo = value; FirePropertyChanged("NomMobileNo"); }
        }
        public string Nominee
        {
            get { return nominee; }
            set { nominee = value; FirePropertyChanged("Nominee"); }
        }
        public string NomineeRelation
        {
            get { return nomineeRelation; }
            set { nomineeRelation = value; FirePropertyChanged("NomineeRelation"); }
        }
        public int NomineeAge
        {
            get { return nomineeAge; }
            set { nomineeAge = value; FirePropertyChanged("NomineeAge"); }
        }
        public string NomDoorNo
        {
            get { return nomDoorno; }
            set { nomDoorno = value; FirePropertyChanged("NomDoorNo"); }
        }
        public string NomStreet
        {
            get { return nomStreet; }
            set { nomStreet = value; FirePropertyChanged("NomStreet"); }
        }
        public string NomDistrict
        {
            get { return nomDistrict; }
            set { nomDistrict = value; FirePropertyChanged("NomDistrict"); }
        }
        public string NomCity
        {
            get { return nomCity; }
            set { nomCity = value; FirePropertyChanged("NomCity"); }
        }
        #endregion

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region INotifyPropertyChanged Members

        /// <summary>
        /// Raises nothing for a null or empty name or when no handler is attached; no values are
        /// replaced.
        /// </summary>
        private void FirePropertyChanged(string PropertyName)
        {

            if (!String.IsNullOrEmpty(PropertyName))
            {
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(PropertyName));
                }
            }

        }
        #endregion
    }
 
    /// <summary>
    /// Holds a single image path per record. The string is stored as given, with no check here on
    /// its form or on whether the file exists.
    /// </summary>
    public class ChitFundImageInfodata : INotifyPropertyChanged
    {
        private string imagePath = string.Empty;
        private string masterName = string.Empty;
        private string errorLabel = string.Empty;
        private string toolTip = string.Empty;

       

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
        public string MasterName
        {
            get
            {
              return masterName;
            }
            set
            {
                masterName = value;
                FirePropertyChanged("MasterName");
            }
        }
        #region Property Vaules
        public string ImagePath
        {
            get { return imagePath; }
            set { imagePath = value; FirePropertyChanged("ImagePath"); }
        }
        #endregion

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region INotifyPropertyChanged Members

        /// <summary>
        /// Same guard as the other records: an empty name or no subscriber means no event.
        /// </summary>
        private void FirePropertyChanged(string PropertyName)
        {

            if (!String.IsNullOrEmpty(PropertyName))
            {
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(PropertyName));
                }
            }

        }
        #endregion
    }

   
}
