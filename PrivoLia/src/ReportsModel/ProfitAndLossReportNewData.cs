/*
 * Holds one row of profit-and-loss figures as a mutable value bag. Each row carries an account
 * with its group and type name, plus debit, credit and amount figures, each with an InCC
 * counterpart, and a parallel set prefixed Income. Every property simply reads or writes its own
 * private backing field, with no validation, rounding or cross-calculation. So Amount is not
 * derived from Debit and Credit here, and whoever fills the object must keep any relation between
 * them. A new instance starts with every decimal at zero and every string empty, never null.
 */
namespace PrivoLia.ReportsModel
{
    public class ProfitAndLossReportNewData
    {
        public decimal Credit
        {
            get
            {
                return this.credit;
            }
            set
            {
                this.credit = value;
            }
        }
        public decimal CreditInCC
        {
            get
            {
                return this.creditInCC;
            }
            set
            {
                this.creditInCC = value;
            }
        }
        public decimal Debit
        {
            get
            {
                return this.debit;
            }
            set
            {
                this.debit = value;
            }
        }
        public decimal DebitInCC
        {
            get
            {
                return this.debitInCC;
            }
            set
            {
                this.debitInCC = value;
            }
        }
        public decimal AmountInCC
        {
            get
            {
                return this.amountInCC;
            }
            set
            {
                this.amountInCC = value;
            }
        }


        /// <summary>
        /// The Income properties mirror the five figures above one for one and share no storage
        /// with them, so setting Credit leaves IncomeCredit unchanged.
        /// </summary>
        public decimal IncomeCredit
        {
            get
            {
                return this.incomeCredit;
            }
            set
            {
                this.incomeCredit = value;
            }
        }
        public decimal IncomeCreditInCC
        {
            get
            {
                return this.incomeCreditInCC;
            }
            set
            {
                this.incomeCreditInCC = value;
            }
        }
        public decimal IncomeDebit
        {
            get
            {
                return this.incomeDebit;
            }
            set
            {
                this.incomeDebit = value;
            }
        }
        public decimal IncomeDebitInCC
        {
            get
            {
                return this.incomeDebitInCC;
            }
            set
            {
                this.incomeDebitInCC = value;
            }
        }
        public decimal IncomeAmountInCC
        {
            get
            {
                return this.incomeAmountInCC;
            }
            set
            {
                this.incomeAmountInCC = value;
            }
        }

        /// <summary>
        /// Setting AccountGroup, TypeName or Account to null is accepted and stored as is; only the
        /// starting value is guaranteed to be non-null.
        /// </summary>
        public string AccountGroup
        {
            get
            {
                return this.accountGroup;
            }
            set
            {
                this.accountGroup = value;
            }

        }
        public string TypeName
        {
            get
            {
                return this.typeName;
            }
            set
            {
                this.typeName = value;
            }
        }
        public string Account
        {
            get
            {
                return this.account;
            }
            set
            {
                this.account = value;
            }
        }

        /// <summary>
        /// Amount and AmountInCC are stored independently, and nothing here converts one into the
        /// other.
        /// </summary>
        public decimal Amount
        {
            get
            {
                return this.amount;
            }
            set
            {
                this.amount = value;
            }
        }

        /// <summary>
        /// The decimals would be zero by language rule even without these initializers, but the
        /// strings need string.Empty explicitly so that a freshly made row never returns null.
        /// </summary>
        private string account = string.Empty;
        private decimal amount = 0;
        private decimal credit = 0;
        private decimal creditInCC = 0;
        private decimal debit = 0;
        private decimal debitInCC = 0;
        private decimal amountInCC = 0;
        private decimal incomeCredit = 0;
        private decimal incomeCreditInCC = 0;
        private decimal incomeDebit = 0;
        private decimal incomeDebitInCC = 0;
        private decimal incomeAmountInCC = 0;
        private string accountGroup = string.Empty;
        private string typeName = string.Empty;
    }
}
