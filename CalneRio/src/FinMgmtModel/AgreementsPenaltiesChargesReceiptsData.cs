/*
 * Holds one row that sets an installment beside what was received against it. The row carries the
 * installment's number, date and amount, the received date and amount, principal, interest and
 * penalty-or-charge figures both owed and paid, a balance, instrument number and details, and line
 * text. Every property except RNo stores its value and raises PropertyChanged under its own name
 * through FirePropertyChanged. No property computes another: BalanceAmount and the paid figures
 * are stored exactly as assigned, so whoever fills the row must keep them consistent.
 */
namespace CalneRio.FinMgmtModel
{
    using System.ComponentModel;

    public class AgreementsPenaltiesChargesReceiptsData : INotifyPropertyChanged
    {
        /// <summary>
        /// Here the installment number is text, unlike the int in the other agreement line classes.
        /// Sorting these rows by it as text puts "10" before "9" unless callers convert it first.
        /// </summary>
        string installmentNo = string.Empty;
        /// <summary>
        /// Dates are kept as strings, so this class does no parsing or culture conversion on them.
        /// </summary>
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
        /// All amounts are decimal and start at 0, so adding paid parts such as 100.10 and 0.20
        /// gives exactly 100.30 with no binary rounding.
        /// </summary>
        decimal balanceAmount = 0;

        /// <summary>
        /// An auto-property: assigning it raises no PropertyChanged.
        /// </summary>
        public int RNo { get; set; }

        public decimal BalanceAmount
        {
            get { return balanceAmount; }
            set { balanceAmount = value; FirePropertyChanged("BalanceAmount"); }
        }

        public string InstrumentNo
        {
            get { return instrumentNo; }
            set { instrumentNo = value; FirePropertyChanged("InstrumentNo"); }
        }

        public string InstrumentDetails
        {
            get { return instrumentDetails; }
            set { instrumentDetails = value; FirePropertyChanged("InstrumentDetails"); }
        }

        public string LineInfo
        {
            get { return lineInfo; }
            set { lineInfo = value; FirePropertyChanged("LineInfo"); }
        }

        public decimal PenaltiesAndChargesPaid
        {
            get { return penaltiesAndChargesPaid; }
            set { penaltiesAndChargesPaid = value; FirePropertyChanged("PenaltiesAndChargesPaid"); }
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

        public decimal PrincipalPaid
        {
            get { return principalPaid; }
            set { principalPaid = value; FirePropertyChanged("PrincipalPaid"); }
        }

        public decimal InterestPaid
        {
            get { return interestPaid; }
            set { interestPaid = value; FirePropertyChanged("InterestPaid"); }
        }

        public string InstallmentNo
        {
            get { return installmentNo; }
            set { installmentNo = value; FirePropertyChanged("InstallmentNo"); }
        }

        public string InstallmentDate
        {
            get { return installmentDate; }
            set { installmentDate = value; FirePropertyChanged("InstallmentDate"); }
        }

        public decimal InstallmentAmount
        {
            get { return installmentAmount; }
            set { installmentAmount = value; FirePropertyChanged("InstallmentAmount"); }
        }

        public string ReceivedDate
        {
            get { return receivedDate; }
            set { receivedDate = value; FirePropertyChanged("ReceivedDate"); }
        }

        public decimal ReceivedAmount
        {
            get { return receivedAmount; }
            set { receivedAmount = value; FirePropertyChanged("ReceivedAmount"); }
        }

        public decimal PenaltiesOrCharges
        {
            get { return penaltiesOrCharges; }
            set { penaltiesOrCharges = value; FirePropertyChanged("PenaltiesOrCharges"); }
        }

        /// <summary>
        /// A field-like event that stays null until a handler subscribes, which is what
        /// FirePropertyChanged tests before raising.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        public AgreementsPenaltiesChargesReceiptsData()
        {
        }

        /// <summary>
        /// Checks for subscribers first, so setting properties on an unbound row costs only the
        /// store. A null or empty name is dropped rather than raised.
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
