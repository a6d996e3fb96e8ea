/*
 * Holds one instalment row of a finance receipt and keeps its amounts consistent through change
 * notifications. Each settable property stores its value and then calls FirePropertyChanged. That
 * method raises PropertyChanged and, for a few property names, assigns other properties, so a
 * single assignment can set off a chain of updates. Choosing an instalment through InstData copies
 * its date and amounts into the row. Setting AmountPaid splits the payment into principal and
 * interest, recomputes BalanceAmount and refreshes the owning view model's header Payment total.
 */
using TalleTor.Constants;
using System;
using System.ComponentModel;
using System.Linq;

namespace CalneRio.FinMgmtModel
{
    public class FinanceReceiptsData : INotifyPropertyChanged
    {
        /// <summary>
        /// Owning view model, set once by the constructor. The AmountPaid step reads the view
        /// model's body collection and writes its header total, so it must not be null when
        /// AmountPaid changes while a listener is attached and InstallmentAmount is positive.
        /// </summary>
        private FinanceReceiptsViewModel _viewModel;
        private CommonMstData financeType = new CommonMstData();
        private CommonMstData hirerName = new CommonMstData();
        private string agreementNo = string.Empty;
        private string installmentDate = string.Empty;
        private string installmentDuedate = string.Empty;
        private decimal installmentAmount = default(decimal);
        private decimal principalAmount = default(decimal);
        private decimal amountPaid = default(decimal);
        private decimal principalPaid = default(decimal);
        private decimal interestAmount = default(decimal);
        private decimal interestPaid = default(decimal);
        private string instrumentNo = string.Empty;
        private string lineInfo = string.Empty;
        private DateTime instrumentDate = DateTime.Now;
        private string instrumentDetails = string.Empty;
        private PartyMstData paymentAccount = new PartyMstData();
        private int installmentNo = 0;
        private InstallmentsData instData = new InstallmentsData();
        private string lastVNo = string.Empty;
        private int multiple = 0;
        private decimal balance = default(decimal);
        private decimal paidAmount = default(decimal);
        private decimal balanceAmount = default(decimal);

        public int RNo { get; set; }
        /// <summary>
        /// PaidAmount is only stored here, but the AmountPaid step subtracts it along with
        /// AmountPaid when it computes BalanceAmount. Balance takes no part in that calculation.
        /// </summary>
        public decimal PaidAmount
        {
            get { return paidAmount; }
            set { paidAmount = value; FirePropertyChanged("PaidAmount"); }
        }
        public decimal Balance
        {
            get { return balance; }
            set { balance = value; FirePropertyChanged("Balance"); }
        }
        public int Multiple
        {
            get { return multiple; }
            set { multiple = value; FirePropertyChanged("Multiple"); }
        }
        public CommonMstData FinanceType
        {
            get { return financeType; }
            set { financeType = value; FirePropertyChanged("FinanceType"); }
        }
        public string AgreementNo
        {
            get { return agreementNo; }
            set { agreementNo = value; FirePropertyChanged("AgreementNo"); }
        }
        public string LastVNo
        {
            get { return lastVNo; }
            set { lastVNo = value; FirePropertyChanged("LastVNo"); }
        }
        public CommonMstData HirerName
        {
            get { return hirerName; }
            set { hirerName = value; FirePropertyChanged("HirerName"); }
        }
        public int InstallmentNo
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
        public decimal PrincipalAmount
        {
            get { return principalAmount; }
            set { principalAmount = value; FirePropertyChanged("PrincipalAmount"); }
        }
        public PartyMstData PaymentAccount
        {
            get { return paymentAccount; }
            set { paymentAccount = value; FirePropertyChanged("PaymentAccount"); }
        }
        public decimal AmountPaid
        {
            get { return amountPaid; }
            set { amountPaid = value; FirePropertyChanged("AmountPaid"); }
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
        public decimal InterestAmount
        {
            get { return interestAmount; }
            set { interestAmount = value; FirePropertyChanged("InterestAmount"); }
        }
        public string InstrumentNo
        {
            get { return instrumentNo; }
            set { instrumentNo = value; FirePropertyChanged("InstrumentNo"); }
        }
        public string LineInfo
        {
            get { return lineInfo; }
            set { lineInfo = value; FirePropertyChanged("LineInfo"); }
        }
        public DateTime InstrumentDate
        {
            get { return instrumentDate; }
            set { instrumentDate = value; FirePropertyChanged("InstrumentDate"); }
        }
        /// <summary>
        /// Formatted from InstrumentDate on each read as a four-digit year, month and day joined by
        /// hyphens. It raises no notification of its own; listeners are told only that
        /// InstrumentDate changed.
        /// </summary>
        public string InstrumentDateAsyyyyMMdd
        {
            get { return instrumentDate.ToString("yyyy-MM-dd"); }
        }
        public string InstrumentDetails
        {
            get { return instrumentDetails; }
            set { instrumentDetails = value; FirePropertyChanged("InstrumentDetails"); }
        }
        public InstallmentsData InstData
        {
            get { return instData; }
            set { instData = value; FirePropertyChanged("InstData"); }
        }
        public decimal BalanceAmount
        {
            get { return balanceAmount; }
            set { balanceAmount = value; FirePropertyChanged("BalanceAmount"); }
        }

        public FinanceReceiptsData(FinanceReceiptsViewModel viewModel)
        {
            _viewModel = viewModel;
        }
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises PropertyChanged first and only then applies the follow-up rules, so listeners see
        /// each assignment before its derived values. None of these rules run while no handler is
        /// attached, so an unobserved row neither replaces nulls nor recalculates amounts.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    switch (propertyName)
                    {
                        // A null is replaced with a fresh empty instance. The replacement goes
                        // back through the setter, so listeners get a second notification carrying
                        // the non-null value.
                        case "FinanceType":
                            {
                                if (FinanceType == null)
                                {
                                    FinanceType = new CommonMstData();
                                }
                                break;
                            }
                        // Same null replacement as FinanceType, applied to the payment account.
                        case "PaymentAccount":
                            {
                                if (PaymentAccount == null)
                                {
                                    PaymentAccount = new PartyMstData();
                                }
                                break;
                            }
                        // A null instalment is replaced with a new one, and that assignment
                        // re-enters this case with a non-null value. The copy below then runs
                        // against the new empty instance.
                        case "InstData":
                            {
                                if (InstData == null)
                                {
                                    InstData = new InstallmentsData();
                                    break;
                                }
                                // PrincipalAmount, InstallmentAmount and InterestAmount are copied
                                // before AmountPaid because assigning AmountPaid triggers the
                                // split, which divides by whatever instalment amount is held at
                                // that moment. AmountPaid defaults to the whole instalment, so
                                // when that amount is positive the split gives the instalment's
                                // own principal and interest.
                                this.InstallmentDate = this.instData.InstallmentDate;
                                this.PrincipalAmount = this.instData.PrincipalAmount;
                                this.InstallmentAmount = this.instData.InstallmentAmount;
                                this.InterestAmount = this.instData.InterestAmount;
                                this.AmountPaid = this.instData.InstallmentAmount;
                                break;
                            }
                        case "AmountPaid":
                            {
                                // Skipped when the instalment amount is zero or negative, which
                                // also avoids a division by zero. In that case the paid parts, the
                                // balance and the header total keep their previous values.
                                if (this.installmentAmount > decimal.Zero)
                                {
                                    // Splits the payment in the same ratio as the instalment. For
                                    // an instalment of 1,200 made of 1,000 principal and 200
                                    // interest, paying 600 gives 500 principal and 100 interest.
                                    // The division is not rounded, so a part such as 1,000 × 500 /
                                    // 1,200 keeps many decimal places.
                                    this.PrincipalPaid = (this.principalAmount * this.amountPaid) / this.installmentAmount;
                                    this.InterestPaid = (this.interestAmount * this.amountPaid) / this.installmentAmount;
                                    // The header total is recomputed from every row in the view
                                    // model's body collection. It is rounded to two decimals with
                                    // decimal.Round's default banker's rounding, so 10.125 becomes
                                    // 10.12.
                                    this._viewModel._headerData.Payment = decimal.Round( this._viewModel._bodyDataSource.Sum(x => x.AmountPaid),2);
                                    // With an instalment of 1,200, PaidAmount 300 and AmountPaid
                                    // 600, the balance is 300. A payment larger than what remains
                                    // gives a negative balance.
                                    this.BalanceAmount = this.installmentAmount - (this.paidAmount + this.amountPaid);
                                }
                                break;
                            }
                    }
                }
            }
        }

    }
}
