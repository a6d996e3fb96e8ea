/*
 * Holds one named, typed row with a caption, charges and credit for a check-out list. Each setter
 * stores its value and calls FirePropertyChanged, which raises PropertyChanged with the property's
 * name unless the name is empty or no handler is attached. No value is derived from another.
 */
using System;
using System.ComponentModel;

namespace PrivoLia
{
    public class RoomCheckOutLVData : INotifyPropertyChanged
    {
        private string name = string.Empty;
        private string type = string.Empty;
        private string caption = string.Empty;
        private decimal charges = 0;
        private decimal credit = 0;

        public string Type
        {
            get { return type; }
            set
            {
                type = value;
                FirePropertyChanged("Type");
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

        public string Caption
        {
            get { return caption; }
            set
            {
                caption = value;
                FirePropertyChanged("Caption");
            }
        }

        public decimal Charges
        {
            get { return charges; }
            set
            {
                charges = value;
                FirePropertyChanged("Charges");
            }
        }
        public decimal Credit
        {
            get { return credit; }
            set
            {
                credit = value;
                FirePropertyChanged("Credit");
            }
        }

        /// <summary>
        /// Starts null with no default handler, so nothing is raised until a handler is attached.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;


        public void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!String.IsNullOrEmpty(propertyName))
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }
    }
}
