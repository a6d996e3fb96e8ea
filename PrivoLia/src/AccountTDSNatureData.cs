/*
 * Holds an account's master id, a TDS nature entry, and error label and tooltip text as bindable
 * values. Each setter stores its value and raises PropertyChanged with the property's name.
 * TDSNature starts as an empty CommonMstData. If it is later set to null while a listener is
 * attached, the notification step replaces it with a new empty instance.
 */
using TalleTor.Constants;
using System.ComponentModel;

namespace PrivoLia
{
    public class AccountTDSNatureData : INotifyPropertyChanged
    { 
        private int mstId;
        public int MstId
        {
            get { return this.mstId; }
            set
            {
                this.mstId = value;
                this.FirePropertyChanged("MstId");
            }
        }

        private CommonMstData tdsNature;
        public CommonMstData TDSNature
        {
            get { return this.tdsNature; }
            set
            {
                this.tdsNature = value;
                this.FirePropertyChanged("TDSNature");
            }
        }

        private string errorLabel = string.Empty;
        public string ErrorLabel
        {
            get { return this.errorLabel; }
            set
            {
                this.errorLabel = value;
                this.FirePropertyChanged("ErrorLabel");
            }
        }

        private string tooltip = string.Empty;
        public string ToolTip
        {
            get { return this.tooltip; }
            set
            {
                this.tooltip = value;
                this.FirePropertyChanged("ToolTip");
            }
        }

        public AccountTDSNatureData()
        {         
            // Writes the field directly, so construction raises no PropertyChanged.
            this.tdsNature = new CommonMstData();
        }

        #region INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises the event only when a listener is attached and the name is non-empty. For
        /// TDSNature, it then swaps a null value for an empty CommonMstData through the setter.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }

                // Listeners first see the null value, then a second TDSNature notification
                // carrying the replacement. That setter call re-enters this method once and stops,
                // because the value is no longer null.
                if (propertyName == "TDSNature")
                {
                    if (this.TDSNature == null)
                    {
                        this.TDSNature = new CommonMstData();
                    }
                }
            }
        }
        #endregion
    }
}
