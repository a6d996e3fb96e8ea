/*
 * Stores the footer figures of the financial-year-end screen: the same amount, debit and credit
 * values as a body row, in both plain and InCC form. Each change is announced through
 * INotifyPropertyChanged. Unlike the body and header classes, no value here is derived from
 * another, and setting Debit does not clear Credit.
 */
using TalleTor.Constants;
using System.ComponentModel;

namespace PrivoLia.ToolsModel
{
    public class FinancialYearEndFooterData : INotifyPropertyChanged
    {
        #region Properties
        private decimal amount = decimal.Zero;
        public decimal Amount
        {
            get { return amount; }
            set { amount = value; FirePropertyChanges("Amount"); }
        }

        /// <summary>
        /// RNo is the only member here set without a notification.
        /// </summary>
        public int RNo { get; set; }
       
        private decimal amountInCC = decimal.Zero;
        public decimal AmountInCC
        {
            get { return amountInCC; }
            set { amountInCC = value; FirePropertyChanges("AmountInCC"); }
        }

        private decimal debit = decimal.Zero;
        public decimal Debit
        {
            get { return debit; }
            set
            {
                debit = value;

                FirePropertyChanges("Debit");
            }
        }

        private decimal credit = decimal.Zero;
        public decimal Credit
        {
            get { return credit; }
            set
            {
                credit = value;

                FirePropertyChanges("Credit");
            }
        }

        private decimal debitInCC = decimal.Zero;
        public decimal DebitInCC
        {
            get { return debitInCC; }
            set
            {
                debitInCC = value;

                FirePropertyChanges("DebitInCC");
            }
        }

        private decimal creditInCC = decimal.Zero;
        public decimal CreditInCC
        {
            get { return creditInCC; }
            set
            {
                creditInCC = value;

                FirePropertyChanges("CreditInCC");
            }
        }

        private decimal assValInCC = decimal.Zero;
        public decimal AssValInCC
        {
            get { return assValInCC; }
            set { assValInCC = value; FirePropertyChanges("AssValInCC"); }
        }
        #endregion Properties


        FinancialYearEndViewModel _viewModel;
        /// <summary>
        /// The empty default handler keeps PropertyChanged non-null, so the check in
        /// FirePropertyChanges passes from construction onward.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };

        #region Constructor
        public FinancialYearEndFooterData(FinancialYearEndViewModel viewModel)
        {
            this._viewModel = viewModel;
        }
        #endregion Constructor

        #region General
        /// <summary>
        /// Only raises PropertyChanged with the given name. Null or empty names are ignored, and no
        /// other property is touched.
        /// </summary>
        public void FirePropertyChanges(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }
        #endregion General
    }
}
