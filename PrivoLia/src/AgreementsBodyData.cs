/*
 * Holds one row of an agreement's installment schedule as bindable properties. Each setter except
 * RNo stores the value and then raises PropertyChanged under that property's own name, so bound
 * views pick up the change. The date is kept as text, and the amounts are decimals that are set
 * independently of each other.
 */
using System.ComponentModel;

namespace PrivoLia
{
    public class AgreementsBodyData : INotifyPropertyChanged
    {
        private int installmentNo = 0;
        private string date = string.Empty;
        private decimal principalAmount = 0;
        private decimal interestAmount = 0;
        private decimal installmentAmount = 0;
        private string lineInfo = string.Empty;
        private string lastVNo = string.Empty;

        /// <summary>
        /// RNo is an auto-property with no backing field, so changing it raises no PropertyChanged
        /// and a bound view will not see the new value.
        /// </summary>
        public int RNo
        {
            get;
            set;
        }
        /// <summary>
        /// Date is stored as the text it is given; nothing here parses it or checks its format.
        /// </summary>
        public string Date
        {
            get { return date; }
            set
            {
                date = value;
                FirePropertyChanged("Date");
            }
        }
        public string LastVNo
        {
            get { return lastVNo; }
            set
            {
                lastVNo = value;
                FirePropertyChanged("LastVNo");
            }
        }
        public int InstallmentNo
        {
            get { return installmentNo; }
            set
            {
                installmentNo = value;
                FirePropertyChanged("InstallmentNo");
            }
        }
        /// <summary>
        /// PrincipalAmount, InterestAmount and InstallmentAmount are separate fields; no setter
        /// recomputes InstallmentAmount from the other two, so the caller must keep them
        /// consistent.
        /// </summary>
        public decimal PrincipalAmount
        {
            get { return principalAmount; }
            set
            {
                principalAmount = value;
                FirePropertyChanged("PrincipalAmount");
            }
        }
        public decimal InterestAmount
        {
            get { return interestAmount; }
            set
            {
                interestAmount = value;
                FirePropertyChanged("InterestAmount");
            }
        }
        public decimal InstallmentAmount
        {
            get { return installmentAmount; }
            set
            {
                installmentAmount = value;
                FirePropertyChanged("InstallmentAmount");
            }
        }
        public string LineInfo
        {
            get { return lineInfo; }
            set
            {
                lineInfo = value;
                FirePropertyChanged("LineInfo");
            }
        }



        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises the event only when at least one handler is attached and the name is non-empty; a
        /// null or empty name raises nothing.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));




                }
            }
        }

        #endregion
    }
}
