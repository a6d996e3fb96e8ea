/*
 * Holds one complaint row for data binding, raising change notifications whenever its complaint
 * object or line text is replaced.
 */
using TalleTor.Constants;
using System.ComponentModel;

namespace PrivoLia
{
    public class AutoServiceComplaintsData : INotifyPropertyChanged
    {
        public int RNo { get; set; }
        private CommonMstData complaint;
        public CommonMstData Complaint
        {
            get 
            { 
                return complaint; 
            }
            set
            {
                complaint = value;
                FirePropertyChanged("Complaint");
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
                FirePropertyChanged("LineInfo");
            }
        }
        /// <summary>
        /// Starts as an empty string, not null.
        /// </summary>
        private string lineInfo = string.Empty;
        public AutoServiceComplaintsData()
        {
            // Starts with a non-null complaint, so bound readers have an object before any
            // assignment.
            complaint = new CommonMstData();
        }
        public event PropertyChangedEventHandler PropertyChanged;
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (string.IsNullOrEmpty(propertyName) == false)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    // Assigning null to Complaint while a listener is attached notifies the null
                    // first; then the setter below swaps in a new object and notifies again. With
                    // no listener attached, the null is kept.
                    if (propertyName == "Complaint")
                    {
                        if (Complaint == null)
                        {
                            Complaint = new CommonMstData();
                        }
                    }
                }
            }
        }
    }
}
