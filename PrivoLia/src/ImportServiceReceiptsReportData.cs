/*
 * Carries a flat set of values as a data object that supports binding through
 * INotifyPropertyChanged: a from/to date range, voucher header text, payment accounts and amounts
 * split by cash, card and cheque, instrument details, and five decimal formula slots. Nearly every
 * property is a plain pass-through to its backing field, with no validation or conversion; strings
 * start empty and numbers start at zero. The shared FireProperyChanged helper is called only from
 * the ToDate setter, so ToDate is the only property whose change is announced to listeners.
 * FromDateAsyyyyMMdd and ToDateAsyyyyMMdd derive text from the two DateTime fields each time they
 * are read.
 */
using System;
using System.Windows;

namespace PrivoLia
{
    /// <summary>
    /// Setters store the value as given, null included, so the empty-string defaults hold only
    /// until a caller assigns something else; no setter trims, parses or range-checks its input.
    /// </summary>
    public class ImportServiceReceiptsReportData : System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Date is kept as text, unlike fromDate and toDate; no format is enforced on it, and
        /// nothing here links it to the date range.
        /// </summary>
        private string date = string.Empty;
        /// <summary>
        /// fromDate and toDate both take the moment the object is constructed, time of day
        /// included, so a new object spans a zero-length range until a caller sets them; the
        /// yyyy-MM-dd projections drop the time part.
        /// </summary>
        private DateTime fromDate = DateTime.Now;
        private DateTime toDate = DateTime.Now;
        private string vs = string.Empty;
        private string vn = string.Empty;
        private string voucherNo = string.Empty;
        private string branch = string.Empty;
        private string party = string.Empty;
        private string cashAccount = string.Empty;
        private string cardAccount = string.Empty;
        private string chequeAccount = string.Empty;
        private string voucherType = string.Empty;
        private string executive = string.Empty;
        private string division = string.Empty;
        private string agent = string.Empty;
        private string transporter = string.Empty;
        private string refBillNo = string.Empty;
        private string remarks = string.Empty;
        private string broker = string.Empty;
        private string waybill = string.Empty;
        private string vehicle = string.Empty;
        private string driver = string.Empty;
        private string transactedUser = string.Empty;
        private string currency = string.Empty;
        private string exchangeRateType = string.Empty;
        /// <summary>
        /// exchangeRate starts at zero and is never applied to any amount in this class; a caller
        /// that multiplies by it before a rate is set gets zero.
        /// </summary>
        private decimal exchangeRate = 0;
        private string taxClass = string.Empty;
        private string lrNo = string.Empty;
        private string lrDate = string.Empty;
        private string refBillDate = string.Empty;
        /// <summary>
        /// menuItemId defaults to zero and is not checked against any range here.
        /// </summary>
        private int menuItemId = 0;
        /// <summary>
        /// The three payment amounts are independent fields: no total is computed here, and no rule
        /// ties an amount to its matching account string.
        /// </summary>
        private decimal cashAmount = 0;
        private decimal cardAmount = 0;
        private decimal chequeAmount = 0;
        private string instrumentType = string.Empty;
        private string instrumentNo = string.Empty;
        private string instrumentDate = string.Empty;
        private string instrumentDetails = string.Empty;
        private string lineInfo = string.Empty;
        /// <summary>
        /// The five formula slots are plain decimals that start at zero; this class computes
        /// nothing from them, so they hold only what callers assign.
        /// </summary>
        private decimal formula1 = 0;
        private decimal formula2 = 0;
        private decimal formula3 = 0;
        private decimal formula4 = 0;
        private decimal formula5 = 0;

        /// <summary>
        /// RNo is an auto-property that starts at zero and, like most members, raises no change
        /// notification.
        /// </summary>
        public int RNo { get; set; }

        /// <summary>
        /// Formats FromDate on each read as a four-digit year, two-digit month and two-digit day
        /// joined by dashes, so the time of day is discarded and single-digit months and days are
        /// zero-padded. No notification is raised for this property when FromDate changes, because
        /// the FromDate setter fires nothing.
        /// </summary>
        public string FromDateAsyyyyMMdd
        {
            get
            {
                return FromDate.ToString("yyyy-MM-dd");
            }
        }
        /// <summary>
        /// Same projection as FromDateAsyyyyMMdd, but for ToDate. Setting ToDate announces only the
        /// name ToDate, so a binding to this string is not told to refresh.
        /// </summary>
        public string ToDateAsyyyyMMdd
        {
            get
            {
                return ToDate.ToString("yyyy-MM-dd");
            }
        }

        /// <summary>
        /// Raised only through FireProperyChanged, and with no subscribers nothing is sent.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Invokes PropertyChanged with the given name, and does nothing when no handler is
        /// attached or the name is null or empty. An empty name is therefore never sent; under the
        /// INotifyPropertyChanged convention, an empty name would mean every property changed.
        /// Names are passed as string literals, so renaming a property also means changing its
        /// literal.
        /// </summary>
        void FireProperyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
                }
            }
        }

        /// <summary>
        /// This is the only setter that notifies. It stores the value first and then fires, so a
        /// handler that reads ToDate sees the new value. It fires even when the value assigned
        /// equals the current one.
        /// </summary>
        public DateTime ToDate
        {
            get { return toDate; }
            set
            {
                toDate = value;
                FireProperyChanged("ToDate");
            }
        }
        /// <summary>
        /// Unlike ToDate, this setter raises no PropertyChanged, so a bound view does not pick up a
        /// FromDate assigned in code.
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
            }
        }

        public string Date
        {
            get
            {
                return date;
            }
            set
            {
                date = value;
            }
        }
        public string VoucherNo
        {
            get
            {
                return voucherNo;
            }
            set
            {
                voucherNo = value;
            }
        }
        public string Branch
        {
            get
            {
                return branch;
            }
            set
            {
                branch = value;
            }
        }
        public string Party
        {
            get
            {
                return party;
            }
            set
            {
                party = value;
            }
        }
        public string CashAccount
        {
            get
            {
                return cashAccount;
            }
            set
            {
                cashAccount = value;
            }
        }
        public string CardAccount
        {
            get
            {
                return cardAccount;
            }
            set
            {
                cardAccount = value;
            }
        }
        public string ChequeAccount
        {
            get
            {
                return chequeAccount;
            }
            set
            {
                chequeAccount = value;
            }
        }
        public string VoucherType
        {
            get
            {
                return voucherType;
            }
            set
            {
                voucherType = value;
            }
        }
        public string Executive
        {
            get
            {
                return executive;
            }
            set
            {
                executive = value;
            }
        }
        public string Division
        {
            get
            {
                return division;
            }
            set
            {
                division = value;
            }
        }
        public string Agent
        {
            get
            {
                return agent;
            }
            set
            {
                agent = value;
            }
        }
        public string Transporter
        {
            get
            {
                return transporter;
            }
            set
            {
                transporter = value;
            }
        }
        public string RefBillNo
        {
            get
            {
                return refBillNo;
            }
            set
            {
                refBillNo = value;
            }
        }
        public string Remarks
        {
            get
            {
                return remarks;
            }
            set
            {
                remarks = value;
            }
        }
        public string Broker
        {
            get
            {
                return broker;
            }
            set
            {
                broker = value;
            }
        }
        public string Waybill
        {
            get
            {
                return waybill;
            }
            set
            {
                waybill = value;
            }
        }
        public string Vehicle
        {
            get
            {
                return vehicle;
            }
            set
            {
                vehicle = value;
            }
        }
        public string Driver
        {
            get
            {
                return driver;
            }
            set
            {
                driver = value;
            }
        }
        public string Currency
        {
            get
            {
                return currency;
            }
            set
            {
                currency = value;
            }
        }
        public string ExchangeRateType
        {
            get
            {
                return exchangeRateType;
            }
            set
            {
                exchangeRateType = value;
            }
        }
        /// <summary>
        /// Stored as given, with no check for zero or negative rates.
        /// </summary>
        public decimal ExchangeRate
        {
            get
            {
                return exchangeRate;
            }
            set
            {
                exchangeRate = value;
            }
        }
        public string TaxClass
        {
            get
            {
                return taxClass;
            }
            set
            {
                taxClass = value;
            }
        }
        public string LRNo
        {
            get
            {
                return lrNo;
            }
            set
            {
                lrNo = value;
            }
        }
        /// <summary>
        /// LRDate, RefBillDate and InstrumentDate are kept as free text rather than DateTime, so
        /// this class never formats, parses or compares them as dates.
        /// </summary>
        public string LRDate
        {
            get
            {
                return lrDate;
            }
            set
            {
                lrDate = value;
            }
        }
        public string RefBillDate
        {
            get
            {
                return refBillDate;
            }
            set
            {
                refBillDate = value;
            }
        }
        public decimal CashAmount
        {
            get
            {
                return cashAmount;
            }
            set
            {
                cashAmount = value;
            }
        }
        public decimal CardAmount
        {
            get
            {
                return cardAmount;
            }
            set
            {
                cardAmount = value;
            }
        }
        public decimal ChequeAmount
        {
            get
            {
                return chequeAmount;
            }
            set
            {
                chequeAmount = value;
            }
        }
        /// <summary>
        /// The instrument fields are independent strings; nothing here requires them to be filled
        /// when ChequeAmount or CardAmount is non-zero.
        /// </summary>
        public string InstrumentType
        {
            get
            {
                return instrumentType;
            }
            set
            {
                instrumentType = value;
            }
        }
        public string InstrumentNo
        {
            get
            {
                return instrumentNo;
            }
            set
            {
                instrumentNo = value;
            }
        }
        public string InstrumentDate
        {
            get
            {
                return instrumentDate;
            }
            set
            {
                instrumentDate = value;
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
            }
        }
        /// <summary>
        /// The getter and setter pass the value straight through; Formula2 to Formula5 follow the
        /// same pattern.
        /// </summary>
        public decimal Formula1
        {
            get
            {
                return formula1;
            }
            set
            {
                formula1 = value;
            }
        }
        public decimal Formula2
        {
            get
            {
                return formula2;
            }
            set
            {
                formula2 = value;
            }
        }
        public decimal Formula3
        {
            get
            {
                return formula3;
            }
            set
            {
                formula3 = value;
            }
        }
        public decimal Formula4
        {
            get
            {
                return formula4;
            }
            set
            {
                formula4 = value;
            }
        }
        public decimal Formula5
        {
            get
            {
                return formula5;
            }
            set
            {
                formula5 = value;
            }
        }
        /// <summary>
        /// VS and VN are plain string pass-throughs that start empty, like the other text fields,
        /// and raise no notification.
        /// </summary>
        public string VS
        {
            get
            {
                return vs;
            }
            set
            {
                vs = value;
            }
        }
        public string VN
        {
            get
            {
                return vn;
            }
            set
            {
                vn = value;
            }
        }

        /// <summary>
        /// A pass-through for menuItemId that raises no notification and accepts any int, including
        /// zero and negatives.
        /// </summary>
        public int MenuItemId
        {
            get
            {
                return menuItemId;
            }
            set
            {
                menuItemId = value;
            }
        }
    }
}
