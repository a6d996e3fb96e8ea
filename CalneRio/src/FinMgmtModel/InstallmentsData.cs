namespace CalneRio.FinMgmtModel
{
    /// <summary>
    /// Installments Data
    /// </summary>
    public class InstallmentsData : System.ComponentModel.INotifyPropertyChanged
    {
        #region Class Fields

        /// <summary>
        /// The instalment number and all amounts default to zero and text defaults to empty, so an
        /// unfilled row shows zeros rather than blanks.
        /// </summary>
        private int installmentNo;
        private string name = string.Empty;
        private string agreementNo = string.Empty;
        /// <summary>
        /// The date is held as text, not DateTime, so its format is whatever the caller supplies.
        /// No date checks or ordering happen here.
        /// </summary>
        private string installmentDate = string.Empty;
        private decimal installmentAmount = 0;
        private decimal principalAmount = 0;
        private decimal interestAmount = 0;
        private decimal paidAmount = 0;
        private decimal balanceAmount = 0;

        #endregion

        #region Class Properties 

        /// <summary>
        /// Gets or sets the Installment No.
        /// </summary>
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
        /// Gets or sets the Name.
        /// </summary>
        public string Name
        {
            get { return name; }
            set
            {
                name = value;
                FirePropertyChanged("Name");
            }
        }

        /// <summary>
        /// Gets or sets the Agreement No.
        /// </summary>
        public string AgreementNo
        {
            get { return agreementNo; }
            set
            {
                agreementNo = value;
                FirePropertyChanged("AgreementNo");
            }
        }

        /// <summary>
        /// Gets or sets the Installment Date.
        /// </summary>
        public string InstallmentDate
        {
            get { return installmentDate; }
            set
            {
                installmentDate = value;
                FirePropertyChanged("InstallmentDate");
            }
        }

        /// <summary>
        /// Gets or sets the Installment Amount.
        /// </summary>
        public decimal InstallmentAmount
        {
            get { return installmentAmount; }
            set
            {
                // No relation is kept between the amount fields. Setting principal or interest
                // does not change the instalment amount, and setting the paid amount does not
                // change the balance, so callers must set each one.
                installmentAmount = value;
                FirePropertyChanged("InstallmentAmount");
            }
        }

        /// <summary>
        /// Gets or sets the Principal Amount.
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

        /// <summary>
        /// Gets or sets the Interest Amount.
        /// </summary>
        public decimal InterestAmount
        {
            get { return interestAmount; }
            set
            {
                interestAmount = value;
                FirePropertyChanged("InterestAmount");
            }
        }

        /// <summary>
        /// Gets or sets the Balance Amount.
        /// </summary>
        public decimal BalanceAmount
        {
            get { return balanceAmount; }
            set
            {
                balanceAmount = value;
                FirePropertyChanged("BalanceAmount");
            }
        }

        /// <summary>
        /// Gets or sets the Paid Amount.
        /// </summary>
        public decimal PaidAmount
        {
            get { return paidAmount; }
            set
            {
                paidAmount = value;
                FirePropertyChanged("PaidAmount");
            }
        }
        #endregion

        #region PropertyChanged implementation

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged only when someone has subscribed and the name is non-empty. Each
        /// setter passes its own property name, which bindings match exactly.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
                }
            }
        }

        #endregion
    }

}
