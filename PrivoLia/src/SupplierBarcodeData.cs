/*
 * Holds one supplier barcode string and an integer key, raising PropertyChanged with the
 * property's own name on every assignment so that bound views refresh.
 */
using System;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Linq.Expressions;

namespace PrivoLia
{
    public class SupplierBarcodeData:INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private string barcode = string.Empty;
        public string Barcode
        {
            get { return barcode; }
            set
            {
                barcode = value;
                FirePropertyChanged("Barcode");
            }
        }

        /// <summary>
        /// Starts at 1 rather than 0; nothing here keeps keys distinct across instances.
        /// </summary>
        private Int32 uniqueKey = 1;

        public Int32 UniqueKey
        {
            get { return uniqueKey; }
            set { 
                uniqueKey = value;
                FirePropertyChanged("UniqueKey");
            }
        }



        /// <summary>
        /// Raises the event only when a handler is attached and the name is non-empty; no other
        /// work is done.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!String.IsNullOrEmpty(propertyName))
                {                    
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }
    }
}
