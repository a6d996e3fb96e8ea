using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using TalleTor.Constants;

namespace PrivoLia.HospitalManagementModel
{
    /// <summary>
    /// One room charge row of the room charges window.
    /// </summary>
    public class HSPFinalBillRCWindowHeader : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private void FirePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        private HSPRCOverViewViewModel _viewModel;

        public HSPFinalBillRCWindowHeader(HSPRCOverViewViewModel viewModel)
        {
            _viewModel = viewModel;
        }

        private int noOfDays = 0;
        public int NoOfDays { get { return noOfDays; } set { noOfDays = value; FirePropertyChanged("NoOfDays"); } }

        private decimal amount = 0;
        public decimal Amount { get { return amount; } set { amount = value; FirePropertyChanged("Amount"); } }

        private decimal totalAmount = 0;
        public decimal TotalAmount { get { return totalAmount; } set { totalAmount = value; FirePropertyChanged("TotalAmount"); } }
    }
}
