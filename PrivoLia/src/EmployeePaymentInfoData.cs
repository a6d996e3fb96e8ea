/*
 * Holds an employee's payment details for binding: a payment-mode string, a bank as a PartyMstData
 * record, an account number and free notes. Each setter stores its value and raises
 * PropertyChanged with the property's name, and nothing is validated.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using TalleTor;
using BrivaVio;
using TalleTor.Constants;

namespace PrivoLia
{
    public class EmployeePaymentInfoData : INotifyPropertyChanged
    {
        private string paymentMode = string.Empty;
        /// <summary>
        /// Starts as an empty PartyMstData. Unlike the lookup fields in the similar classes, a null
        /// assigned later is not replaced.
        /// </summary>
        private PartyMstData bankAccount = new PartyMstData();
        /// <summary>
        /// A string keeps leading zeros and any separators exactly as typed.
        /// </summary>
        private string accountNo = string.Empty;
        private string otherInformation = string.Empty;


        public EmployeePaymentInfoData()
        {

        }

        public event PropertyChangedEventHandler PropertyChanged;
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!(string.IsNullOrEmpty(propertyName)))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }

        public string AccountNo
        {
            get { return accountNo; }
            set
            {
                accountNo = value;
                FirePropertyChanged("AccountNo");
            }
        }

        public string OtherInformation
        {
            get { return otherInformation; }
            set
            {
                otherInformation = value;
                FirePropertyChanged("OtherInformation");
            }
        }

        public PartyMstData BankAccount
        {
            get { return bankAccount; }
            set
            {
                bankAccount = value;
                FirePropertyChanged("BankAccount");
            }
        }

        /// <summary>
        /// Any text is accepted, because no list of allowed modes is checked here.
        /// </summary>
        public string PaymentMode
        {
            get { return paymentMode; }
            set
            {
                paymentMode = value;
                FirePropertyChanged("PaymentMode");
            }
        }
    }
}
