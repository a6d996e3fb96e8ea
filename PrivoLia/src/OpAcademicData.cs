/*
 * Three bindable data holders for academic periods, terms and year terms keep their values in
 * backing fields and raise PropertyChanged through a private FirePropertyChanged after each
 * assignment. Each setter stores the value first and then notifies, so a listener that reads the
 * property sees the new value. When listeners are attached, FirePropertyChanged also replaces a
 * null reference-typed member with a fresh empty object by calling that member's setter again,
 * which raises a second notification under the same name. Without any listener nothing is raised,
 * and a null assigned to those members stays null.
 */
using System;
using System.ComponentModel;
using TalleTor.Constants;

namespace PrivoLia
{
    /// <summary>
    /// Kapselt das Datenmodell der akademischen Periodengruppe-Stammdaten
    /// </summary>
    public class AcademicPeriodsData : INotifyPropertyChanged
    {
        /// <summary>
        /// Starts non-null so that bindings to nested members have an object right away; the setter
        /// still accepts null, which FirePropertyChanged handles.
        /// </summary>
        private CommonMstData baseData = new CommonMstData();
        public CommonMstData BaseData
        {
            get { return baseData; }
            set
            {
                baseData = value;
                FirePropertyChanged("BaseData");
            }
        }
        private MstType groupData = new MstType();
        public MstType GroupData
        {
            get { return groupData; }
            set
            {
                groupData = value;
                FirePropertyChanged("GroupData");
            }
        }
        /// <summary>
        /// Defaults to the local time at construction, including the time of day; StartDateAsString
        /// drops the time part.
        /// </summary>
        private DateTime startDate = DateTime.Now;
        public DateTime StartDate
        {
            get { return startDate; }
            set
            {
                startDate = value;
                FirePropertyChanged("StartDate");
            }
        }
        /// <summary>
        /// Formatted anew from the field on each read, as a four-digit year, month and day joined
        /// by dashes; setting StartDate raises no notification under this name.
        /// </summary>
        public string StartDateAsString
        {
            get { return startDate.ToString("yyyy-MM-dd"); }
        }
        private DateTime endDate = DateTime.Now;
        public DateTime EndDate
        {
            get { return endDate; }
            set
            {
                endDate = value;
                FirePropertyChanged("EndDate");
            }
        }
        /// <summary>
        /// Same formatting as StartDateAsString, applied to the end date, and likewise not
        /// announced on its own.
        /// </summary>
        public string EndDateAsString
        {
            get { return endDate.ToString("yyyy-MM-dd"); }
        }
        /// <summary>
        /// The setter accepts any int, negatives included, and does not relate the value to
        /// StartDate or EndDate.
        /// </summary>
        private int baseDays = 0;
        public int BaseDays
        {
            get { return baseDays; }
            set
            {
                baseDays = value;
                FirePropertyChanged("BaseDays");
            }
        }
        public AcademicPeriodsData()
        {
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Does nothing when no handler is subscribed or when the name is null or empty. After
        /// notifying, a null GroupData is replaced through its setter, which re-enters this method
        /// with a non-null value, so listeners receive GroupData twice and the recursion stops
        /// after that one extra step.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    if (propertyName.Equals("GroupData"))
                    {
                        if (GroupData == null)
                        {
                            GroupData = new MstType();
                        }
                    }
                }
            }
        }

    }
    /// <summary>
    /// Term counterpart that keeps its dates as plain strings, empty by default, so no date format
    /// is enforced on them; its only null replacement covers AcademicPeriod.
    /// </summary>
    public class AcademicTermsData : INotifyPropertyChanged
    {
        private CommonMstData academicPeriod = new CommonMstData();
        public CommonMstData AcademicPeriod
        {
            get { return academicPeriod; }
            set
            {
                academicPeriod = value;
                FirePropertyChanged("AcademicPeriod");
            }
        }
        private string startDate = string.Empty;
        public string StartDate
        {
            get { return startDate; }
            set
            {
                startDate = value;
                FirePropertyChanged("StartDate");
            }
        }
        private string endDate = string.Empty;
        public string EndDate
        {
            get { return endDate; }
            set
            {
                endDate = value;
                FirePropertyChanged("EndDate");
            }
        }
        private int baseDays = 0;
        public int BaseDays
        {
            get { return baseDays; }
            set
            {
                baseDays = value;
                FirePropertyChanged("BaseDays");
            }
        }
        private string description = string.Empty;
        public string Description
        {
            get { return description; }
            set
            {
                description = value;
                FirePropertyChanged("Description");
            }
        }
        public AcademicTermsData()
        {
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Same order as in AcademicPeriodsData: notify first, then restore a null AcademicPeriod
        /// through its setter, which fires a second AcademicPeriod notification.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    if (propertyName == "AcademicPeriod")
                    {
                        if (AcademicPeriod == null)
                        {
                            AcademicPeriod = new CommonMstData();
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Combines a term reference and a period reference, both starting as empty CommonMstData
    /// objects, with string dates and a day count like the term class.
    /// </summary>
    public class AcademicYearTermsData : INotifyPropertyChanged
    {
        private CommonMstData academicTerms = new CommonMstData();
        public CommonMstData AcademicTerms
        {
            get { return academicTerms; }
            set
            {
                academicTerms = value;
                FirePropertyChanged("AcademicTerms");
            }
        }
        private string description = string.Empty;
        public string Description
        {
            get { return description; }
            set
            {
                description = value;
                FirePropertyChanged("Description");
            }
        }
        private string startDate = string.Empty;
        public string StartDate
        {
            get { return startDate; }
            set
            {
                startDate = value;
                FirePropertyChanged("StartDate");
            }
        }
        private string endDate = string.Empty;
        public string EndDate
        {
            get { return endDate; }
            set
            {
                endDate = value;
                FirePropertyChanged("EndDate");
            }
        }
        private int baseDays = 0;
        public int BaseDays
        {
            get { return baseDays; }
            set
            {
                baseDays = value;
                FirePropertyChanged("BaseDays");
            }
        }
        private CommonMstData academicPeriod = new CommonMstData();
        public CommonMstData AcademicPeriod
        {
            get { return academicPeriod; }
            set
            {
                academicPeriod = value;
                FirePropertyChanged("AcademicPeriod");
            }
        }
        public AcademicYearTermsData()
        {
        }
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Only the name just raised is checked, so a null AcademicTerms is replaced only on its
        /// own notification and not when AcademicPeriod changes. The re-entrant setter call ends
        /// the chain after one more notification.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    // The else-if is enough because each call carries a single property name, so
                    // at most one branch applies.
                    if (propertyName == "AcademicTerms")
                    {
                        if (AcademicTerms == null)
                        {
                            AcademicTerms = new CommonMstData();
                        }
                    }
                    else if (propertyName == "AcademicPeriod")
                    {
                        if (AcademicPeriod == null)
                        {
                            AcademicPeriod = new CommonMstData();
                        }
                    }
                }
            }
        }
    }
}
