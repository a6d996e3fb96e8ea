/*
 * Holds the header values of one voucher, such as its date, month and year, voucher type,
 * executive, numbering fields and transport details, and reports each change through
 * INotifyPropertyChanged for data binding. Every setter stores its value and then calls
 * FirePropertyChanged with the property's name. FirePropertyChanged also keeps Month, VoucherType
 * and Executive from staying null by swapping in a fresh empty object, which re-enters the setter
 * and raises a second event. Construction reads a date through ListHelper, so creating an instance
 * depends on that call succeeding.
 */
using System;
using System.ComponentModel;
using TalleTor.Constants;
using TalleTor.Helpers;

namespace PrivoLia
{
    public class BRANELORHeaderData : INotifyPropertyChanged
    {
        #region DATA DECLARATION

        /// <summary>
        /// Starts as the local clock time but is overwritten in the constructor, so after
        /// construction it holds the value from ListHelper.GetServerDate until Date is assigned.
        /// </summary>
        private DateTime date = DateTime.Now;
        /// <summary>
        /// Month, VoucherType and Executive start as new empty objects rather than null, and
        /// FirePropertyChanged restores such an object whenever null is assigned to one of them.
        /// </summary>
        private MstType month = new MstType();
        /// <summary>
        /// Defaults to 1900 and is not tied to Date; setting one does not change the other.
        /// </summary>
        private int year = 1900;
        private CommonMstData voucherType = new CommonMstData();
        private CommonMstData executive = new CommonMstData();
        private string broker = string.Empty;
        private string wayBill = string.Empty;
        private string vehicle = string.Empty;
        private string driver = string.Empty;
        private string remarks = string.Empty;
        private string lastVNo = string.Empty;
        private string transactedUser = string.Empty;
        private string voucherSeries = string.Empty;
        private int voucherNo = 0;
        private string voucherSeriesNo = string.Empty;
        private string email = string.Empty;
        private int manualVoucher = 0;
        private long copyVNoTransId = 0;

        #endregion DATA DECLARATION

        #region DATA BINDING

        public int ManualVoucher
        {
            get
            {
                return this.manualVoucher;
            }
            set
            {
                this.manualVoucher = value;
                FirePropertyChanged("ManualVoucher");
            }
        }

        public long CopyVNoTransId
        {
            get
            {
                return this.copyVNoTransId;
            }
            set
            {
                this.copyVNoTransId = value;
                FirePropertyChanged("CopyVNoTransId");
            }
        }
        public string Email
        {
            get
            {
                return this.email;
            }
            set
            {
                this.email = value;
                FirePropertyChanged("Email");
            }
        }
        public string VoucherSeriesNo
        {
            get
            {
                return this.voucherSeriesNo;
            }
            set
            {
                this.voucherSeriesNo = value;
                FirePropertyChanged("VoucherSeriesNo");
            }
        }
        public int VoucherNo
        {
            get
            {
                return this.voucherNo;
            }
            set
            {
                this.voucherNo = value;
                FirePropertyChanged("VoucherNo");
            }
        }
        public string VoucherSeries
        {
            get
            {
                return this.voucherSeries;
            }
            set
            {
                this.voucherSeries = value;
                FirePropertyChanged("VoucherSeries");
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
                FirePropertyChanged("TransactedUser");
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
                FirePropertyChanged("LastVNo");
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
                FirePropertyChanged("Remarks");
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
                FirePropertyChanged("Driver");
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
                FirePropertyChanged("Vehicle");
            }
        }
        public string Waybill
        {
            get
            {
                return this.wayBill;
            }
            set
            {
                this.wayBill = value;
                FirePropertyChanged("Waybill");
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
                FirePropertyChanged("Broker");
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
                FirePropertyChanged("Executive");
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
                FirePropertyChanged("VoucherType");
            }
        }
        public int Year
        {
            get
            {
                return this.year;
            }
            set
            {
                this.year = value;
                FirePropertyChanged("Year");
            }
        }
        public MstType Month
        {
            get
            {
                return this.month;
            }

            set
            {
                this.month = value;
                FirePropertyChanged("Month");
            }
        }

        public DateTime Date
        {
            get
            {
                return this.date;
            }
            set
            {
                this.date = value;
                FirePropertyChanged("Date");
            }
        }

        /// <summary>
        /// Computed on each read from the date field as a four-digit year, two-digit month and
        /// two-digit day separated by dashes, with no time part. It has no setter and no event of
        /// its own; when the date changes, only Date is announced.
        /// </summary>
        public string DateAsString
        {
            get
            {
                return this.date.ToString("yyyy-MM-dd");
            }
        }
        #endregion DATA BINDING

        #region INotify Interface Methords
        /// <summary>
        /// Initialised with an empty handler, so the null check in FirePropertyChanged passes and
        /// the null-replacement logic below runs even when no view is bound.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };
        /// <summary>
        /// Replaces the DateTime.Now initial value with whatever ListHelper.GetServerDate returns.
        /// It assigns the field directly, so no PropertyChanged event is raised during
        /// construction.
        /// </summary>
        public BRANELORHeaderData()
        {
            var helper = new ListHelper();
            var dat = helper.GetServerDate();
            this.date = dat;
        }
        /// <summary>
        /// Raises PropertyChanged for the named property. For Month, VoucherType or Executive, it
        /// then replaces a null value with a new empty instance. A null or empty name raises
        /// nothing.
        /// </summary>
        public void FirePropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {

                    // The event for the new value goes out before the null check, so listeners
                    // first see the null and then get a second event for the replacement.
                    this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    // Worked trace: setting Month to null stores null and raises Month. This
                    // branch then assigns a new MstType through the setter, which calls this
                    // method again and raises Month once more. That nested call finds Month
                    // non-null and stops, so the recursion goes at most one level deep.
                    if (propertyName.Equals("Month"))
                    {
                        if (this.Month == null)
                        {
                            this.Month = new MstType();
                        }
                    }
                    else if (propertyName.Equals("VoucherType"))
                    {
                        if (this.VoucherType == null)
                        {
                            this.VoucherType = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("Executive"))
                    {
                        if (this.Executive == null)
                        {
                            this.Executive = new CommonMstData();
                        }
                    }
                }
            }
        }

        #endregion 
    }
}
