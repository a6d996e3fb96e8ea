/*
 * Holds the filter values and row values for a PDI report as a bindable object. The date range is
 * kept as two DateTime values, which are read back as text through the two yyyy-MM-dd properties.
 * The descriptive fields are plain strings that default to empty. Only the date range, VN, VS and
 * the five Formula properties raise PropertyChanged; the others store silently, so a listener sees
 * their new values only by reading them again.
 */
using TalleTor;
using System;
using System.ComponentModel;

namespace PrivoLia
{
    #region DynamicAutoShowRoomPDIReportData

    /// <summary>
    /// INotifyPropertyChanged is implemented by hand through FireProperyChanged, with no base
    /// class.
    /// </summary>
    public class DynamicAutoShowRoomPDIReportData : INotifyPropertyChanged
    {
        #region Properties
        /// <summary>
        /// Each end of the range reads DateTime.Now separately at construction, so the two can
        /// differ by a few ticks. After yyyy-MM-dd formatting they match unless construction
        /// straddles midnight, which makes the default a one-day range on the current date.
        /// </summary>
        DateTime fromDate = DateTime.Now;
        DateTime toDate = DateTime.Now;
        string vS = string.Empty;
        string vN = string.Empty;
        string userName = string.Empty;
        string voucherNo = string.Empty;
        string date = string.Empty;
        string time = string.Empty;
        /// <summary>
        /// Zero until assigned; nothing in this class checks or uses the value.
        /// </summary>
        int menuItemId = 0;
        string branch = string.Empty;
        string location = string.Empty;
        string storageBin = string.Empty;
        string executive = string.Empty;
        string jobcardNo = string.Empty;
        string vehicleModel = string.Empty;
        string color = string.Empty;
        string chassisNo = string.Empty;
        string remarks = string.Empty;
        string complaint = string.Empty;
        string lineInfo = string.Empty;
        string formula1 = string.Empty;
        string formula2 = string.Empty;
        string formula3 = string.Empty;
        string formula4 = string.Empty;
        string formula5 = string.Empty;

        /// <summary>
        /// Plain setter: no event is raised, and null can be stored, which replaces the
        /// empty-string default.
        /// </summary>
        public string VoucherNo
        {
            get
            {
                return voucherNo;
            }
            set
            {
                voucherNo = value;
            }
        }
        public string Date
        {
            get
            {
                return date;
            }
            set
            {
                date = value;
            }
        }
        public string UserName
        {
            get
            {
                return userName;
            }
            set
            {
                userName = value;
            }
        }
        public string Time
        {
            get
            {
                return time;
            }
            set
            {
                time = value;
            }
        }
        public int MenuItemId
        {
            get
            {
                return menuItemId;
            }
            set
            {
                menuItemId = value;
            }
        }
        /// <summary>
        /// Reads through the FromDate property rather than the field and is recomputed on each
        /// read. The time of day is dropped, and the current culture applies because no provider is
        /// given. Assigning FromDate raises only "FromDate", so nothing is announced under this
        /// string's own name.
        /// </summary>
        public string FromDateAsyyyyMMdd
        {
            get
            {
                return FromDate.ToString("yyyy-MM-dd");
            }
        }
        public string ToDateAsyyyyMMdd
        {
            get
            {
                return ToDate.ToString("yyyy-MM-dd");
            }
        }
        /// <summary>
        /// Raises "ToDate" on every assignment, including one equal to the current value. Nothing
        /// here keeps ToDate at or after FromDate.
        /// </summary>
        public DateTime ToDate
        {
            get
            {
                return toDate;
            }
            set
            {
                toDate = value;
                FireProperyChanged("ToDate");
            }
        }
        public DateTime FromDate
        {
            get
            {
                return fromDate;
            }
            set
            {
                fromDate = value;
                FireProperyChanged("FromDate");
            }
        }
        public string Branch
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
        public string Location
        {
            get
            {
                return location;
            }
            set
            {
                location = value;
            }
        }
        public string StorageBin
        {
            get
            {
                return storageBin;
            }
            set
            {
                storageBin = value;
            }
        }
        public string Executive
        {
            get
            {
                return executive;
            }
            set
            {
                executive = value;
            }
        }       
        public string JobcardNo
        {
            get
            {
                return jobcardNo;
            }
            set
            {
                jobcardNo = value;
            }
        }
        public string VehicleModel
        {
            get
            {
                return vehicleModel;
            }
            set
            {
                vehicleModel = value;
            }
        }
        public string Color
        {
            get
            {
                return color;
            }
            set
            {
                color = value;
            }
        }
        public string ChassisNo
        {
            get
            {
                return chassisNo;
            }
            set
            {
                chassisNo = value;
            }
        }
        public string Remarks
        {
            get
            {
                return remarks;
            }
            set
            {
                remarks = value;
            }
        }
        public string Complaint
        {
            get
            {
                return complaint;
            }
            set
            {
                complaint = value;
            }
        }
        public string LineInfo
        {
            get
            {
                return lineInfo;
            }
            set
            {
                lineInfo = value;
            }
        }
        /// <summary>
        /// VN and VS raise PropertyChanged when set, while VoucherNo and Date above them store
        /// silently.
        /// </summary>
        public string VN
        {
            get
            {
                return vN;
            }
            set
            {
                vN = value;
                FireProperyChanged("VN");
            }
        } 
        public string VS
        {
            get
            {
                return vS;
            }
            set
            {
                vS = value;
                FireProperyChanged("VS");
            }
        }
        /// <summary>
        /// The five Formula properties share one pattern: store the value, then notify under their
        /// own name. Their text is not parsed or evaluated in this class.
        /// </summary>
        public string Formula1
        {
            get
            {
                return formula1;
            }
            set
            {
                formula1 = value;
                FireProperyChanged("Formula1");
            }
        }
        public string Formula2
        {
            get
            {
                return formula2;
            }
            set
            {
                formula2 = value;
                FireProperyChanged("Formula2");
            }
        }
        public string Formula3
        {
            get
            {
                return formula3;
            }
            set
            {
                formula3 = value;
                FireProperyChanged("Formula3");
            }
        }
        public string Formula4
        {
            get
            {
                return formula4;
            }
            set
            {
                formula4 = value;
                FireProperyChanged("Formula4");
            }
        }
        public string Formula5
        {
            get
            {
                return formula5;
            }
            set
            {
                formula5 = value;
                FireProperyChanged("Formula5");
            }
        }
        #endregion

        #region PropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Every notifying setter passes a string literal that matches its property name, so
        /// renaming a property also means changing that literal to keep listeners matched.
        /// </summary>
        void FireProperyChanged(string propertyName)
        {
            // With no handler attached, nothing is done; a null or empty name is dropped rather
            // than sent.
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }
        #endregion
    }

    #endregion
}
