/*
 * Holds bindable user preferences: amount and date formats, decimal-place settings kept as
 * strings, an integration mode, and the user they belong to. Each string setter stores its value
 * and notifies bound views by property name, while User is assigned without any notification.
 */
using System.ComponentModel;
using BrivaVio;

namespace PrivoLia.SettingsModel
{
    public class PreferencesData : INotifyPropertyChanged
    {
        public string AmountFormat
        {
            get { return amountFormat; }
            set
            {
                amountFormat = value;
                FirePropertyChanges("AmountFormat");
            }
        }

        public CommonMstData User
        {
            get { return user; }
            set { user = value; }
        }

        public string DateFormat
        {
            get { return dateFormat; }
            set
            {
                dateFormat = value;
                FirePropertyChanges("DateFormat");
            }
        }

        public string QtyDecimalPlaces
        {
            get { return qtyDecimalPlaces; }
            set
            {
                qtyDecimalPlaces = value;
                FirePropertyChanges("QtyDecimalPlaces");
            }
        }

        public string RateDecimalPlaces
        {
            get { return rateDecimalPlaces; }
            set
            {
                rateDecimalPlaces = value;
                FirePropertyChanges("RateDecimalPlaces");
            }
        }

        public string AmountDecimalPlaces
        {
            get { return amountDecimalPlaces; }
            set
            {
                amountDecimalPlaces = value;
                FirePropertyChanges("AmountDecimalPlaces");
            }
        }

        public string IntegrationMode
        {
            get { return integrationMode; }
            set
            {
                integrationMode = value;
                FirePropertyChanges("IntegrationMode");
            }
        }

        /// <summary>
        /// PropertyChanged is raised only when a handler is attached and the name is non-empty.
        /// After a DateFormat notification, a null DateFormat is replaced with an empty string.
        /// That assignment goes back through the setter, which notifies again, finds a non-null
        /// value and stops. With no handler attached, a null DateFormat is kept, because the whole
        /// check sits inside the handler test.
        /// </summary>
        private void FirePropertyChanges(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    if (propertyName.Equals("DateFormat"))
                    {
                        if (DateFormat == null)
                        {
                            DateFormat = string.Empty;
                        }
                    }
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The default pattern quotes the hyphens as literal characters, giving a two-digit day,
        /// two-digit month and four-digit year. DateFormat stays non-null unless a caller assigns
        /// null.
        /// </summary>
        string dateFormat = "dd'-'MM'-'yyyy";
        /// <summary>
        /// The decimal-place settings, integration mode and amount format all start as empty
        /// strings rather than null.
        /// </summary>
        string qtyDecimalPlaces = string.Empty;
        string rateDecimalPlaces = string.Empty;
        string amountDecimalPlaces = string.Empty;
        string integrationMode = string.Empty;
        CommonMstData user = new CommonMstData();
        string amountFormat = string.Empty;

        public PreferencesData()
        {
        }
    }
}
