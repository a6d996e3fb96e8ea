/*
 * Holds the header fields of one import auto service receipts entry so that a bound view can show
 * and edit them and be told when any of them changes. Each settable property writes its backing
 * field and then calls FirePropertyChanges with its own name. That method raises PropertyChanged
 * and, for the master-data references and the exchange rate, puts back a default when the new
 * value is null or zero. Read-only properties expose the three dates as text in fixed digit
 * orders. VoucherSeries, VoucherNo and VoucherSeriesNo are plain auto-properties and raise no
 * change notification.
 */
namespace PrivoLia
{
    using TalleTor.Constants;
    using System;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;

    public class ImportAutoServiceReceiptsHeaderData : INotifyPropertyChanged
    {
        /// <summary>
        /// date, lrDate and refBillDate each read DateTime.Now separately while the object is
        /// built, so all three start at the local time of construction and may differ by a few
        /// ticks.
        /// </summary>
        private DateTime date = DateTime.Now;
        /// <summary>
        /// Each CommonMstData field starts as its own new instance rather than null, so readers of
        /// a fresh header can use these members without a null check. A later assignment can still
        /// bring null; FirePropertyChanges decides whether that null is replaced.
        /// </summary>
        private CommonMstData branch = new CommonMstData();
        private CommonMstData party = new CommonMstData();
        private CommonMstData cashAccount = new CommonMstData();
        private CommonMstData cardAccount = new CommonMstData();
        private CommonMstData chequeAccount = new CommonMstData();
        private CommonMstData voucherType = new CommonMstData();
        private CommonMstData executive = new CommonMstData();
        private CommonMstData division = new CommonMstData();
        private CommonMstData agent = new CommonMstData();
        private CommonMstData transporter = new CommonMstData();
        /// <summary>
        /// String fields start empty, not null, but no setter turns a later null back into empty,
        /// so a null assigned to any string property is stored as given.
        /// </summary>
        private string refBillNo = string.Empty;
        private string remarks = string.Empty;
        private string broker = string.Empty;
        private string waybill = string.Empty;
        private string vehicle = string.Empty;
        private string driver = string.Empty;
        private string transactedUser = string.Empty;
        private CommonMstData currency = new CommonMstData();
        private CommonMstData exchangeRateType = new CommonMstData();
        /// <summary>
        /// Starts at one rather than zero. FirePropertyChanges also resets an assigned zero back to
        /// one while the event has a subscriber, so a watched header does not keep a rate of zero.
        /// </summary>
        private decimal exchangeRate = decimal.One;
        private CommonMstData taxClass = new CommonMstData();
        private bool inclusive = false;
        private string lrNo = string.Empty;
        private DateTime lrDate = DateTime.Now;
        private DateTime refBillDate = DateTime.Now;
        /// <summary>
        /// manualVoucher and import start at zero and their setters pass values through unchanged;
        /// no range is enforced here.
        /// </summary>
        private int manualVoucher = 0;
        private int import = 0;
        private string lastVNo = string.Empty;
        private CommonMstData costCentre = new CommonMstData();

        /// <summary>
        /// Like every notifying setter in this class, this stores the value first and notifies
        /// second, so handlers read the new value. A null assignment is then replaced by
        /// FirePropertyChanges, but only when a handler is attached.
        /// </summary>
        public CommonMstData Branch
        {
            get
            {
                return this.branch;
            }
            set
            {
                this.branch = value;
                FirePropertyChanges("Branch");
            }
        }
        
        public CommonMstData Party
        {
            get
            {
                return this.party;
            }
            set
            {
                this.party = value;
                FirePropertyChanges("Party");
            }
        }

        public CommonMstData CashAccount
        {
            get
            {
                return this.cashAccount;
            }
            set
            {
                this.cashAccount = value;
                FirePropertyChanges("CashAccount");
            }
        }

        public CommonMstData CardAccount
        {
            get
            {
                return this.cardAccount;
            }
            set
            {
                this.cardAccount = value;
                FirePropertyChanges("CardAccount");
            }
        }

        public CommonMstData ChequeAccount
        {
            get
            {
                return this.chequeAccount;
            }
            set
            {
                this.chequeAccount = value;
                FirePropertyChanges("ChequeAccount");
            }
        }

        public CommonMstData Agent
        {
            get
            {
                return this.agent;
            }
            set
            {
                this.agent = value;
                FirePropertyChanges("Agent");
            }
        }

        public CommonMstData Transporter
        {
            get
            {
                return this.transporter;
            }
            set
            {
                this.transporter = value;
                FirePropertyChanges("Transporter");
            }
        }
        
        public DateTime LRDate
        {
            get
            {
                return this.lrDate;
            }
            set
            {
                this.lrDate = value;
                FirePropertyChanges("LRDate");
            }
        }

        /// <summary>
        /// Text form of lrDate as four-digit year, two-digit month and two-digit day joined by
        /// hyphens. A custom format string takes its calendar from the current culture, so the year
        /// follows that culture's calendar.
        /// </summary>
        public string LRDateAsString
        {
            get
            {
                return this.lrDate.ToString("yyyy-MM-dd");
            }
        }

        /// <summary>
        /// Same date as LRDateAsString in day-month-year order. Hyphens in a custom format are
        /// literal, so they appear as written whatever the culture's date separator is.
        /// </summary>
        public string LRDateAsddMMyyyy
        {
            get
            {
                return this.lrDate.ToString("dd-MM-yyyy");
            }
        }

        public string LRNo
        {
            get
            {
                return this.lrNo;
            }
            set
            {
                this.lrNo = value;
                FirePropertyChanges("LRNo");
            }
        }

        public string TransactedUser
        {
            get
            {
                return this.transactedUser;
            }
            set
            {
                this.transactedUser = value;
                FirePropertyChanges("TransactedUser");
            }
        }

        public int ManualVoucher
        {
            get
            {
                return this.manualVoucher;
            }
            set
            {
                this.manualVoucher = value;
                FirePropertyChanges("ManualVoucher");
            }
        }

        public int Import
        {
            get
            {
                return this.import;
            }
            set
            {
                this.import = value;
                FirePropertyChanges("Import");
            }
        }

        public string LastVNo
        {
            get
            {
                return this.lastVNo;
            }
            set
            {
                this.lastVNo = value;
                FirePropertyChanges("LastVNo");
            }
        }

        public CommonMstData Division
        {
            get
            {
                return this.division;
            }
            set
            {
                this.division = value;
                FirePropertyChanges("Division");
            }
        }

        public bool Inclusive
        {
            get
            {
                return this.inclusive;
            }
            set
            {
                this.inclusive = value;
                FirePropertyChanges("Inclusive");
            }
        }
        
        /// <summary>
        /// Any value can be assigned, negatives included. Only exactly zero is replaced, and only
        /// when a handler is attached.
        /// </summary>
        public decimal ExchangeRate
        {
            get
            {
                return this.exchangeRate;
            }
            set
            {
                this.exchangeRate = value;
                FirePropertyChanges("ExchangeRate");
            }
        }

        public CommonMstData Currency
        {
            get
            {
                return this.currency;
            }
            set
            {
                this.currency = value;
                FirePropertyChanges("Currency");
            }
        }

        public CommonMstData TaxClass
        {
            get
            {
                return this.taxClass;
            }
            set
            {
                this.taxClass = value;
                FirePropertyChanges("TaxClass");
            }
        }

        public CommonMstData ExchangeRateType
        {
            get
            {
                return this.exchangeRateType;
            }
            set
            {
                this.exchangeRateType = value;
                FirePropertyChanges("ExchangeRateType");
            }
        }


        public string Broker
        {
            get
            {
                return this.broker;
            }
            set
            {
                this.broker = value;
                FirePropertyChanges("Broker");
            }
        }
        
        public string Waybill
        {
            get
            {
                return this.waybill;
            }
            set
            {
                this.waybill = value;
                FirePropertyChanges("Waybill");
            }
        }

        public string Vehicle
        {
            get
            {
                return this.vehicle;
            }
            set
            {
                this.vehicle = value;
                FirePropertyChanges("Vehicle");
            }
        }
        
        public string Driver
        {
            get
            {
                return this.driver;
            }
            set
            {
                this.driver = value;
                FirePropertyChanges("Driver");
            }
        }

        /// <summary>
        /// These three are auto-properties, so assigning them raises no PropertyChanged and a bound
        /// view is not told of the change. VoucherSeries and VoucherSeriesNo start as null, unlike
        /// the other strings, and VoucherNo starts at zero.
        /// </summary>
        public string VoucherSeries { get; set; }
        public int VoucherNo { get; set; }
        public string VoucherSeriesNo { get; set; }
        public DateTime Date
        {
            get
            {
                return this.date;
            }
            set
            {
                this.date = value;
                FirePropertyChanges("Date");
            }
        }

        /// <summary>
        /// DateAsString and DateAsyyyyMMdd use the same format string and so return identical text.
        /// DateAsddMMyyyy puts the day first and DateAsMMddyyyy puts the month first.
        /// </summary>
        public string DateAsString
        {
            get
            {
                return this.date.ToString("yyyy-MM-dd");
            }
        }

        public string DateAsddMMyyyy
        {
            get
            {
                return this.date.ToString("dd-MM-yyyy");
            }
        }

        public string DateAsMMddyyyy
        {
            get
            {
                return this.date.ToString("MM-dd-yyyy");
            }
        }

        public string DateAsyyyyMMdd
        {
            get
            {
                return this.date.ToString("yyyy-MM-dd");
            }
        }

        public CommonMstData VoucherType
        {
            get
            {
                return this.voucherType;
            }
            set
            {
                this.voucherType = value;
                FirePropertyChanges("VoucherType");
            }
        }

        public CommonMstData Executive
        {
            get
            {
                return this.executive;
            }
            set
            {
                this.executive = value;
                FirePropertyChanges("Executive");
            }
        }

        public CommonMstData CostCentre
        {
            get
            {
                return this.costCentre;
            }
            set
            {
                this.costCentre = value;
                FirePropertyChanges("CostCentre");
            }
        }

        public string RefBillNo
        {
            get
            {
                return this.refBillNo;
            }
            set
            {
                this.refBillNo = value;
                FirePropertyChanges("RefBillNo");
            }
        }

        public DateTime RefBillDate
        {
            get
            {
                return this.refBillDate;
            }
            set
            {
                this.refBillDate = value;
                FirePropertyChanges("RefBillDate");
            }
        }

        /// <summary>
        /// The four reference-bill date texts mirror the Date ones. The AsString and Asyyyy
        /// variants both give year-month-day, and all use literal hyphens.
        /// </summary>
        public string RefBillDateAsString
        {
            get
            {
                return this.refBillDate.ToString("yyyy-MM-dd");
            }
        }

        public string RefBillDateAsddMMyyyy
        {
            get
            {
                return this.refBillDate.ToString("dd-MM-yyyy");
            }
        }

        public string RefBillDateAsMMddyyyy
        {
            get
            {
                return this.refBillDate.ToString("MM-dd-yyyy");
            }
        }

        public string RefBillDateAsyyyyMMdd
        {
            get
            {
                return this.refBillDate.ToString("yyyy-MM-dd");
            }
        }

        public string Remarks
        {
            get
            {
                return this.remarks;
            }
            set
            {
                this.remarks = value;
                FirePropertyChanges("Remarks");
            }
        }
        
        #region Management Code
        /// <summary>
        /// Raised only from FirePropertyChanges. The derived text properties get no event of their
        /// own: setting Date raises only Date, so a handler that shows DateAsString must re-read it
        /// when Date changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// The field initialisers above already give every field its starting value, so nothing
        /// more is set here.
        /// </summary>
        public ImportAutoServiceReceiptsHeaderData()
        {
        }
        
        /// <summary>
        /// Raises PropertyChanged for the named property, then repairs a null or zero value for the
        /// names checked below. The whole method, repair included, is skipped when nobody has
        /// subscribed, so assigning null to Branch on an unwatched header leaves Branch null. The
        /// repair calls the property setter again, which re-enters this method. Setting Party to
        /// null raises Party once with null, then assigns a new CommonMstData and raises Party a
        /// second time. On that second pass the value is not null, so the recursion stops.
        /// </summary>
        void FirePropertyChanges(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // The event fires before the repair below, so a handler that reads the
                    // property during this call still sees the null or zero that was just
                    // assigned.
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    // Every CommonMstData property of the header appears in this chain, plus
                    // ExchangeRate. String, date, bool and int properties match none of these
                    // names and are kept as assigned.
                    if (propertyName == "Branch")
                    {
                        if (Branch == null)
                        {
                            Branch = new CommonMstData();
                        }
                    }

                    else if (propertyName == "Party")
                    {
                        if (Party == null)
                        {
                            Party = new CommonMstData();
                        }
                    }

                    else if (propertyName == "CashAccount")
                    {
                        if (CashAccount == null)
                        {
                            CashAccount = new CommonMstData();
                        }
                    }

                    else if (propertyName == "CardAccount")
                    {
                        if (CardAccount == null)
                        {
                            CardAccount = new CommonMstData();
                        }
                    }

                    else if (propertyName == "ChequeAccount")
                    {
                        if (ChequeAccount == null)
                        {
                            ChequeAccount = new CommonMstData();
                        }
                    }

                    else if (propertyName == "VoucherType")
                    {
                        if (VoucherType == null)
                        {
                            VoucherType = new CommonMstData();
                        }
                    }

                    else if (propertyName == "Executive")
                    {
                        if (Executive == null)
                        {
                            Executive = new CommonMstData();
                        }
                    }

                    else if (propertyName == "CostCentre")
                    {
                        if (CostCentre == null)
                        {
                            CostCentre = new CommonMstData();
                        }
                    }

                    else if (propertyName == "Division")
                    {
                        if (Division == null)
                        {
                            Division = new CommonMstData();
                        }
                    }

                    else if (propertyName == "Currency")
                    {
                        if (Currency == null)
                        {
                            Currency = new CommonMstData();
                        }
                    }

                    else if (propertyName == "ExchangeRateType")
                    {
                        if (ExchangeRateType == null)
                        {
                            ExchangeRateType = new CommonMstData();
                        }
                    }

                    else if (propertyName == "TaxClass")
                    {
                        if (TaxClass == null)
                        {
                            TaxClass = new CommonMstData();
                        }
                    }

                    else if (propertyName == "ExchangeRate")
                    {
                        // Decimal equality ignores scale, so 0.00 also matches here and is reset
                        // to one, while a small value such as 0.0001 is kept.
                        if (ExchangeRate == 0)
                        {
                            // Going through the setter raises ExchangeRate again with the value
                            // one. That second pass sees a nonzero rate and ends.
                            ExchangeRate = decimal.One;
                        }
                    }

                    else if (propertyName == "Agent")
                    {
                        if (Agent == null)
                        {
                            Agent = new CommonMstData();
                        }
                    }

                    else if (propertyName == "Transporter")
                    {
                        if (Transporter == null)
                        {
                            Transporter = new CommonMstData();
                        }
                    }
                }
            }
        }
        #endregion
    }
}
