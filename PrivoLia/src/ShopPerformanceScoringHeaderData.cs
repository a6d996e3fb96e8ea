/*
 * Holds the header of a scoring voucher for data binding: date, branch party, remarks, voucher
 * series and number, and a party e-mail, with each setter raising PropertyChanged. The date starts
 * at the moment the object is built, and read-only properties format it as text in fixed patterns.
 * After notifying, FirePropertyChanged also replaces a null Branch with an empty PartyMstData, but
 * only when a listener is attached. Code that reads Branch on an unbound instance must therefore
 * still allow for null.
 */
using TalleTor.Constants;
using System;
using System.ComponentModel;

namespace PrivoLia
{
    public class ShopPerformanceScoringHeaderData : INotifyPropertyChanged
    {
        private string lastVNo = string.Empty;
        /// <summary>
        /// DateTime.Now is read at construction, so a new header carries the local date and time of
        /// its creation, including the time part, until Date is assigned.
        /// </summary>
        private DateTime date = DateTime.Now;
        /// <summary>
        /// Branch starts as an empty party object rather than null, so bindings to its members have
        /// something to read on a new header.
        /// </summary>
        private PartyMstData branch = new PartyMstData();
        private string remarks = string.Empty;
        private int manualVoucher = 0;
        /// <summary>
        /// The voucher fields are independent: setting VoucherSeries or VoucherNo does not rebuild
        /// VoucherSeriesNo, which callers assign themselves.
        /// </summary>
        private string voucherSeries = string.Empty;
        private int voucherNo = 0;
        private string voucherSeriesNo = string.Empty;

        private string partyEmail = string.Empty;

        public DateTime Date
        {
            get
            {
                return date;
            }

            set
            {
                date = value;
                FirePropertyChanged("Date");
            }
        }

        public PartyMstData Branch
        {
            get
            {
                return branch;
            }

            set
            {
                branch = value;
                FirePropertyChanged("Branch");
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
                FirePropertyChanged("Remarks");
            }
        }

        public string LastVNo
        {
            get
            {
                return lastVNo;
            }

            set
            {
                lastVNo = value;
                FirePropertyChanged("LastVNo");
            }
        }

        public int ManualVoucher
        {
            get
            {
                return manualVoucher;
            }

            set
            {
                manualVoucher = value;
                FirePropertyChanged("ManualVoucher");
            }
        }

        /// <summary>
        /// The formatted date properties raise no notification of their own, so a view bound to
        /// them does not refresh when Date changes. For the 5th day of the 3rd month, DateAsString
        /// and DateAsyyyyMMdd both give year-03-05, DateAsddMMyyyy gives 05-03-year and
        /// DateAsMMddyyyy gives 03-05-year.
        /// </summary>
        public string DateAsString
        {
            get
            {
                return date.ToString("yyyy-MM-dd");
            }
        }

        public string DateAsddMMyyyy
        {
            get
            {
                return date.ToString("dd-MM-yyyy");
            }
        }

        public string DateAsMMddyyyy
        {
            get
            {
                return date.ToString("MM-dd-yyyy");
            }
        }

        public string DateAsyyyyMMdd
        {
            get
            {
                return date.ToString("yyyy-MM-dd");
            }
        }

        public string VoucherSeriesNo
        {
            get
            {
                return voucherSeriesNo;
            }

            set
            {
                voucherSeriesNo = value;
                FirePropertyChanged("VoucherSeriesNo");
            }
        }

        public int VoucherNo
        {
            get
            {
                return voucherNo;
            }

            set
            {
                voucherNo = value;
                FirePropertyChanged("VoucherNo");
            }
        }

        public string VoucherSeries
        {
            get
            {
                return voucherSeries;
            }

            set
            {
                voucherSeries = value;
                FirePropertyChanged("VoucherSeries");
            }
        }

        public string PartyEmail
        {
            get
            {
                return partyEmail;
            }

            set
            {
                partyEmail = value;
                FirePropertyChanged("PartyEmail");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!String.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    // After listeners see the change, a null Branch is swapped for a new
                    // PartyMstData. That assignment re-enters this method with Branch now
                    // non-null. Listeners therefore get a second Branch notification carrying the
                    // empty object, and the recursion stops there.
                    if(propertyName == "Branch")
                    {
                        if (Branch == null)
                        {
                            Branch = new PartyMstData();
                        }
                    }
                }
            }
        }
    }
}
