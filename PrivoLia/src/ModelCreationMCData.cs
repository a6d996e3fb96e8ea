using TalleTor.Constants;
using System.ComponentModel;

namespace PrivoLia
{
    /// <summary>
    /// Model master record. Its setters only assign and raise no change notice, so a bound view
    /// shows a value only when it next reads the property.
    /// </summary>
    public class ModelCreationMCData : INotifyPropertyChanged
    {
        /// <summary>
        /// Strings start empty and GroupData starts as its own empty instance, so a fresh record
        /// hands no null to bindings unless a caller sets one.
        /// </summary>
        private string name = string.Empty;
        private CommonMstData groupData = new CommonMstData();
        private string code = string.Empty;

        private string description = string.Empty;
        private long id = 0;
        private long typeId = 0;

        public long Id
        {
            get
            {
                return id;
            }
            set
            {
                id = value;
            }
        }
        public long TypeId
        {
            get
            {
                return typeId;
            }
            set
            {
                typeId = value;
            }
        }
        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }
        public CommonMstData GroupData
        {
            get
            {
                return groupData;
            }
            set
            {
                groupData = value;
            }
        }
        public string Code
        {
            get
            {
                return code;
            }
            set
            {
                code = value;
            }
        }
        public string Description
        {
            get
            {
                return description;
            }
            set
            {
                description = value;
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }
    }
}
