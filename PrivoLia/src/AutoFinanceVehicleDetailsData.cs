/*
 * Holds a financed vehicle's details as bindable properties: registration, model, color, chassis
 * and engine numbers, and manufacture date. Each setter stores the value and raises
 * PropertyChanged through FirePropertyChanged. While a handler is subscribed, that method also
 * replaces a null Model or Color with a new empty CommonMstData. Model and Color start as new
 * objects, and the text fields start empty.
 */
using System;
using System.ComponentModel;

namespace PrivoLia
{
    public class AutoFinanceVehicleDetailsData : INotifyPropertyChanged
    {
        private string vehicleNo = string.Empty;
        private CommonMstData model = new CommonMstData();
        private CommonMstData color = new CommonMstData();
        private string chassisNo = string.Empty;
        private string engNo = string.Empty;
        /// <summary>
        /// MfgDate defaults to the local time at which the object is created, not to an empty date,
        /// so an unset record shows today.
        /// </summary>
        private DateTime mfgDate = DateTime.Now;

        /// <summary>
        /// The text setters keep whatever is assigned, including null; only Model and Color get a
        /// fallback.
        /// </summary>
        public string VehicleNo
        {
            get
            {
                return vehicleNo;
            }
            set
            {
                vehicleNo = value;
                FirePropertyChanged("VehicleNo"); ;
            }
        }
        public CommonMstData Model
        {
            get { return model; }
            set
            {
                model = value;
                FirePropertyChanged("Model");
            }
        }
        public CommonMstData Color
        {
            get { return color; }
            set
            {
                color = value;
                FirePropertyChanged("Color");
            }
        }
        public string ChassisNo
        {
            get
            {
                return chassisNo;
            }
            set
            {
                chassisNo = value;
                FirePropertyChanged("ChassisNo"); ;
            }
        }
        public string EngNo
        {
            get
            {
                return engNo;
            }
            set
            {
                engNo = value;
                FirePropertyChanged("EngNo"); ;
            }
        }
        public DateTime MfgDate
        {
            get { return mfgDate; }
            set
            {
                mfgDate = value;
                FirePropertyChanged("MfgDate");
            }
        }

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// A null or empty name, or no attached handler, makes this do nothing at all, including
        /// skipping the null fallback.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    // Assigning the fallback goes through the setter, re-enters this method and
                    // raises a second event for the same name with the new object. The recursion
                    // ends there because the value is no longer null.
                    if (propertyName == "Model")
                    {
                        if (Model == null)
                        {
                            Model = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Color")
                    {
                        if (Color == null)
                        {
                            Color = new CommonMstData();
                        }
                    }

                }
            }
        }

        #endregion
    }
}
