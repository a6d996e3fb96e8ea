/*
 * Holds the values of one installment row (number, name, agreement, date text and five amounts)
 * and notifies listeners through PropertyChanged whenever any setter runs. Each setter stores the
 * new value and then raises the event with its own property name, even when the value has not
 * changed. No validation is done.
 */
using System;
using System.Drawing.Imaging;
using System.Windows;

namespace PrivoLia
{
    public class InstallmentsData : System.ComponentModel.INotifyPropertyChanged
    {
        private int installmentNo;
        public int InstallmentNo { get { return installmentNo; } set { installmentNo = value; FirePropertyChanged("InstallmentNo"); } }

        private string name = String.Empty;
        public string Name { get { return name; } set { name = value; FirePropertyChanged("Name"); } }
        private string agreementNo = String.Empty;
        public string AgreementNo { get { return agreementNo; } set { agreementNo = value; FirePropertyChanged("AgreementNo"); } }
        /// <summary>
        /// The date is kept as free text, with no parsing or format check.
        /// </summary>
        private string installmentDate = string.Empty;
        public string InstallmentDate { get { return installmentDate; } set { installmentDate = value; FirePropertyChanged("InstallmentDate"); } }

        /// <summary>
        /// Amounts start at zero, and none of them is computed from the others, so any consistency
        /// between principal, interest, paid and balance is up to the caller.
        /// </summary>
        private decimal installmentAmount = new decimal(0);
        public decimal InstallmentAmount { get { return installmentAmount; } set { installmentAmount = value; FirePropertyChanged("InstallmentAmount"); } }

        private decimal principalAmount = new decimal(0);
        public decimal PrincipalAmount { get { return principalAmount; } set { principalAmount = value; FirePropertyChanged("PrincipalAmount"); } }

        private decimal interestAmount = new decimal(0);
        public decimal InterestAmount { get { return interestAmount; } set { interestAmount = value; FirePropertyChanged("InterestAmount"); } }

        private decimal paidAmount = new decimal(0);
        public decimal PaidAmount { get { return paidAmount; } set { paidAmount = value; FirePropertyChanged("PaidAmount"); } }

        private decimal balanceAmount = new decimal(0);
        public decimal BalanceAmount { get { return balanceAmount; } set { balanceAmount = value; FirePropertyChanged("BalanceAmount"); } }

        /// <summary>
        /// Raises nothing when there are no subscribers or the name is empty. Each setter passes a
        /// string literal, so renaming a property also means updating its literal.
        /// </summary>
        private void FirePropertyChanged(String propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!String.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
                }
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
    }
}
