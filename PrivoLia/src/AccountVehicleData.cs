/*
 * Holds a vehicle's id plus three CommonMstData selections (model, color, variant), with change
 * notification. The constructor fills all three with new instances. FirePropertyChanged replaces a
 * null assigned to any of them with a new instance, so while a handler is attached those
 * properties do not stay null.
 */
using System;
using System.ComponentModel;

namespace PrivoLia
{
    public class AccountVehicleData : INotifyPropertyChanged
    {
        #region "Property"
        private long mstId;

        public long MstId
        {
            get { return mstId; }
            set
            {
                mstId = value;
                FirePropertyChanged("MstId");
            }
        }

        private CommonMstData model;
        public CommonMstData Model
        {
            get { return model; }
            set
            {
                model = value;
                FirePropertyChanged("Model");
            }
        }

        private CommonMstData color;
        public CommonMstData Color
        {
            get { return color; }
            set
            {
                color = value;
                FirePropertyChanged("Color");
            }
        }

        private CommonMstData variant;
        public CommonMstData Variant
        {
            get { return variant; }
            set
            {
                variant = value;
                FirePropertyChanged("Variant");
            }
        }
        #endregion

        #region "---Constructor--"
        /// <summary>
        /// Assigns the backing fields directly, so construction raises no PropertyChanged events.
        /// </summary>
        public AccountVehicleData()
        {
            variant = new CommonMstData();
            model = new CommonMstData();
            color = new CommonMstData();
        }
        #endregion

        #region "Event"

        public event PropertyChangedEventHandler PropertyChanged;

        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!String.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    // After notifying, a null Model, Color or Variant is replaced through its
                    // setter. That setter raises a second PropertyChanged for the same name with
                    // the new instance; the second pass sees a non-null value and stops. Listeners
                    // therefore see null first and then the replacement. With no handler attached,
                    // the outer check skips this step and a null assignment stays null.
                    if (propertyName == "Variant")
                    {
                        if (this.Variant == null)
                        {
                            this.Variant = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Model")
                    {
                        if (this.Model == null)
                        {
                            this.Model = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Color")
                    {
                        if (this.Color == null)
                        {
                            this.Color = new CommonMstData();
                        }
                    }
                }
            }
        }

        #endregion  
    }
}
