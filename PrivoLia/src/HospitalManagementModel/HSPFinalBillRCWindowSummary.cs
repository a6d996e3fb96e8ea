using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using TalleTor.Constants;

namespace PrivoLia.HospitalManagementModel
{
    /// <summary>
    /// Totals of the room charges window.
    /// </summary>
    public class HSPFinalBillRCWindowSummary : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private void FirePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        private decimal amount = 0;
        public decimal Amount { get { return amount; } set { amount = value; FirePropertyChanged("Amount"); } }

        private decimal totalAmount = 0;
        public decimal TotalAmount { get { return totalAmount; } set { totalAmount = value; FirePropertyChanged("TotalAmount"); } }
    }
}
