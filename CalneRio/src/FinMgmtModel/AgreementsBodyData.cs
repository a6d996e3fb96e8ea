/*
 * Holds the values of one agreements body line: an installment number, a date kept as text,
 * principal, interest and installment amounts, line text and a last V number. Every property
 * except RNo stores its value and then calls FirePropertyChanged with its own name, so data-bound
 * views learn of each change. RNo is an auto-property and raises nothing.
 */
namespace CalneRio.FinMgmtModel
{
    using System.ComponentModel;

    public class AgreementsBodyData : INotifyPropertyChanged
    {
        /// <summary>
        /// Backing fields start at zero or empty strings rather than null, so a fresh instance can
        /// be bound before any value is assigned.
        /// </summary>
        int installmentNo = 0;
        string date = string.Empty;
        decimal principalAmount = 0;
        decimal interestAmount = 0;
        decimal installmentAmount = 0;
        string lineInfo = string.Empty;
        string lastVNo = string.Empty;

        public event PropertyChangedEventHandler PropertyChanged;
        
        public int RNo { get; set; }

        public string Date
        {
            get { return date; }
            set { date = value; FirePropertyChanged("Date"); }
        }

        public string LastVNo
        {
            get { return lastVNo; }
            set { lastVNo = value; FirePropertyChanged("LastVNo"); }
        }

        public int InstallmentNo
        {
            get { return installmentNo; }
            set { installmentNo = value; FirePropertyChanged("InstallmentNo"); }
        }

        public decimal PrincipalAmount
        {
            get { return principalAmount; }
            set { principalAmount = value; FirePropertyChanged("PrincipalAmount"); }
        }

        public decimal InterestAmount
        {
            get { return interestAmount; }
            set { interestAmount = value; FirePropertyChanged("InterestAmount"); }
        }

        public decimal InstallmentAmount
        {
            get { return installmentAmount; }
            // Stored exactly as assigned; nothing here derives it from PrincipalAmount and
            // InterestAmount or checks it against them.
            set { installmentAmount = value; FirePropertyChanged("InstallmentAmount"); }
        }

        public string LineInfo
        {
            get { return lineInfo; }
            set { lineInfo = value; FirePropertyChanged("LineInfo"); }
        }

        public AgreementsBodyData()
        {
        }

        /// <summary>
        /// Raises PropertyChanged only when a handler is attached and the name is non-empty; with
        /// no subscribers the setters just store the value.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }
    }
}
