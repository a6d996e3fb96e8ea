/*
 * Holds one student's details for ID card printing: four CommonMstData selections (academic year,
 * class, section and StudentC) plus plain text and decimal fields. These cover identity, family,
 * contact, address, previous schooling, optional subject, login and documents. Only the four
 * selection setters call FirePropertyChanged; every other property stores its value with no event.
 * FirePropertyChanged raises the event first, then replaces a null selection with a new
 * CommonMstData through the same setter, giving a second event. With no explicit constructor, the
 * defaults are empty strings, zero decimals and empty CommonMstData objects from the field
 * initializers.
 */
using System;
using System.ComponentModel;

using TalleTor;
using TalleTor.Constants;

namespace PrivoLia
{
    /// <summary>
    /// Implements INotifyPropertyChanged with the event declared at the end of the class; listeners
    /// are notified only for the four selection properties.
    /// </summary>
    public class EduMgmtIDCARDPrint : INotifyPropertyChanged
    {
        #region Members
        /// <summary>
        /// The four selection fields start as empty CommonMstData instances, so a new object
        /// returns non-null from them until null is assigned.
        /// </summary>
        private CommonMstData studentAcademicYear = new CommonMstData();
        private CommonMstData studentClass = new CommonMstData();
        private CommonMstData studentSection = new CommonMstData();
        private CommonMstData studentC = new CommonMstData();
        /// <summary>
        /// Text such as class, section and roll number is kept as String apart from the
        /// StudentClass and StudentSection selections; setting one never updates the other.
        /// </summary>
        private String student = String.Empty;
        /// <summary>
        /// Backs the Class property; class is a C# keyword and cannot be used as a plain
        /// identifier.
        /// </summary>
        private String clas = String.Empty;
        private String section = String.Empty;
        private String rollNo = String.Empty;
        /// <summary>
        /// Backs AdmissionNo under the name admisssionNo, so a text search for the property name
        /// will not find this field.
        /// </summary>
        private String admisssionNo = String.Empty;
        /// <summary>
        /// DOB, Age and DOJ are strings, so no date parsing or age calculation happens here; Age is
        /// not derived from DOB and the two can disagree.
        /// </summary>
        private String dob = String.Empty;
        private String age = String.Empty;
        private String gender = String.Empty;
        private String guardian = String.Empty;
        private String fathersName = String.Empty;
        private String mothersName = String.Empty;
        private String bloodGroup = String.Empty;
        private String academicYear = String.Empty;
        private String doj = String.Empty;
        private String address1 = String.Empty;
        private String address2 = String.Empty;
        private String address3 = String.Empty;
        private String imagePath = String.Empty;
        private String identityMark1 = String.Empty;
        private String identityMark2 = String.Empty;
        /// <summary>
        /// Height and weight default to 0.0M; no unit or range is enforced.
        /// </summary>
        private decimal height = 0.0M;
        private decimal weight = 0.0M;
        private String motherTongue = String.Empty;
        private String nationality = String.Empty;
        private String city = String.Empty;
        private String state = String.Empty;
        private String country = String.Empty;
        private String pin = String.Empty;
        private String mobile = String.Empty;
        private String email = String.Empty;
        private String previousClass = String.Empty;
        private String previousInstitute = String.Empty;
        private String previousBoard = String.Empty;
        private String previousAY = String.Empty;
        /// <summary>
        /// No bound check, so values below 0 or above 100 are stored as given.
        /// </summary>
        private decimal previousMarksPercentage = 0.0M;
        private String previousGrade = String.Empty;
        private String otherActivity = String.Empty;
        private String otherInfo = String.Empty;
        private String webLoginName = String.Empty;
        private String webLoginPwd = String.Empty;
        private String optionalSubject = String.Empty;
        private String optionalSubjectType = String.Empty;
        private String optionalDescription = String.Empty;
        private String code = String.Empty;
        private String description = String.Empty;
        private String branch = String.Empty;
        private String profession = String.Empty;
        private String document1 = String.Empty;
        private String document2 = String.Empty;
        private String caste = String.Empty;
        private String sibblings = String.Empty;
        #endregion

        /// <summary>
        /// PreviousClass through Branch are plain pass-through properties with no event and no
        /// validation; assigning null replaces the empty-string default with null.
        /// </summary>
        public String PreviousClass
        {
            get
            {
                return previousClass;
            }
            set
            {
                previousClass = value;
            }
        }
        public String PreviousInstitute
        {
            get
            {
                return previousInstitute;
            }
            set
            {
                previousInstitute = value;
            }
        }
        public String PreviousBoard
        {
            get
            {
                return previousBoard;
            }
            set
            {
                previousBoard = value;
            }
        }
        public String PreviousAY
        {
            get
            {
                return previousAY;
            }
            set
            {
                previousAY = value;
            }
        }
        public String PreviousGrade
        {
            get
            {
                return previousGrade;
            }
            set
            {
                previousGrade = value;
            }
        }
        /// <summary>
        /// Held as decimal, so a value such as 87.5 is stored exactly rather than as a binary
        /// fraction.
        /// </summary>
        public decimal PreviousMarksPercentage
        {
            get
            {
                return previousMarksPercentage;
            }
            set
            {
                previousMarksPercentage = value;
            }
        }
        public String OtherActivity
        {
            get
            {
                return otherActivity;
            }
            set
            {
                otherActivity = value;
            }
        }
        public String OtherInfo
        {
            get
            {
                return otherInfo;
            }
            set
            {
                otherInfo = value;
            }
        }
        public String WebLoginName
        {
            get
            {
                return webLoginName;
            }
            set
            {
                webLoginName = value;
            }
        }
        public String WebLoginPwd
        {
            get
            {
                return webLoginPwd;
            }
            set
            {
                webLoginPwd = value;
            }
        }
        public String OptionalSubject
        {
            get
            {
                return optionalSubject;
            }
            set
            {
                optionalSubject = value;
            }
        }
        public String OptionalSubjectType
        {
            get
            {
                return optionalSubjectType;
            }
            set
            {
                optionalSubjectType = value;
            }
        }
        public String OptionalDescription
        {
            get
            {
                return optionalDescription;
            }
            set
            {
                optionalDescription = value;
            }
        }
        /// <summary>
        /// Code and Description are free text with no tie to any of the CommonMstData selections
        /// here.
        /// </summary>
        public String Code
        {
            get
            {
                return code;
            }
            set
            {
                code = value;
            }
        }
        public String Description
        {
            get
            {
                return description;
            }
            set
            {
                description = value;
            }
        }
        public String Branch
        {
            get
            {
                return branch;
            }
            set
            {
                branch = value;
            }
        }
        /// <summary>
        /// With a handler attached, assigning null raises StudentAcademicYear twice: once reading
        /// null, and once after FirePropertyChanged assigns a new CommonMstData. With no handler,
        /// null stays.
        /// </summary>
        public CommonMstData StudentAcademicYear
        {
            get
            {
                return studentAcademicYear;
            }
            set
            {
                // Stored before notifying so that handlers and the null check read the new value.
                studentAcademicYear = value;
                FirePropertyChanged("StudentAcademicYear");
            }
        }
        /// <summary>
        /// Same pattern as StudentAcademicYear; the literal passed here must match the switch case
        /// for the null replacement to apply.
        /// </summary>
        public CommonMstData StudentClass
        {
            get
            {
                return studentClass;
            }
            set
            {
                studentClass = value;
                FirePropertyChanged("StudentClass");
            }
        }
        /// <summary>
        /// Section selection, with the same notify-then-replace-null pattern.
        /// </summary>
        public CommonMstData StudentSection
        {
            get
            {
                return studentSection;
            }
            set
            {
                studentSection = value;
                FirePropertyChanged("StudentSection");
            }
        }
        /// <summary>
        /// Fourth selection with the same pattern; the literal StudentC also appears as a case
        /// label in FirePropertyChanged and must stay in step with it.
        /// </summary>
        public CommonMstData StudentC
        {
            get
            {
                return studentC;
            }
            set
            {
                studentC = value;
                FirePropertyChanged("StudentC");
            }
        }
        /// <summary>
        /// From here on, each property is a plain field wrapper that raises no event.
        /// </summary>
        public String Student
        {
            get
            {
                return student;
            }
            set
            {
                student = value;
            }
        }
        /// <summary>
        /// Exposes clas as a string label kept apart from the StudentClass selection.
        /// </summary>
        public String Class
        {
            get
            {
                return clas;
            }
            set
            {
                clas = value;
            }
        }
        public String Section
        {
            get
            {
                return section;
            }
            set
            {
                section = value;
            }
        }
        public String RollNo
        {
            get
            {
                return rollNo;
            }
            set
            {
                rollNo = value;
            }
        }
        public String AdmissionNo
        {
            get
            {
                return admisssionNo;
            }
            set
            {
                admisssionNo = value;
            }
        }
        /// <summary>
        /// Returned exactly as supplied; no date format is applied or checked.
        /// </summary>
        public String DOB
        {
            get
            {
                return dob;
            }
            set
            {
                dob = value;
            }
        }
        /// <summary>
        /// Nothing recomputes this when DOB changes.
        /// </summary>
        public String Age
        {
            get
            {
                return age;
            }
            set
            {
                age = value;
            }
        }
        public String Gender
        {
            get
            {
                return gender;
            }
            set
            {
                gender = value;
            }
        }
        public String Guardian
        {
            get
            {
                return guardian;
            }
            set
            {
                guardian = value;
            }
        }
        public String FathersName
        {
            get
            {
                return fathersName;
            }
            set
            {
                fathersName = value;
            }
        }
        public String MothersName
        {
            get
            {
                return mothersName;
            }
            set
            {
                mothersName = value;
            }
        }
        public String DOJ
        {
            get
            {
                return doj;
            }
            set
            {
                doj = value;
            }
        }
        /// <summary>
        /// AcademicYear text sits beside the StudentAcademicYear selection as a separate field;
        /// either can change without the other.
        /// </summary>
        public String AcademicYear
        {
            get
            {
                return academicYear;
            }
            set
            {
                academicYear = value;
            }
        }
        public String BloodGroup
        {
            get
            {
                return bloodGroup;
            }
            set
            {
                bloodGroup = value;
            }
        }
        /// <summary>
        /// Three address lines plus City, State, Country and PIN are separate strings; this class
        /// never joins them.
        /// </summary>
        public String Address1
        {
            get
            {
                return address1;
            }
            set
            {
                address1 = value;
            }
        }
        public String Address2
        {
            get
            {
                return address2;
            }
            set
            {
                address2 = value;
            }
        }
        public String Address3
        {
            get
            {
                return address3;
            }
            set
            {
                address3 = value;
            }
        }
        public String IdentityMark1
        {
            get
            {
                return identityMark1;
            }
            set
            {
                identityMark1 = value;
            }
        }
        public String IdentityMark2
        {
            get
            {
                return identityMark2;
            }
            set
            {
                identityMark2 = value;
            }
        }
        public String MotherTongue
        {
            get
            {
                return motherTongue;
            }
            set
            {
                motherTongue = value;
            }
        }
        public String Nationality
        {
            get
            {
                return nationality;
            }
            set
            {
                nationality = value;
            }
        }
        /// <summary>
        /// Setting Height or Weight raises no event, and a negative value is stored as given.
        /// </summary>
        public decimal Height
        {
            get
            {
                return height;
            }
            set
            {
                height = value;
            }
        }
        public decimal Weight
        {
            get
            {
                return weight;
            }
            set
            {
                weight = value;
            }
        }
        /// <summary>
        /// Only the path text is kept; the class neither loads nor checks the file.
        /// </summary>
        public String ImagePath
        {
            get
            {
                return imagePath;
            }
            set
            {
                imagePath = value;
            }
        }
        public String City
        {
            get
            {
                return city;
            }
            set
            {
                city = value;
            }
        }
        public String State
        {
            get
            {
                return state;
            }
            set
            {
                state = value;
            }
        }
        public String Country
        {
            get
            {
                return country;
            }
            set
            {
                country = value;
            }
        }
        /// <summary>
        /// Held as a string, so a code starting with zero keeps its leading zeros, which a numeric
        /// type would drop.
        /// </summary>
        public String PIN
        {
            get
            {
                return pin;
            }
            set
            {
                pin = value;
            }
        }
        /// <summary>
        /// Mobile and Email are stored without any format check.
        /// </summary>
        public String Mobile
        {
            get
            {
                return mobile;
            }
            set
            {
                mobile = value;
            }
        }
        public String Email
        {
            get
            {
                return email;
            }
            set
            {
                email = value;
            }
        }
        public String Profession
        {
            get
            {
                return profession;
            }
            set
            {
                profession = value;
            }
        }
        /// <summary>
        /// Document1 and Document2 hold text only; nothing here opens or checks what they refer to.
        /// </summary>
        public String Document1
        {
            get
            {
                return document1;
            }
            set
            {
                document1 = value;
            }
        }
        public String Document2
        {
            get
            {
                return document2;
            }
            set
            {
                document2 = value;
            }
        }
        public String Caste
        {
            get
            {
                return caste;
            }
            set
            {
                caste = value;
            }
        }
        /// <summary>
        /// Backed by sibblings and held as one string, so several values must share one text field.
        /// </summary>
        public String Sibblings
        {
            get
            {
                return sibblings;
            }
            set
            {
                sibblings = value;
            }
        }
        /// <summary>
        /// Raises PropertyChanged only when a handler exists and the name is non-empty. For the
        /// four selection names, it then reassigns a null property to a new CommonMstData through
        /// the public setter, which re-enters this method once. The second pass finds a non-null
        /// value and stops. Example: StudentSection = null with one handler gives two events, the
        /// first reading null and the second the new empty object.
        /// </summary>
        private void FirePropertyChanged(String propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!String.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    // Any other name only produces the single event above.
                    switch (propertyName)
                    {
                        case "StudentAcademicYear":
                            if (StudentAcademicYear == null)
                                StudentAcademicYear = new CommonMstData();
                            break;
                        case "StudentClass":
                            if (StudentClass == null)
                                StudentClass = new CommonMstData();
                            break;
                        case "StudentSection":
                            if (StudentSection == null)
                                StudentSection = new CommonMstData();
                            break;
                        case "StudentC":
                            if (StudentC == null)
                                StudentC = new CommonMstData();
                            break;
                    }
                }
            }
        }
        /// <summary>
        /// Stays null while nothing subscribes, which also turns off the null replacement in
        /// FirePropertyChanged.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
    }
}
