/*
 * Holds one body row of the financial-year-end screen and announces every setter change through
 * INotifyPropertyChanged. After raising the event, FirePropertyChanges applies a follow-up rule
 * chosen by the property name. Setting Amount recomputes AmountInCC from the header exchange rate
 * of the owning FinancialYearEndViewModel. The header calls FirePropertyChanges("Amount") on each
 * row after a rate change, so this recomputation runs again. Debit and Credit are kept mutually
 * exclusive, and so are DebitInCC and CreditInCC: a positive value on one side zeroes the other,
 * and each change asks the view model to refresh its footer.
 */
using TalleTor.Constants;
using TalleTor.Helpers;
using System;
using System.ComponentModel;

namespace PrivoLia.ToolsModel
{
    public class FinancialYearEndBodyData : INotifyPropertyChanged
    {
        #region Properties
        private decimal amount = decimal.Zero;
        /// <summary>
        /// After the notification, and only if a view model is attached, AmountInCC is rewritten. A
        /// zero or negative Amount gives an AmountInCC of zero rather than a converted value.
        /// </summary>
        public decimal Amount
        {
            get { return amount; }
            set { amount = value; FirePropertyChanges("Amount"); }
        }

        private string instrumentType = string.Empty;
        public string InstrumentType
        {
            get { return instrumentType; }
            set { instrumentType = value; FirePropertyChanges("InstrumentType"); }
        }

        private string instrumentNo = string.Empty;
        public string InstrumentNo
        {
            get { return instrumentNo; }
            set { instrumentNo = value; FirePropertyChanges("InstrumentNo"); }
        }

        /// <summary>
        /// Defaults to the moment the row is created. The field initializer raises no notification.
        /// </summary>
        private DateTime instrumentDate = DateTime.Now;
        public DateTime InstrumentDate
        {
            get { return instrumentDate; }
            set { instrumentDate = value; FirePropertyChanges("InstrumentDate"); }
        }
        /// <summary>
        /// InstrumentDateAsString and InstrumentDateAsyyyyMMdd use the same year-month-day pattern,
        /// so they return identical text. Only InstrumentDate itself is announced when the date
        /// changes; none of these formatted views are.
        /// </summary>
        public string InstrumentDateAsString
        {
            get { return instrumentDate.ToString("yyyy-MM-dd"); }
        }

        public string InstrumentDateAsddMMyyyy
        {
            get { return instrumentDate.ToString("dd-MM-yyyy"); }
        }

        public string InstrumentDateAsMMddyyyy
        {
            get { return instrumentDate.ToString("MM-dd-yyyy"); }
        }

        public string InstrumentDateAsyyyyMMdd
        {
            get { return instrumentDate.ToString("yyyy-MM-dd"); }
        }

        private string instrumentDetails = string.Empty;
        public string InstrumentDetails
        {
            get { return instrumentDetails; }
            set { instrumentDetails = value; FirePropertyChanges("InstrumentDetails"); }
        }

        private string lineInfo = string.Empty;
        public string LineInfo
        {
            get { return lineInfo; }
            set { lineInfo = value; FirePropertyChanges("LineInfo"); }
        }

        /// <summary>
        /// RNo is an auto-property and raises no notification, unlike the other row values.
        /// </summary>
        public int RNo { get; set; }

        private CommonMstData account = new CommonMstData();
        public CommonMstData Account
        {
            get { return account; }
            set { account = value; FirePropertyChanges("Account"); }
        }

        private CommonMstData executive = new CommonMstData();
        public CommonMstData Executive
        {
            get { return executive; }
            set { executive = value; FirePropertyChanges("Executive"); }
        }

        /// <summary>
        /// Written by the Amount rule in FirePropertyChanges as Amount times the header
        /// ExchangeRate. Its setter still accepts direct assignment, which a later Amount change
        /// overwrites.
        /// </summary>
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
            // Example: with Credit at 50, setting Debit to 30 zeroes Credit. That nested Credit
            // notification sees zero, leaves Debit alone and refreshes the footer, and then the
            // Debit rule refreshes the footer a second time.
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

        /// <summary>
        /// A separately stored string, not derived from InstrumentDate, so the two can differ.
        /// </summary>
        private string instrumentDateAsStr = string.Empty;
        public string InstrumentDateAsStr
        {
            get { return instrumentDateAsStr; }
            set { instrumentDateAsStr = value; FirePropertyChanges("InstrumentDateAsStr"); }
        }

        private int brsId = 0;
        public int BRSId
        {
            get { return brsId; }
            set { brsId = value; FirePropertyChanges("BRSId"); }
        }

        private decimal assValInCC = decimal.Zero;
        public decimal AssValInCC
        {
            get { return assValInCC; }
            set { assValInCC = value; FirePropertyChanges("AssValInCC"); }
        }
        #endregion Properties


        /// <summary>
        /// Owning view model. The Amount rule tolerates null here, but the debit and credit rules
        /// call UpdateFooterData on it directly, so those rules require a non-null view model.
        /// </summary>
        FinancialYearEndViewModel _viewModel;
        /// <summary>
        /// The empty default handler keeps PropertyChanged non-null from construction, so the
        /// follow-up rules below run even when nothing has subscribed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };

        #region Constructor
        public FinancialYearEndBodyData(FinancialYearEndViewModel viewModel)
        {
            this._viewModel = viewModel;

        }
        #endregion Constructor

        #region General
        /// <summary>
        /// Public so the header can re-raise Amount on every row after an exchange-rate change.
        /// Subscribers receive the event before the dependent fields are adjusted. A null or empty
        /// name does nothing.
        /// </summary>
        public void FirePropertyChanges(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    if (propertyName == "Amount")
                    {
                        if (_viewModel != null)
                        {
                            if (amount > decimal.Zero)
                            {
                                // Example: Amount 200 with ExchangeRate 1.5 gives AmountInCC 300,
                                // which raises its own AmountInCC notification.
                                this.AmountInCC = amount * _viewModel._headerData.ExchangeRate;
                            }
                            else
                                this.AmountInCC = decimal.Zero;
                        }
                    }
                    else if (propertyName.Equals("Account"))
                    {
                        // Assigning a fresh object re-enters this method with a non-null Account,
                        // so the replacement happens once and the recursion stops.
                        if (this.Account == null)
                        {
                            this.Account = new CommonMstData();
                        }

                        if (this.Account != null)
                        {
                        }
                    }
                    else if (propertyName == "Executive")
                    {
                        if (this.Executive == null)
                        {
                            this.Executive = new CommonMstData();
                        }
                    }

                    else if (propertyName == "Debit")
                    {
                        // Only a positive value clears the opposite side. Setting Debit to zero or
                        // a negative number leaves Credit untouched but still refreshes the
                        // footer.
                        if (this.Debit > decimal.Zero)
                        {
                            this.Credit = decimal.Zero;
                        }

                        _viewModel.UpdateFooterData();
                    }
                    else if (propertyName == "Credit")
                    {
                        if (this.Credit > decimal.Zero)
                        {
                            this.Debit = decimal.Zero;
                        }

                        _viewModel.UpdateFooterData();
                    }
                    else if (propertyName == "DebitInCC")
                    {
                        // The InCC pair follows the same rule independently. Changing DebitInCC
                        // never touches Debit or Credit, and the reverse is also true.
                        if (this.DebitInCC > decimal.Zero)
                        {
                            this.CreditInCC = decimal.Zero;
                        }

                        _viewModel.UpdateFooterData();
                    }
                    else if (propertyName == "CreditInCC")
                    {
                        if (this.CreditInCC > decimal.Zero)
                        {
                            this.DebitInCC = decimal.Zero;
                        }

                        _viewModel.UpdateFooterData();
                    }
                }
            }
        }
        #endregion General
    }
}
