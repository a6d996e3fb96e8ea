/*
 * Pairs a party record and a vehicle record behind two notifying properties, both created in the
 * constructor. When either is set to null while a handler is subscribed, the notifier replaces it
 * with a new empty record, so bound readers see null only briefly.
 */
namespace PrivoLia.AutoModel {
    using TalleTor.Constants;
    using TalleTor.DataModel;
    using System.ComponentModel;

    public class CustomerAndVehicleData : System.ComponentModel.INotifyPropertyChanged {
        
        /// <summary>
        /// These public fields are the storage the properties use; writing them directly skips
        /// notification and the null replacement.
        /// </summary>
        public PartyMstData _partyMstData;

        public VehicleMstData _vehicleMstData;

        public CustomerAndVehicleData() {
            _partyMstData = new PartyMstData();
            _vehicleMstData = new VehicleMstData();
        }
        
        public PartyMstData PartyMstData
        {
            get
            {
                return this._partyMstData;
            }
            set
            {
                this._partyMstData = value;
                FirePropertyChanged("PartyMstData");
            }
        }
        
        public VehicleMstData VehicleMstData
        {
            get
            {
                return this._vehicleMstData;
            }
            set
            {
                this._vehicleMstData = value;
                FirePropertyChanged("VehicleMstData");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises the change first, then swaps a null value for a new instance through the setter,
        /// which raises a second notification; with no subscriber a null stays.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    if (propertyName == "PartyMstData")
                    {
                        if (PartyMstData == null)
                        {
                            PartyMstData = new PartyMstData();
                        }
                    }
                    else if (propertyName == "VehicleMstData")
                    {
                        if (VehicleMstData == null)
                        {
                            VehicleMstData = new VehicleMstData();
                        }
                    }
                }
            }
        }
    }
}
