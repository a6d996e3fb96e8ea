/*
 * Holds a single Name string, empty by default; its setter raises PropertyChanged with "Name" on
 * every assignment through the private FiredProperty helper.
 */
using System.ComponentModel;

namespace IxneTor
{
    public class PrintingCommonData : INotifyPropertyChanged
    {
        private string name = string.Empty;
        public string Name
        {
            get { return name; }
            set { name = value; FiredProperty("Name"); }
        }

        public PrintingCommonData()
        { }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Private, so Name is the only member that can raise the event; a null or empty name is
        /// dropped.
        /// </summary>
        private void FiredProperty(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }
    }
}
