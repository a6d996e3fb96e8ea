/*
 * Holds one commission entry for data binding: an effective-from date, a decimal amount, and
 * error-label and tooltip text. Each setter stores its value and then raises PropertyChanged with
 * its own property name, even when the value is unchanged. The date-format getters build their
 * text from the same date field on every read.
 */
namespace PrivoLia
{
    using System;
    using System.ComponentModel;

    public class MstExecutiveCommissionData : INotifyPropertyChanged
    {
        /// <summary>
        /// Initialised when the instance is constructed, so a new entry carries its creation time
        /// until EffectiveFrom is set.
        /// </summary>
        private DateTime effectiveFrom = DateTime.Now;
        private decimal commission = 0;
        private string errorLabel = string.Empty;
        private string tooltip = string.Empty;

        public DateTime EffectiveFrom
        {
            get { return effectiveFrom; }
            set
            {
                this.effectiveFrom = value;
                this.FirePropertyChanged("EffectiveFrom");
            }
        }

        /// <summary>
        /// These four getters format the stored date on every read and raise no notification of
        /// their own. Only the EffectiveFrom setter notifies, under the name "EffectiveFrom". The
        /// hyphens are literal text, and EffectiveFromDateAsString returns the same year-month-day
        /// text as this property.
        /// </summary>
        public string EffectiveFromDateAsyyyyMMdd
        {
            get
            {
                return effectiveFrom.ToString("yyyy-MM-dd");
            }
        }

        public string EffectiveFromDateAsddMMyyyy
        {
            get
            {
                return effectiveFrom.ToString("dd-MM-yyyy");
            }
        }

        public string EffectiveFromDateAsMMddyyyy
        {
            get
            {
                return effectiveFrom.ToString("MM-dd-yyyy");
            }
        }

        public string EffectiveFromDateAsString
        {
            get
            {
                return effectiveFrom.ToString("yyyy-MM-dd");
            }
        }

        /// <summary>
        /// The setter accepts any decimal, including negative values, with no validation or
        /// rounding.
        /// </summary>
        public decimal Commission
        {
            get { return commission; }
            set
            {
                this.commission = value;
                this.FirePropertyChanged("Commission");
            }
        }

        public string ErrorLabel
        {
            get { return errorLabel; }
            set
            {
                this.errorLabel = value;
                this.FirePropertyChanged("ErrorLabel");
            }
        }

        public string ToolTip
        {
            get { return tooltip; }
            set
            {
                this.tooltip = value;
                this.FirePropertyChanged("ToolTip");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void FirePropertyChanged(string propertyName)
        {
            // Nothing is raised when no handler is attached, or when the name is null or empty.
            if (this.PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }
    }
}
