/*
 * Holds the figures of a monthly report for one Branch over a FromDate to ToDate range: opening
 * balance, sale value, card, cash, credit amount, funds transfer, balance, AddlComm and five text
 * Formula values. Most setters store the value and then pass the property's own name to a private
 * helper that raises PropertyChanged. Bound views therefore hear of a change only after the field
 * holds the new value. Each date also exposes three read-only string views, computed from its
 * backing field on every read.
 */
using System;
using System.ComponentModel;


namespace PrivoLia
{
    public class MonthlySACReportData : INotifyPropertyChanged
    {
        #region Private Members
        /// <summary>
        /// Both dates default to the local time at construction, including the time of day, which
        /// the string views below drop.
        /// </summary>
        private DateTime fromDate = DateTime.Now;
        private DateTime toDate = DateTime.Now;
        private String branch = String.Empty;
        private Decimal openingBal = new Decimal(0);
        private Decimal saleValue = new Decimal(0);
        private Decimal card = new Decimal(0);
        private Decimal cash = new Decimal(0);
        private Decimal creditAmount = new Decimal(0);
        private Decimal fundsTransfer = new Decimal(0);
        private Decimal balance = new Decimal(0);
        private String formula1 = String.Empty;
        private String formula2 = String.Empty;
        private String formula3 = String.Empty;
        private String formula4 = String.Empty;
        private String formula5 = String.Empty;
        private Decimal addlComm = new Decimal(0);
        #endregion

        #region Public Properties
        /// <summary>
        /// The setter writes the field before raising the event, so a handler that reads AddlComm
        /// sees the new value. No equality check is made, so assigning the current value raises the
        /// event again.
        /// </summary>
        public Decimal AddlComm
        {
            get
            {
                return addlComm;
            }
            set
            {
                addlComm = value;
                FireProperyChanged("AddlComm");
            }
        }

        /// <summary>
        /// Raises only "FromDate". The three string views are not announced separately, so a
        /// listener bound to one of them must re-read it on this notification.
        /// </summary>
        public DateTime FromDate
        {
            get
            {
                return fromDate;
            }
            set
            {
                fromDate = value;
                FireProperyChanged("FromDate");
            }
        }

        /// <summary>
        /// Reads the field directly rather than the FromDate property and formats it on each call.
        /// With the year first, text comparison follows date order.
        /// </summary>
        public String FromDateAsyyyyMMdd
        {
            get
            {
                return fromDate.ToString("yyyy-MM-dd");
            }
        }
        /// <summary>
        /// dd-MM-yyyy and MM-dd-yyyy contain the same parts in different orders. When day and month
        /// are both 12 or less, the two strings look alike, so a reader of the text alone cannot
        /// tell which form it is.
        /// </summary>
        public String FromDateAsddMMyyyy
        {
            get
            {
                return fromDate.ToString("dd-MM-yyyy");
            }
        }
        public String FromDateAsMMddyyyy
        {
            get
            {
                return fromDate.ToString("MM-dd-yyyy");
            }
        }

        /// <summary>
        /// As with FromDate, nothing keeps ToDate on or after FromDate.
        /// </summary>
        public DateTime ToDate
        {
            get
            {
                return toDate;
            }
            set
            {
                toDate = value;
                FireProperyChanged("ToDate");
            }
        }

        public String ToDateAsyyyyMMdd
        {
            get
            {
                return toDate.ToString("yyyy-MM-dd");
            }
        }
        public String ToDateAsddMMyyyy
        {
            get
            {
                return toDate.ToString("dd-MM-yyyy");
            }
        }
        public String ToDateAsMMddyyyy
        {
            get
            {
                return toDate.ToString("MM-dd-yyyy");
            }
        }

        public String Branch
        {
            get
            {
                return branch;
            }
            set
            {
                branch = value;
                FireProperyChanged("Branch");
            }
        }

        public Decimal OpeningBal
        {
            get
            {
                return openingBal;
            }
            set
            {
                openingBal = value;
                FireProperyChanged("OpeningBal");
            }
        }

        public Decimal SaleValue
        {
            get
            {
                return saleValue;
            }
            set
            {
                saleValue = value;
                FireProperyChanged("SaleValue");
            }
        }

        public Decimal Card
        {
            get
            {
                return card;
            }
            set
            {
                card = value;
                FireProperyChanged("Card");
            }
        }

        public Decimal Cash
        {
            get
            {
                return cash;
            }
            set
            {
                cash = value;
                FireProperyChanged("Cash");
            }
        }

        public Decimal FundsTransfer
        {
            get
            {
                return fundsTransfer;
            }
            set
            {
                fundsTransfer = value;
                FireProperyChanged("FundsTransfer");
            }
        }

        public Decimal Balance
        {
            get
            {
                return balance;
            }
            set
            {
                balance = value;
                FireProperyChanged("Balance");
            }
        }
        public String Formula1
        {
            get
            {
                return formula1;
            }
            set
            {
                formula1 = value;
                FireProperyChanged("Formula1");
            }
        }
        public String Formula2
        {
            get
            {
                return formula2;
            }
            set
            {
                formula2 = value;
                FireProperyChanged("Formula2");
            }
        }
        public String Formula3
        {
            get
            {
                return formula3;
            }
            set
            {
                formula3 = value;
                FireProperyChanged("Formula3");
            }
        }
        public String Formula4
        {
            get
            {
                return formula4;
            }
            set
            {
                formula4 = value;
                FireProperyChanged("Formula4");
            }
        }
        public String Formula5
        {
            get
            {
                return formula5;
            }
            set
            {
                formula5 = value;
                FireProperyChanged("Formula5");
            }
        }

        public Decimal CreditAmount
        {
            get
            {
                return creditAmount;
            }
            set
            {
                creditAmount = value;
            }
        }

        #endregion

        #region Constructor
        /// <summary>
        /// The body is empty because the field initializers set every default before it runs.
        /// </summary>
        public MonthlySACReportData()
        {

        }
        #endregion

        #region Events
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Does nothing when there are no handlers, and drops a null or empty name. Each setter
        /// passes a literal name, so if a property is renamed, its setter keeps raising the old
        /// name until the literal is changed too.
        /// </summary>
        private void FireProperyChanged(String propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!String.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }
        #endregion

    }
}
