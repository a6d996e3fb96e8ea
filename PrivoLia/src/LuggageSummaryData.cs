/*
 * Holds a total quantity and amount, and each setter raises PropertyChanged when a listener
 * exists. Nothing here derives Amount from Qty, so both must be set from outside.
 */
using System;
using System.ComponentModel;

namespace PrivoLia
{
    public class LuggageSummaryData:INotifyPropertyChanged
    {

        private int qty = 0;
        public int Qty { get { return qty; } set { qty = value; FirePropertyChanges("Qty"); } }

        private decimal amount = 0;
        public decimal Amount { get { return amount; } set { amount = value; FirePropertyChanges("Amount"); } }

        public event PropertyChangedEventHandler PropertyChanged;
        public LuggageSummaryData()
        {
        }
        /// <summary>
        /// Null or empty names are not sent, and with no subscriber the call does nothing.
        /// </summary>
        void FirePropertyChanges(string propertyName)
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
