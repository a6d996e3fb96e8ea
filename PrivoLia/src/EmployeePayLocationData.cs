/*
 * Holds one pay-location assignment for binding: a location record from a master list, the date it
 * takes effect, a name, and error and tooltip text for validation display. Setters store their
 * value and notify through FirePropertyChanged, which also replaces a null PayLocation with an
 * empty object.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using TalleTor;
using BrivaVio;
using TalleTor.Constants;

namespace PrivoLia
{
    public class EmployeePayLocationData : INotifyPropertyChanged
    {
        /// <summary>
        /// Defaults to the construction instant, including the time of day.
        /// </summary>
        private DateTime effectiveFrom= DateTime.Now;
        /// <summary>
        /// Starts as an empty object, so bindings to its members resolve before a location is
        /// chosen.
        /// </summary>
        private CommonMstData payLocation = new CommonMstData();
        private string errorLabel = string.Empty;
        private string toolTip = string.Empty;
        private string name = string.Empty;

        public EmployeePayLocationData()
        {

        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Runs only when a handler is attached and the name is non-empty.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!(string.IsNullOrEmpty(propertyName)))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    switch (propertyName)
                    {
                        case "PayLocation":
                            // Assigning here re-enters the PayLocation setter and raises
                            // "PayLocation" a second time. The value is then non-null, which ends
                            // the recursion. With no subscriber, a null that was assigned stays
                            // null.
                            if (PayLocation == null)
                            {
                                PayLocation = new CommonMstData();
                            }
                            break;

                    }
                }
            }
        }

        public string Name
        {
            get { return name; }
            set
            {
                name = value;
                FirePropertyChanged("Name");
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

        public string ToolTip
        {
            get { return toolTip; }
            set
            {
                toolTip = value;
                FirePropertyChanged("ToolTip");
            }
        }


        public CommonMstData PayLocation
        {
            get { return payLocation; }
            set
            {
                payLocation = value;
                FirePropertyChanged("PayLocation");
            }
        }

        /// <summary>
        /// Not compared with any other date, so any past or future value is stored.
        /// </summary>
        public DateTime EffectiveFrom
        {
            get { return effectiveFrom; }
            set
            {
                effectiveFrom = value;
                FirePropertyChanged("EffectiveFrom");
            }
        }

      
    }
}
