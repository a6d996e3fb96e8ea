/*
 * Holds one row of editable values (a from and to decimal pair with a commission, plus display
 * strings for color, error text and tooltip) and announces each change through
 * INotifyPropertyChanged so a bound view can refresh. Every setter stores the value and then calls
 * FirePropertyChanged with the property's own name. There is no equality check, so assigning an
 * unchanged value still raises an event. Nothing here checks that FromValue is below ToValue or
 * that the strings are non-null.
 */
using System.ComponentModel;

namespace PrivoLia
{
    public class BRANELORBodyData : INotifyPropertyChanged
    {
        #region DATA DECLARATION

        private decimal fromValue = 0;
        private decimal toValue = 0;
        private decimal commission = 0;
        private string color = string.Empty;
        private string errorLabel = string.Empty;
        private string toolTip = string.Empty;
        #endregion

        #region DATA BINDING

        public string ToolTip
        {
            get
            {
                return this.toolTip;
            }
            set
            {
                this.toolTip = value;
                FirePropertyChanged("ToolTip");
            }
        }
        public string ErrorLabel
        {
            get
            {
                return this.errorLabel;
            }
            set
            {
                this.errorLabel = value;
                FirePropertyChanged("ErrorLabel");
            }
        }

        public string Color
        {
            get
            {
                return this.color;
            }
            set
            {
                this.color = value;
                FirePropertyChanged("Color");
            }
        }
        public decimal Commission
        {
            get
            {
                return this.commission;
            }
            set
            {
                this.commission = value;
                FirePropertyChanged("Commission");
            }
        }
        public decimal ToValue
        {
            get
            {
                return this.toValue;
            }
            set
            {
                this.toValue = value;
                FirePropertyChanged("ToValue");
            }
        }
        public decimal FromValue
        {
            get
            {
                return this.fromValue;
            }

            set
            {
                this.fromValue = value;
                FirePropertyChanged("FromValue");
            }
        }

        #endregion DATA BINDING

        #region INotify Interface Methords
        /// <summary>
        /// The event starts with an empty anonymous handler, so it is not null even before any view
        /// subscribes, and FirePropertyChanged can invoke it with no listener attached.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };
        /// <summary>
        /// Raises PropertyChanged with this object as sender; a null or empty name raises nothing.
        /// The string passed must match the property name exactly, or bindings on that property
        /// will not pick up the change.
        /// </summary>
        public void FirePropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }
        #endregion 
    }
}
