/*
 * Holds one tax type as a bindable object with an integer Id, a Name and an integer AddToCost.
 * Each setter stores its value and raises PropertyChanged with the property's name. No property
 * reacts to another, and a null Name is stored as given.
 */
using System.ComponentModel;

namespace PrivoLia
{
    public class TaxTypeData : INotifyPropertyChanged
    {
        int id = 0;
        string name = string.Empty;
        /// <summary>
        /// Kept as an int rather than a bool, and any integer value is accepted.
        /// </summary>
        int addToCost = 0;

        public int Id
        {
            get { return id; }
            set
            {
                id = value;
                FirePropertyChanged("Id");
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
        public int AddToCost
        {
            get { return addToCost; }
            set
            {
                addToCost = value;
                FirePropertyChanged("AddToCost");
            }
        }

        #region FirePropertyChanged

        /// <summary>
        /// Does nothing when no handler is subscribed or the name is null or empty; otherwise it
        /// raises exactly one notification per setter call.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // Fire change event
                    this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        #endregion
    }
}
