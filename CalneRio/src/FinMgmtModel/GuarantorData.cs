/*
 * Holds one guarantor's name, address, occupation and contact numbers as nine string properties.
 * Each setter stores the value and then calls FirePropertyChanged with the property's own name,
 * which raises PropertyChanged for any attached handler, such as a data-binding target. Setters do
 * not compare the old and new values, so assigning the same string again still raises the event.
 */
namespace CalneRio.FinMgmtModel
{
    /// <summary>
    /// Guarantor Data
    /// </summary>
    public class GuarantorData : System.ComponentModel.INotifyPropertyChanged
    {
        #region Class Fields

        /// <summary>
        /// Every field starts as an empty string, so reads return "" rather than null until a value
        /// is set; no setter checks its value, so null can still be stored.
        /// </summary>
        private string guarantorName = string.Empty;
        private string guarantorAddress1 = string.Empty;
        private string guarantorAddress2 = string.Empty;
        private string guarantorAddress3 = string.Empty;
        private string guarantoroccupation = string.Empty;
        private string guarantorCity = string.Empty;
        private string guarantorPin = string.Empty;
        private string guarantorPhone = string.Empty;
        private string guarantorMobile = string.Empty;

        #endregion

        #region Class Properties

        /// <summary>
        /// Gets or sets the Guarantor Address3.
        /// </summary>
        public string GuarantorAddress3
        {
            get { return guarantorAddress3; }
            set
            {
                guarantorAddress3 = value;
                // The string passed must match the public property name exactly, because listeners
                // such as bindings match on it; a mismatch leaves the bound view stale.
                FirePropertyChanged("GuarantorAddress3");
            }
        }
        /// <summary>
        /// Gets or sets the Guarantor Occupation.
        /// </summary>
        public string GuarantorOccupation
        {
            get { return guarantoroccupation; }
            set
            {
                // The backing field is spelled differently from the property, but the event
                // carries the property name GuarantorOccupation, and that is the name listeners
                // see.
                guarantoroccupation = value;
                FirePropertyChanged("GuarantorOccupation");
            }
        }

        /// <summary>
        /// Gets or sets the Guarantor Name.
        /// </summary>
        public string GuarantorName
        {
            get { return guarantorName; }
            set
            {
                guarantorName = value;
                FirePropertyChanged("GuarantorName");
            }
        }

        /// <summary>
        /// Gets or sets the Guarantor Address1.
        /// </summary>
        public string GuarantorAddress1
        {
            get { return guarantorAddress1; }
            set
            {
                guarantorAddress1 = value;
                FirePropertyChanged("GuarantorAddress1");
            }
        }

        /// <summary>
        /// Gets or sets the Guarantor Address2.
        /// </summary>
        public string GuarantorAddress2
        {
            get { return guarantorAddress2; }
            set
            {
                guarantorAddress2 = value;
                FirePropertyChanged("GuarantorAddress2");
            }
        }

        /// <summary>
        /// Gets or sets the Guarantor City.
        /// </summary>
        public string GuarantorCity
        {
            get { return guarantorCity; }
            set
            {
                guarantorCity = value;
                FirePropertyChanged("GuarantorCity");
            }
        }

        /// <summary>
        /// Gets or sets the Guarantor Pin.
        /// </summary>
        public string GuarantorPin
        {
            get { return guarantorPin; }
            set
            {
                guarantorPin = value;
                FirePropertyChanged("GuarantorPin");
            }
        }

        /// <summary>
        /// Gets or sets the Guarantor Phone.
        /// </summary>
        public string GuarantorPhone
        {
            get { return guarantorPhone; }
            set
            {
                guarantorPhone = value;
                FirePropertyChanged("GuarantorPhone");
            }
        }
        /// <summary>
        /// Gets or sets the Guarantor Mobile.
        /// </summary>
        public string GuarantorMobile
        {
            get { return guarantorMobile; }
            set
            {
                guarantorMobile = value;
                FirePropertyChanged("GuarantorMobile");
            }
        }
        #endregion

        #region PropertyChanged implementation

        /// <summary>
        /// While no handler is attached, setters only store their values.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        private void FirePropertyChanged(string propertyName)
        {
            // With no handler attached, the event field is null, so this check avoids invoking a
            // null delegate.
            if (PropertyChanged != null)
            {
                // A null or empty name is dropped rather than raised; every call in this class
                // passes a non-empty literal.
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // The event runs synchronously, so handlers finish before the setter returns.
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
                }
            }
        }

        #endregion
    }

}
