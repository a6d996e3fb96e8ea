/*
 * Holds one record of eight values as a bindable object: two long ids, four strings, a decimal
 * weight and IsSerialNoProduct. Every setter stores its field and then calls FirePropertyChanged
 * with the property's name, which raises PropertyChanged only while a listener is attached and the
 * name is non-empty. No property depends on another and nothing is validated, so assigning an
 * unchanged value still notifies.
 */
namespace PrivoLia.CloakRoomAndLockerModel
{
    using System.ComponentModel;

    public class LuggageMstData : INotifyPropertyChanged
    {
        #region Private Variable
        /// <summary>
        /// Numeric fields start at zero and strings start empty, so a new instance reads as blank,
        /// with Id 0, until values are assigned.
        /// </summary>
        long id = 0;
        string name = string.Empty;
        string code = string.Empty;
        string description = string.Empty;
        string groupName = string.Empty;
        long groupId = 0;
        decimal weight = 0;
        /// <summary>
        /// IsSerialNoProduct is a long, not a bool; any long value is kept, and nothing here limits
        /// it to 0 or 1.
        /// </summary>
        long isSerialNoProduct = 0;
        #endregion
        #region Public Variable
        public long Id
        {
            // Setters come before getters in this class. Each stores the field before notifying,
            // so handlers read the new value.
            set
            {
                id = value;
                FirePropertyChanged("Id");
            }
            get
            {
                return id;
            }
        }

        public string Name
        {
            set
            {
                name = value;
                FirePropertyChanged("Name");
            }
            get
            {
                return name;
            }
        }

        public string Code
        {
            set
            {
                code = value;
                FirePropertyChanged("Code");
            }
            get
            {
                return code;
            }
        }

        public string Description
        {
            set
            {
                description = value;
                FirePropertyChanged("Description");
            }
            get
            {
                return description;
            }
        }
        public string GroupName
        {
            set
            {
                groupName = value;
                FirePropertyChanged("GroupName");
            }
            get
            {
                return groupName;
            }
        }
        public long GroupId
        {
            set
            {
                groupId = value;
                FirePropertyChanged("GroupId");
            }
            get
            {
                return groupId;
            }
        }
        public decimal Weight
        {
            set
            {
                weight = value;
                FirePropertyChanged("Weight");
            }
            get
            {
                return weight;
            }
        }
        public long IsSerialNoProduct
        {
            set
            {
                isSerialNoProduct = value;
                FirePropertyChanged("IsSerialNoProduct");
            }
            get
            {
                return isSerialNoProduct;
            }
        }
        #endregion

        #region Notifying
        /// <summary>
        /// The event stays null until a handler is added, hence the check in FirePropertyChanged
        /// before raising.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                // All callers pass non-empty literals, which must match the property names exactly
                // for listeners that key on those names.
                if (string.IsNullOrEmpty(propertyName) == false)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }
        #endregion
    }
}
