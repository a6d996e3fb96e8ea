/*
 * Holds one row of installment and receipt figures for an agreement, so that views bound to it can
 * show and edit the row. The installment number, dates and instrument text are strings, and the
 * amounts are decimals. Each property except RNo writes its backing field and then raises
 * PropertyChanged with its own name through FirePropertyChanged. Bindings therefore refresh on
 * every assignment, even when the new value equals the old one. No property computes anything from
 * another: the balance, paid and due amounts are stored exactly as the caller sets them, and
 * keeping them consistent is left to the code that fills the row.
 */
using System.ComponentModel;

namespace PrivoLia
{
    /// <summary>
    /// Implements INotifyPropertyChanged, so bindings listen to the single PropertyChanged event
    /// declared further down.
    /// </summary>
    public class AgreementsPenaltiesChargesReceiptsData : INotifyPropertyChanged
    {
        #region Fields
        /// <summary>
        /// Text fields start as empty strings and amounts as zero, so a new row shows blanks and
        /// zeros rather than nulls. Dates are kept as text, not DateTime, so this class does no
        /// parsing or date ordering.
        /// </summary>
        string installmentNo = string.Empty;
        string installmentDate = string.Empty;
        decimal installmentAmount = 0;
        string receivedDate = string.Empty;
        decimal receivedAmount = 0;
        decimal penaltiesOrCharges = 0;
        decimal principalAmount = 0;
        decimal interestAmount = 0;
        decimal principalPaid = 0;
        decimal interestPaid = 0;
        decimal penaltiesAndChargesPaid = 0;               
        string instrumentNo = string.Empty;
        string instrumentDetails = string.Empty;
        string lineInfo = string.Empty;

        /// <summary>
        /// Stored on its own. Nothing in this class recalculates it when the received or paid
        /// amounts change.
        /// </summary>
        decimal balanceAmount = 0;
        #endregion

        #region Constructor
        public AgreementsPenaltiesChargesReceiptsData()
        {
        }
        #endregion

        #region Public Properties
        public decimal BalanceAmount
        {
            get
            {
                return balanceAmount;
            }
            set
            {
                balanceAmount = value;
                FirePropertyChanged("BalanceAmount");
            }
        }
        /// <summary>
        /// This auto-property raises no notification, so changing RNo after the row is bound does
        /// not refresh the view.
        /// </summary>
        public int RNo { get; set; }
        public string InstrumentNo
        {
            get
            {
                return instrumentNo;
            }
            set
            {
                instrumentNo = value;
                FirePropertyChanged("InstrumentNo");
            }
        }

        public string InstrumentDetails
        {
            get
            {
                return instrumentDetails;
            }
            set
            {
                instrumentDetails = value;
                FirePropertyChanged("InstrumentDetails");
            }
        }

        public string LineInfo
        {
            get
            {
                return lineInfo;
            }
            set
            {
                lineInfo = value;
                FirePropertyChanged("LineInfo");
            }
        }

        public decimal PenaltiesAndChargesPaid
        {
            get
            {
                return penaltiesAndChargesPaid;
            }
            set
            {
                penaltiesAndChargesPaid = value;
                FirePropertyChanged("PenaltiesAndChargesPaid");
            }
        }

        public decimal PrincipalAmount
        {
            get
            {
                return principalAmount;
            }
            set
            {
                principalAmount = value;
                FirePropertyChanged("PrincipalAmount");
            }
        }

        public decimal InterestAmount
        {
            get
            {
                return interestAmount;
            }
            set
            {
                interestAmount = value;
                FirePropertyChanged("InterestAmount");
            }
        }

        public decimal PrincipalPaid
        {
            get
            {
                return principalPaid;
            }
            set
            {
                principalPaid = value;
                FirePropertyChanged("PrincipalPaid");
            }
        }

        public decimal InterestPaid
        {
            get
            {
                return interestPaid;
            }
            set
            {
                interestPaid = value;
                FirePropertyChanged("InterestPaid");
            }
        }

        public string InstallmentNo
        {
            get
            {
                return installmentNo;
            }
            set
            {
                installmentNo = value;
                FirePropertyChanged("InstallmentNo");
            }
        }

        public string InstallmentDate
        {
            get
            {
                return installmentDate;
            }
            set
            {
                installmentDate = value;
                FirePropertyChanged("InstallmentDate");
            }
        }

        public decimal InstallmentAmount
        {
            get
            {
                return installmentAmount;
            }
            set
            {
                installmentAmount = value;
                FirePropertyChanged("InstallmentAmount");
            }
        }

        public string ReceivedDate
        {
            get
            {
                return receivedDate;
            }
            set
            {
                receivedDate = value;
                FirePropertyChanged("ReceivedDate");
            }
        }

        public decimal ReceivedAmount
        {
            get
            {
                return receivedAmount;
            }
            set
            {
                receivedAmount = value;
                FirePropertyChanged("ReceivedAmount");
            }
        }

        /// <summary>
        /// Kept in a separate field from PenaltiesAndChargesPaid. Setting one never changes the
        /// other.
        /// </summary>
        public decimal PenaltiesOrCharges
        {
            get
            {
                return penaltiesOrCharges;
            }
            set
            {
                penaltiesOrCharges = value;
                FirePropertyChanged("PenaltiesOrCharges");
            }
        }
        #endregion

        #region INotifyPropertyChanged Interface Methods
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion

        /// <summary>
        /// Raises PropertyChanged only when at least one handler is attached and the name is
        /// non-empty. With no subscribers, the setter still stores its value but nobody is
        /// notified. The name strings the setters pass must match the property names exactly, or
        /// bindings will not refresh.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (string.IsNullOrEmpty(propertyName) == false)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }
    }
}
