using System;
using System.ComponentModel;

namespace PrivoLia
{
    /// <summary>
    /// One fee component row of a fee structure.
    /// </summary>
    public class UkraineFeeStructureFeeComponentData : INotifyPropertyChanged
    {
        private CommonMstData _academicYear = new CommonMstData();
        private CommonMstData _feeComponent = new CommonMstData();
        private decimal _amount = decimal.Zero;
        private string _paymentDate = string.Empty;

        public CommonMstData AcademicYear { get { return _academicYear; } set { _academicYear = value; FirePropertyChanged("AcademicYear"); } }
        public CommonMstData FeeComponent { get { return _feeComponent; } set { _feeComponent = value; FirePropertyChanged("FeeComponent"); } }
        public decimal Amount { get { return _amount; } set { _amount = value; FirePropertyChanged("Amount"); } }
        public string PaymentDate { get { return _paymentDate; } set { _paymentDate = value; FirePropertyChanged("PaymentDate"); } }

        public event PropertyChangedEventHandler PropertyChanged;

        public void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null && !string.IsNullOrEmpty(propertyName))
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
