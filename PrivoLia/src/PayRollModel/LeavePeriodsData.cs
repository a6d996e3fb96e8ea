/*
 * Holds one row of leave-period figures (leave days, equal days and month text) plus error and
 * tooltip text for data binding. Each setter stores its value and raises PropertyChanged with its
 * property name. Nothing here derives or validates values, so callers must fill in every field.
 */
namespace PrivoLia.PayRollModel
{
   public class LeavePeriodsData : System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Numbers start at zero and text at empty strings, so a new row binds without null text.
        /// </summary>
        private decimal leaveDays = 0;
        private string months = string.Empty;
        private decimal equalDays = 0;
        private string errorLabel = string.Empty;
        private string toolTip = string.Empty;

        public string ToolTip
        {
            get { return toolTip; }
            set
            {
                toolTip = value;
                FirePropertyChanged("ToolTip");
            }
        }
        public string ErrorLabel
        {
            get { return errorLabel; }
            set
            {
                errorLabel = value;
                FirePropertyChanged("ErrorLabel");
            }
        }
        public decimal EqualDays
        {
            get { return equalDays; }
            set
            {
                equalDays = value;
                FirePropertyChanged("EqualDays");
            }
        }
        public decimal LeaveDays
        {
            get { return leaveDays; }
            set
            {
                leaveDays = value;
                FirePropertyChanged("LeaveDays");
            }
        }
        public string Months
        {
            get { return months; }
            set
            {
                months = value;
                FirePropertyChanged("Months");
            }
        }
        /// <summary>
        /// Takes no arguments, so all starting state comes from the field initialisers.
        /// </summary>
        public LeavePeriodsData()
        {

        }
        #region INotifyPropertyChanged
        /// <summary>
        /// Has no initial handler, so it stays null until something subscribes.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises the event only when there is a subscriber and the name is non-empty; with no
        /// listener, a setter just stores its value.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
                }
            }
        }
        #endregion
    }
}
