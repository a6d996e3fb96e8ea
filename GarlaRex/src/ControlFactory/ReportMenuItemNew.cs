/*
 * A MenuItem with no custom behaviour beyond a DesignName property that raises PropertyChanged
 * whenever it is assigned.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace GarlaRex.ControlFactory
{
    public class ReportMenuItemNew : MenuItem, INotifyPropertyChanged
    {
        string designName = string.Empty;
        public ReportMenuItemNew()
        {
        }
        public string DesignName
        {
            get { return designName; }
            set
            {
                // The value is stored before notifying, so handlers see the new name.
                designName = value;
                FirePropertyChanges("DesignName");
            }
        }

        /// <summary>
        /// Does nothing when no handler is attached or when the name is null or empty.
        /// </summary>
        void FirePropertyChanges(string propertyName)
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
