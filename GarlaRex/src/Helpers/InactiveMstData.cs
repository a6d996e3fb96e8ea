/*
 * Holds a BaseMstTreeViewItem and an Activate flag, and implements INotifyPropertyChanged through
 * a private raising helper.
 */
using GarlaRex.ControlFactory;
using System.ComponentModel;

namespace GarlaRex.Helpers
{
    public class InactiveMstData: INotifyPropertyChanged
    {
        public BaseMstTreeViewItem InactiveBaseMst
        {
            get
            {
                return inactiveBaseMst;
            }

            set
            {
                inactiveBaseMst = value;
            }
        }

        public bool Activate
        {
            get
            {
                return activate;
            }

            set
            {
                activate = value;
            }
        }

        /// <summary>
        /// Starts false until the Activate setter assigns it.
        /// </summary>
        bool activate = false;
        BaseMstTreeViewItem inactiveBaseMst;

        public InactiveMstData()
        {
        }

        /// <summary>
        /// Raises PropertyChanged only when handlers are attached and the name is non-empty; null
        /// or empty names are dropped, not sent as an all-properties change.
        /// </summary>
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

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
