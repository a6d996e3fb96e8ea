/*
 * Holds one model master record (ids, name, code, description and group) and raises a change
 * notice naming the property on every set.
 */
using TalleTor.Constants;
using System.ComponentModel;

namespace PrivoLia
{
    /// <summary>
    /// Model master record. Each setter raises PropertyChanged, so a bound view shows the new
    /// value.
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
                // The notice is raised even when the new value equals the old one, because no
                // comparison is made first.
                id = value;
                FirePropertyChanged("Id");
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
                FirePropertyChanged("TypeId");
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
                FirePropertyChanged("Name");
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
                // A null passed here is stored and handed to bindings as it is; nothing swaps it
                // for an empty instance.
                groupData = value;
                FirePropertyChanged("GroupData");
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
                FirePropertyChanged("Code");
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
                FirePropertyChanged("Description");
            }
        }

        /// <summary>
        /// No default handler is attached, so this stays null until a listener subscribes, and
        /// until then setters only store their values.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                // A null or empty name raises nothing.
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // Names reach listeners as the string literals the setters pass, so renaming a
                    // property also needs its literal changed, or bindings will not refresh.
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }
    }
}
