/*
 * Holds one customer's family details as a bindable object: marital status, spouse name, several
 * birth dates and a marriage anniversary. Every settable property raises PropertyChanged. Each
 * setter stores the value first and then calls FirePropertyChanged, so handlers read the new
 * value. The read-only yyyy-MM-dd properties have no setters and are computed from the same
 * backing DateTime fields on every read. Fields start as empty strings, zero, or the time the
 * instance was constructed.
 */
using System;
using System.ComponentModel;

namespace PrivoLia
{
    public class CustomerCRMInfoData:INotifyPropertyChanged
    {
        private string wifeOrHusband = string.Empty;
        private string martialStatus = string.Empty;
        private long mstId=Convert.ToInt64(0);
        /// <summary>
        /// Every DateTime field here starts at the local date and time of construction, not
        /// DateTime.MinValue. For example, an instance made at 14:30 on some day reports that day
        /// from DOBAsyyyyMMdd until a date is set.
        /// </summary>
        private DateTime wifeOrHusbandDOB = DateTime.Now;
        private DateTime dob = DateTime.Now;
        private DateTime child1DOB = DateTime.Now;
        private DateTime child2DOB = DateTime.Now;
        private DateTime marriageAnniversary = DateTime.Now;
      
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
        public string WifeOrHusband
        {
            get
            {
                return wifeOrHusband;
            }
            set
            {
                wifeOrHusband = value;
                FirePropertyChanged("WifeOrHusband");
            }
        }
        public DateTime WifeOrHusbandDOB
        {
            get
            {
                return wifeOrHusbandDOB;
            }
            set
            {
                wifeOrHusbandDOB = value;
                FirePropertyChanged("WifeOrHusbandDOB");
            }
        }
        public string WifeOrHusbandDOBAsyyyyMMdd
        {
            get
            {
                // Formats with the current culture's calendar, and the dashes are literal; 5 March
                // 1990 returns "1990-03-05". The same holds for the other yyyy-MM-dd properties
                // below.
                return wifeOrHusbandDOB.ToString("yyyy-MM-dd");
            }
        }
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
        public string DOBAsyyyyMMdd
        {
            get
            {
                return dob.ToString("yyyy-MM-dd");
            }
        }
        public DateTime Child1DOB
        {
            get
            {
                return child1DOB;
            }
            set
            {
                child1DOB = value;
                FirePropertyChanged("Child1DOB");
            }
        }
        public string Child1DOBAsyyyyMMdd
        {
            get
            {
                return child1DOB.ToString("yyyy-MM-dd");
            }
        }
        public DateTime Child2DOB
        {
            get
            {
                return child2DOB;
            }
            set
            {
                child2DOB = value;
                FirePropertyChanged("Child2DOB");
            }
        }
        public string Child2DOBAsyyyyMMdd
        {
            get
            {
                return child2DOB.ToString("yyyy-MM-dd");
            }
        }
        public DateTime MarriageAnniversary
        {
            get
            {
                return marriageAnniversary;
            }
            set
            {
                marriageAnniversary = value;
                FirePropertyChanged("MarriageAnniversary");
            }
        }
        public string MarriageAnniversaryAsyyyyMMdd
        {
            get
            {
                return marriageAnniversary.ToString("yyyy-MM-dd");
            }
        }

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged only when a handler is attached and the name is non-empty. With
        /// no subscribers nothing happens, including the null replacement below.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!String.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    // After handlers see the change, a null MartialStatus is replaced by an empty
                    // string. That assignment re-enters this method through the setter and raises
                    // MartialStatus a second time. The second pass stops because the value is no
                    // longer null.
                    if (propertyName == "MartialStatus")
                    {

                        if (MartialStatus == null)
                        {
                            MartialStatus = string.Empty;
                        }
                    }
                }
            }
        }
        #endregion
    }
}
