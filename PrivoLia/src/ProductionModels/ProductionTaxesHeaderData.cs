/*
 * Holds the header of a voucher that carries duty amounts, party and master selections, instrument
 * and reference-bill details, and transport fields, as an object that a view can bind to. Each
 * notifying setter stores its value and then calls FirePropertyChanges. That method raises
 * PropertyChanged and then, depending on the property name, either replaces a null master
 * reference with a fresh empty object or recomputes TotalAmount from the four duty fields. This
 * extra work happens only while at least one handler is subscribed, so listeners must be attached
 * before values are assigned if the totals and null replacement are needed. Read-only properties
 * render Date, InstrumentDate and RefBillDate as text in fixed patterns.
 */
using TalleTor.Constants;
using System;
using System.ComponentModel;

namespace PrivoLia.ProductionModels
{
    public class ProductionTaxesHeaderData : INotifyPropertyChanged
    {
        #region Fields
        private string lastVNo = string.Empty;
        /// <summary>
        /// Date fields take the clock time at the moment the object is constructed, so a new header
        /// starts at that moment rather than at DateTime.MinValue.
        /// </summary>
        private DateTime date = DateTime.Now;
        /// <summary>
        /// Reference fields start as empty objects rather than null, so bindings to their members
        /// have something to read before any assignment.
        /// </summary>
        private PartyMstData branch = new PartyMstData();
        private PartyMstData account = new PartyMstData();
        private CommonMstData plAccount = new CommonMstData();
        private decimal bED = 0;
        private decimal edCess = 0;
        private decimal shEdCess = 0;
        private decimal addlDuty = 0;
        private decimal totalAmount = 0;
        private string instrumentType = string.Empty;
        private string instrumentNo = string.Empty;
        private DateTime instrumentDate = DateTime.Now;
        private string instrumentDetails = string.Empty;
        private DateTime refBillDate = DateTime.Now;
        private CommonMstData taxClass = new CommonMstData();
        private CommonMstData priceList = new CommonMstData();
        private CommonMstData executive = new CommonMstData();
        private CommonMstData voucherType = new CommonMstData();
        private string refBillNo = string.Empty;
        private string remarks = string.Empty;
        private CommonMstData currency = new CommonMstData();
        private CommonMstData exchangeRateType = new CommonMstData();
        /// <summary>
        /// Starts at 1, the neutral rate, rather than at the decimal default of 0.
        /// </summary>
        private decimal exchangeRate = 1;
        private string broker = string.Empty;
        private string waybill = string.Empty;
        private string vehicle = string.Empty;
        private string driver = string.Empty;
        private CommonMstData month = new CommonMstData();
        private int manualVoucher = 0;
        /// <summary>
        /// This text is stored separately from instrumentDate, and setting either one leaves the
        /// other unchanged.
        /// </summary>
        private string instrumentDateAsStr = string.Empty;
        #endregion
        
        #region Properties
        /// <summary>
        /// The setter notifies on every assignment, even when the new value equals the old one,
        /// because it does not compare before storing; the same holds for every notifying setter in
        /// this class.
        /// </summary>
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

        /// <summary>
        /// If this is set to null, FirePropertyChanges replaces it with a new empty object, but
        /// only while a handler is attached.
        /// </summary>
        public CommonMstData Month
        {
            get
            {
                return this.month;
            }
            set
            {
                this.month = value;
                this.FirePropertyChanges("Month");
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
                this.FirePropertyChanges("VoucherType");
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
                this.FirePropertyChanges("Broker");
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
                this.FirePropertyChanges("Waybill");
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
                this.FirePropertyChanges("Vehicle");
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
                this.FirePropertyChanges("Driver");
            }
        }

        /// <summary>
        /// A null assigned here stays null, because FirePropertyChanges has no replacement branch
        /// for this name; the same applies to PriceList.
        /// </summary>
        public CommonMstData PLAccount
        {
            get
            {
                return this.plAccount;
            }
            set
            {
                this.plAccount = value;
                this.FirePropertyChanges("PLAccount");
            }
        }

        /// <summary>
        /// A null assigned here produces two Account notifications: first with null, then with the
        /// replacement object.
        /// </summary>
        public PartyMstData Account
        {
            get
            {
                return this.account;
            }
            set
            {
                this.account = value;
                this.FirePropertyChanges("Account");
            }
        }

        /// <summary>
        /// Each assignment to this property or to EdCess, SHEdCess or AddlDuty makes
        /// FirePropertyChanges overwrite TotalAmount with their sum, provided a handler is
        /// attached.
        /// </summary>
        public decimal BED
        {
            get
            {
                return this.bED;
            }
            set
            {
                this.bED = value;
                this.FirePropertyChanges("BED");
            }
        }

        public decimal EdCess
        {
            get
            {
                return this.edCess;
            }
            set
            {
                this.edCess = value;
                this.FirePropertyChanges("EdCess");
            }
        }

        public decimal SHEdCess
        {
            get
            {
                return this.shEdCess;
            }
            set
            {
                this.shEdCess = value;
                this.FirePropertyChanges("SHEdCess");
            }
        }

        public decimal AddlDuty
        {
            get
            {
                return this.addlDuty;
            }
            set
            {
                this.addlDuty = value;
                this.FirePropertyChanges("AddlDuty");
            }
        }

        /// <summary>
        /// This can be set directly, but the next change to any of the four duty fields replaces it
        /// with their sum while a handler is attached. Its own notification matches no branch in
        /// FirePropertyChanges, so the recomputation does not trigger itself again.
        /// </summary>
        public decimal TotalAmount
        {
            get
            {
                return this.totalAmount;
            }
            set
            {
                this.totalAmount = value;
                this.FirePropertyChanges("TotalAmount");
            }
        }

        /// <summary>
        /// Changing this raises only "Date", never the names of the DateAs properties below, so a
        /// view bound to those text forms gets no notification of its own.
        /// </summary>
        public DateTime Date
        {
            get
            {
                return this.date;
            }
            set
            {
                this.date = value;
                this.FirePropertyChanges("Date");
            }
        }

        /// <summary>
        /// DateTime.ToString with a custom pattern uses the current culture's calendar for the
        /// numbers, while the hyphens stay literal and are not replaced by the culture's date
        /// separator.
        /// </summary>
        public string DateAsyyyyMMdd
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

        /// <summary>
        /// Produces the same text as DateAsyyyyMMdd.
        /// </summary>
        public string DateAsString
        {
            get
            {
                return this.date.ToString("yyyy-MM-dd");
            }
        }

        public PartyMstData Branch
        {
            get
            {
                return this.branch;
            }
            set
            {
                this.branch = value;
                this.FirePropertyChanges("Branch");
            }
        }

        public string InstrumentType
        {
            get
            {
                return this.instrumentType;
            }
            set
            {
                this.instrumentType = value;
                this.FirePropertyChanges("InstrumentType");
            }
        }

        public string InstrumentNo
        {
            get
            {
                return this.instrumentNo;
            }
            set
            {
                this.instrumentNo = value;
                this.FirePropertyChanges("InstrumentNo");
            }
        }

        /// <summary>
        /// The four InstrumentDateAs text properties below read this value, not
        /// InstrumentDateAsStr.
        /// </summary>
        public DateTime InstrumentDate
        {
            get
            {
                return this.instrumentDate;
            }
            set
            {
                this.instrumentDate = value;
                this.FirePropertyChanges("InstrumentDate");
            }
        }

        /// <summary>
        /// This is caller-supplied text that is never derived from or synchronised with
        /// InstrumentDate.
        /// </summary>
        public string InstrumentDateAsStr
        {
            get
            {
                return this.instrumentDateAsStr;
            }
            set
            {
                this.instrumentDateAsStr = value;
                this.FirePropertyChanges("InstrumentDateAsStr");
            }
        }

        /// <summary>
        /// Produces the same text as InstrumentDateAsyyyyMMdd.
        /// </summary>
        public string InstrumentDateAsString
        {
            get
            {
                return this.instrumentDate.ToString("yyyy-MM-dd");
            }
        }

        public string InstrumentDateAsddMMyyyy
        {
            get
            {
                return this.instrumentDate.ToString("dd-MM-yyyy");
            }
        }

        public string InstrumentDateAsMMddyyyy
        {
            get
            {
                return this.instrumentDate.ToString("MM-dd-yyyy");
            }
        }

        public string InstrumentDateAsyyyyMMdd
        {
            get
            {
                return this.instrumentDate.ToString("yyyy-MM-dd");
            }
        }

        public string InstrumentDetails
        {
            get
            {
                return this.instrumentDetails;
            }
            set
            {
                this.instrumentDetails = value;
                this.FirePropertyChanges("InstrumentDetails");
            }
        }

        /// <summary>
        /// No code here recomputes any amount when this value changes; the setter only notifies.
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
                this.FirePropertyChanges("ExchangeRate");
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
                this.FirePropertyChanges("Currency");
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
                this.FirePropertyChanges("ExchangeRateType");
            }
        }

        /// <summary>
        /// These three auto-properties raise no PropertyChanged, so a bound view does not learn of
        /// changes to them through this class.
        /// </summary>
        public string VoucherSeries { get; set; }

        public int VoucherNo { get; set; }

        public string VoucherSeriesNo { get; set; }

        public string LastVNo
        {
            get
            {
                return this.lastVNo;
            }
            set
            {
                this.lastVNo = value;
                this.FirePropertyChanges("LastVNo");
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
                this.FirePropertyChanges("TaxClass");
            }
        }

        public CommonMstData PriceList
        {
            get
            {
                return this.priceList;
            }
            set
            {
                this.priceList = value;
                this.FirePropertyChanges("PriceList");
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
                this.FirePropertyChanges("Executive");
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
                this.FirePropertyChanges("RefBillNo");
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
                this.FirePropertyChanges("RefBillDate");
            }
        }

        /// <summary>
        /// Only the year-first text form is provided for the reference bill date.
        /// </summary>
        public string RefBillDateAsString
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
                this.FirePropertyChanges("Remarks");
            }
        }

        #endregion

        #region INotifyPropertyChanged Members

        /// <summary>
        /// This event stays null until something subscribes, and FirePropertyChanges checks that
        /// before doing any work.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// This method raises the event for the given name and then applies per-name follow-up
        /// work: it replaces a null reference for eight master properties and recomputes the total
        /// for the four duty names. Names outside these groups only notify.
        /// </summary>
        private void FirePropertyChanges(string propertyName)
        {
            // With no subscriber, nothing below runs: no event is raised, no null is replaced and
            // no total is recomputed, so values set before binding keep exactly what was assigned.
            if (PropertyChanged != null)
            {
                // An empty or null name produces neither the event nor any follow-up work.
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // The event is raised before the follow-up work, so handlers first see the
                    // property exactly as assigned, possibly null, and a recomputed total arrives
                    // as a separate TotalAmount notification.
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    if (propertyName == "Branch")
                    {
                        // Assigning the new object goes back through the Branch setter and raises
                        // a second Branch notification. On that pass the value is not null, so the
                        // recursion goes only one level deep; every null-replacement branch below
                        // follows the same pattern.
                        if (this.Branch == null)
                        {
                            this.Branch = new PartyMstData();
                        }
                    }
                    else if (propertyName == "Account")
                    {
                        if (this.Account == null)
                        {
                            this.Account = new PartyMstData();
                        }
                    }
                    else if (propertyName == "TaxClass")
                    {
                        if (this.TaxClass == null)
                        {
                            this.TaxClass = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Month")
                    {
                        if (this.Month == null)
                        {
                            this.Month = new CommonMstData();
                        }
                    }
                    else if (propertyName == "VoucherType")
                    {
                        if (this.VoucherType == null)
                        {
                            this.VoucherType = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Currency")
                    {
                        if (this.Currency == null)
                        {
                            this.Currency = new CommonMstData();
                        }
                    }
                    else if (propertyName == "ExchangeRateType")
                    {
                        if (this.ExchangeRateType == null)
                        {
                            this.ExchangeRateType = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Executive")
                    {
                        if (this.Executive == null)
                        {
                            this.Executive = new CommonMstData();
                        }
                    }
                    else if (propertyName == "BED" || propertyName == "EdCess" || propertyName == "SHEdCess" || propertyName == "AddlDuty")
                    {
                        // The sum reads the backing fields directly. For example, with BED 100,
                        // EdCess 2, SHEdCess 1 and AddlDuty 4, TotalAmount becomes 107. Assigning
                        // it raises "TotalAmount", which matches none of these names, and that
                        // ends the chain.
                        TotalAmount = bED + edCess + shEdCess + addlDuty;
                    }
                }
            }
        }

        #endregion
    }
}
