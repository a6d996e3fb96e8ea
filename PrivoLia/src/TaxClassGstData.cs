/*
 * Holds one row of tax-rate settings, with a row number, a starting value, GST, IGST and CGST
 * rates, and error-label and tooltip text for display, as a bindable object. Each setter stores
 * the value and then raises PropertyChanged with the property's name when a handler is attached.
 * No setter validates or links the values, so changing one rate never updates another.
 */
using System;
using System.ComponentModel;

namespace PrivoLia
{
    public class TaxClassGstData : INotifyPropertyChanged
    {
        private int rno = 0;
        /// <summary>
        /// All numeric fields start at 0 and the two strings start empty, so a new row reads as
        /// zero rates with no error text.
        /// </summary>
        private decimal fromValue1 = 0;
        private decimal gstRate = 0;
        private string errorLabel = string.Empty;
        private string toolTip = string.Empty;

        // AUTOFINANCE: Added new property.
        private decimal igstRate = 0;
        private decimal cgstRate = 0;

        public TaxClassGstData()
        {
        }

        #region Public Properties

        public int RNo
        {
            get
            {
                return rno;
            }
            set
            {
                rno = value;
                FirePropertyChanged("RNo");
            }
        }

        public decimal FromValue1
        {
            get
            {
                return fromValue1;
            }
            set
            {
                fromValue1 = value;
                FirePropertyChanged("FromValue1");
            }
        }

        public decimal GSTRate
        {
            get
            {
                return gstRate;
            }
            set
            {
                gstRate = value;
                FirePropertyChanged("GSTRate");
            }
        }

        /// <summary>
        /// Nothing in this class sets this property, so it changes only when outside code assigns
        /// it.
        /// </summary>
        public string ErrorLabel
        {
            get
            {
                return errorLabel;
            }
            set
            {
                errorLabel = value;
                FirePropertyChanged("ErrorLabel");
            }
        }

        public string ToolTip
        {
            get
            {
                return toolTip;
            }
            set
            {
                toolTip = value;
                FirePropertyChanged("ToolTip");
            }
        }

        // AUTOFINANCE: Added IGST rate.
        public decimal IGSTRate
        {
            get
            {
                return igstRate;
            }
            set
            {
                igstRate = value;
                FirePropertyChanged("IGSTRate");
            }
        }

        // AUTOFINANCE: Added CGST rate.
        public decimal CGSTRate
        {
            get
            {
                return cgstRate;
            }
            set
            {
                cgstRate = value;
                FirePropertyChanged("CGSTRate");
            }
        }

        #endregion Public Properties

        #region NotifyChange Member

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Returns without effect when nothing is subscribed or the name is null or empty; the name
        /// string must match the property name exactly for bindings to pick it up.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                if (!String.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this,
                    new PropertyChangedEventArgs(propertyName));
                }
            }
        }

        #endregion NotifyChange Member
    }
}
