/*
 * Carries a grouping key with an integer option value, an integer required-total value and a
 * caption for that total. It raises PropertyChanged on each assignment so bound views stay in
 * step.
 */
using System.ComponentModel;

namespace GarlaRex.UserReports
{
    public class LandevelReportAdvGroupingKeyData : INotifyPropertyChanged
    {
        #region Constructors

        public LandevelReportAdvGroupingKeyData()
        {
            
        }
        #endregion

        #region Fields

        /// <summary>
        /// Key and TotalCaption start empty and IsOption and RequiredTotal start at 0. The setters
        /// store whatever is passed, null included.
        /// </summary>
        string key = string.Empty;
        int isOption = 0;
        int requiredTotal = 0;
        string totalCaption = string.Empty;
        #endregion

        #region Properties

        public string Key
        {
            get { return key; }
            set
            {
                key = value;
                OnPropertyChanged("Key");
            }
        }
        public int IsOption
        {
            get { return isOption; }
            set
            {
                isOption = value;
                OnPropertyChanged("IsOption");
            }
        }
        public int RequiredTotal
        {
            get { return requiredTotal; }
            set
            {
                requiredTotal = value;
                OnPropertyChanged("RequiredTotal");
            }
        }
        public string TotalCaption
        {
            get { return totalCaption; }
            set
            {
                totalCaption = value;
                OnPropertyChanged("TotalCaption");
            }
        }

        #endregion

        #region '  PropertyChanged  '

        /// <summary>
        /// The event fires only when a subscriber is present and the name is non-empty. Setters
        /// raise it on every assignment, even when the value has not changed.
        /// </summary>
        private void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion
    }
}
