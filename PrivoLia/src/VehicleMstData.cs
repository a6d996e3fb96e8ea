/*
 * Holds one vehicle master record for data binding: text and id values, lookup objects for the
 * vehicle, group, customer group, base data and type, and three observable collections listing
 * vehicles, CRM entries and other master records. Each notifying setter stores its value and then
 * calls FirePropertyChanged, which raises PropertyChanged for that name. For the object-typed
 * lookups it also swaps a null for a fresh empty object through the same setter. That swap causes
 * a second notice, so a subscriber sees the null first and the new object next. The collection
 * properties and the CRMData and VehicleData properties only store their value.
 */
using System;
using System.ComponentModel;
using System.Collections.ObjectModel;

namespace PrivoLia
{
    /// <summary>
    /// Vehicle master record with lookup data and the lists that feed the pickers.
    /// </summary>
    public class VehicleMstData : INotifyPropertyChanged
    {
        /// <summary>
        /// Set only by the constructors, so it is never null straight after construction.
        /// </summary>
        CommonMstData baseData;
        /// <summary>
        /// Type and GroupData start as empty MstType objects, so reading them right after
        /// construction gives a non-null value.
        /// </summary>
        MstType type = new MstType();
        MstType groupData = new MstType();
        CRMData crmData = new CRMData();
        VehicleData vehicleData = new VehicleData();

        /// <summary>
        /// The public fields and the properties below share the same collections. Replacing a
        /// collection through the property raises no change notice.
        /// </summary>
        public ObservableCollection<VehicleData> vehicleDataSource = new ObservableCollection<VehicleData>();

        /// <summary>
        /// Bound pickers see adds and removes on these collections through ObservableCollection's
        /// own CollectionChanged event, not through this class's PropertyChanged.
        /// </summary>
        public ObservableCollection<VehicleMstData> vehicleMstDataSource = new ObservableCollection<VehicleMstData>();
        public ObservableCollection<CRMData> crmDataSource = new ObservableCollection<CRMData>();

        int import=0;

        #region Public Properties
        /// <summary>
        /// Every setter in this region notifies on each assignment, even when the new value equals
        /// the current one, so repeated sets reach subscribers repeatedly.
        /// </summary>
        public CommonMstData Vehicle { get { return vehicle; } set { vehicle = value; FirePropertyChanged("Vehicle"); } }
        /// <summary>
        /// String properties get no null replacement: a null set here stays null and is passed to
        /// subscribers as such, even though the backing fields start as string.Empty.
        /// </summary>
        public string Name { get { return name; } set { name = value; FirePropertyChanged("Name"); } }
        public CommonMstData Group { get { return group; } set { group = value; FirePropertyChanged("Group"); } }
        public CommonMstData CustomerGroup { get { return customerGroup; } set { customerGroup = value; FirePropertyChanged("CustomerGroup"); } }
        public string Code { get { return code; } set { code = value; FirePropertyChanged("Code"); } }
        public string Description { get { return description; } set { description = value; FirePropertyChanged("Description"); } }
        public string Customer { get { return customer; } set { customer = value; FirePropertyChanged("Customer"); } }
        public long MstId { get { return mstId; } set { mstId = value; FirePropertyChanged("MstId"); } }
        public string ErrorLabel { get { return errorLabel; } set { errorLabel = value; FirePropertyChanged("ErrorLabel"); } }
        public string ToolTip { get { return toolTip; } set { toolTip = value; FirePropertyChanged("ToolTip"); } }
        /// <summary>
        /// Starts at 0. A set is passed on to bound views like the other notifying properties.
        /// </summary>
        public int Import { get { return import; } set { import = value; FirePropertyChanged("Import"); } } 
        /// <summary>
        /// These backing fields are declared after the properties that use them, but field
        /// initializers still run before either constructor body.
        /// </summary>
        string name = string.Empty;
        CommonMstData group = new CommonMstData();
        CommonMstData customerGroup = new CommonMstData();
        string code = string.Empty;
        string description = string.Empty;
        string customer = string.Empty;
        long mstId = 0;
        string errorLabel = string.Empty;
        string toolTip = string.Empty;
        CommonMstData vehicle = new CommonMstData();

        #region Data Properties
        /// <summary>
        /// A view bound to the old collection keeps showing it after a new one is assigned here.
        /// </summary>
        public ObservableCollection<CRMData> CRMDataSource { get { return crmDataSource; } set { crmDataSource = value; } }
        public ObservableCollection<VehicleMstData> VehicleMstDataSource { get { return vehicleMstDataSource; } set { vehicleMstDataSource = value; } }
        public ObservableCollection<VehicleData> VehicleDataSource { get { return vehicleDataSource; } set { vehicleDataSource = value; } }

        /// <summary>
        /// Example with one subscriber: setting BaseData to null stores null and notifies.
        /// FirePropertyChanged then finds it null and assigns a new CommonMstData through this
        /// setter. That notifies a second time and stops because the value is now non-null.
        /// </summary>
        public CommonMstData BaseData
        {
            get { return baseData; }
            set
            {
                baseData = value;
                FirePropertyChanged("BaseData");
            }
        }

        public MstType Type
        {
            get { return type; }
            set
            {
                type = value;
                FirePropertyChanged("Type");
            }
        }

        public MstType GroupData
        {
            get { return groupData; }
            set
            {
                groupData = value;
                FirePropertyChanged("GroupData");
            }
        }

        /// <summary>
        /// This setter and VehicleData's raise no notice, so a null assigned here stays null.
        /// </summary>
        public CRMData CRMData
        {
            get { return crmData; }
            set
            {
                crmData = value;
            }
        }

        public VehicleData VehicleData
        {
            get { return vehicleData; }
            set
            {
                vehicleData = value;
            }
        }

        #endregion

        #endregion
        #region Constructors
        /// <summary>
        /// The other lookup objects and the collections come from the field initializers, so only
        /// baseData needs filling here.
        /// </summary>
        public VehicleMstData()
        {
            baseData = new CommonMstData();

        }
        #endregion

        /// <summary>
        /// Fills BaseData from the given id and name. The other members keep their defaults.
        /// </summary>
        public VehicleMstData(long id, string name)

        {
            // The id and name go only into baseData; MstId and Name keep their defaults of 0 and
            // empty.
            baseData = new CommonMstData(id, name);

        }


        #region Property Notifying Methods

        /// <summary>
        /// Null replacement for the object members happens only while a subscriber exists, and
        /// after it has been told of the null. Each replacement notifies again once with the new
        /// object.
        /// </summary>
        void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // Handler code must tolerate a null lookup object during this call, because
                    // the replacement below has not yet happened.
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    // Names are matched as literal strings, so renaming a property means changing
                    // both its setter's argument and the matching branch here, or the null
                    // replacement silently stops.
                    if (propertyName == "BaseData")
                    {
                        if (BaseData == null)
                            BaseData = new CommonMstData();
                    }
                    else if (propertyName == "Type")
                    {
                        if (Type == null)
                            Type = new MstType();
                    }
                    else if (propertyName == "GroupData")
                    {
                        if (GroupData == null)
                            GroupData = new MstType();
                    }
                    else if (propertyName == "CRMData")
                    {
                        if (this.CRMData == null)
                            this.CRMData = new CRMData();
                    }
                    else if (propertyName == "VehicleData")
                    {
                        if (this.VehicleData == null)
                            this.VehicleData = new VehicleData();
                    }
                    else if (propertyName == "Group")
                    {
                        if (Group == null)
                            Group = new CommonMstData();
                    }
                    else if (propertyName == "CustomerGroup")
                    {
                        if (CustomerGroup == null)
                            CustomerGroup = new CommonMstData();
                    }
                    else if (propertyName == "Vehicle")
                    {
                        if (Vehicle == null)
                            Vehicle = new CommonMstData();
                    }
                }
            }
        }

        #endregion

        #region Public Events

        /// <summary>
        /// Handlers run synchronously inside the setter that raised them, before the setter returns
        /// to its caller.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion
    }
}
