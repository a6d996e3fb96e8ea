/*
 * Holds one vehicle's number, model, colour, chassis number, engine number and manufacture date,
 * and raises PropertyChanged with the property's name whenever a setter runs. Setters do not
 * compare old and new values, so assigning the same value still notifies listeners. Model and
 * Color also get replaced by a new CommonMstData when set to null, but only while a
 * PropertyChanged handler is attached.
 */
using TalleTor.Constants;
using System;
using System.ComponentModel;

namespace CalneRio.FinMgmtModel
{
    public class AutoFinanceVehicleDetailsData : INotifyPropertyChanged
    {
        #region Variables

        private string vehicleNo = string.Empty;
        /// <summary>
        /// Model and Color start as empty CommonMstData objects, so they are not null before anyone
        /// sets them.
        /// </summary>
        private CommonMstData model = new CommonMstData();
        private CommonMstData color = new CommonMstData();
        private string chassisNo = string.Empty;
        private string engNo = string.Empty;
        /// <summary>
        /// Defaults to the local time when the object is constructed.
        /// </summary>
        private DateTime mfgDate = DateTime.Now;

        #endregion

        #region Properties

        public string VehicleNo
        {
            get { return (vehicleNo); }
            set
            {
                vehicleNo = value;
                FirePropertyChanged("VehicleNo");
            }
        }

        public CommonMstData Model
        {
            get { return (model); }
            set
            {
                model = value;
                FirePropertyChanged("Model");
            }
        }

        public CommonMstData Color
        {
            get { return (color); }
            set
            {
                color = value;
                FirePropertyChanged("Color");
            }
        }

        public string ChassisNo
        {
            get { return (chassisNo); }
            set
            {
                chassisNo = value;
                FirePropertyChanged("ChassisNo");
            }
        }

        public string EngNo
        {
            get { return (engNo); }
            set
            {
                engNo = value;
                FirePropertyChanged("EngNo");
            }
        }

        public DateTime MfgDate
        {
            get { return (mfgDate); }
            set
            {
                mfgDate = value;
                FirePropertyChanged("MfgDate");
            }
        }

        #endregion

        public event PropertyChangedEventHandler PropertyChanged;
        private void FirePropertyChanged(string propertyName)
        {
            // With no subscriber, nothing is raised and the null replacement below is skipped, so
            // Model or Color can stay null.
            if (this.PropertyChanged != null && !String.IsNullOrEmpty(propertyName))
            {
                this.PropertyChanged.Invoke(this, new PropertyChangedEventArgs(propertyName));
                // Setting Model to null raises the event once with null, then assigns a new
                // CommonMstData, which raises a second event; that nested call sees a non-null
                // value and stops.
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
}
