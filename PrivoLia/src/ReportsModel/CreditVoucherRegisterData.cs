/*
 * Holds one row of a credit-voucher register report, plus its date filters, as a bindable object.
 * Every property setter stores the value and then raises PropertyChanged through
 * FirePropertyChanged. No setter checks whether the value has actually changed. RefundCV is the
 * only property the helper guards: when it is set to null, the helper puts a fresh MstType back,
 * so anyone reading it after the setter returns sees a non-null object.
 */
using TalleTor.Constants;
using System;
using System.ComponentModel;

namespace PrivoLia.ReportsModel
{
    public class CreditVoucherRegisterData : INotifyPropertyChanged
    {
        /// <summary>
        /// Starting the event with an empty handler keeps it non-null, so FirePropertyChanged's
        /// null check passes even before a view subscribes, and the RefundCV null replacement
        /// always runs.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = (c, g) => { };

        /// <summary>
        /// Each date field takes the clock time when the instance is built; the three reads are
        /// separate calls, so the values may differ by a few ticks.
        /// </summary>
        private DateTime asAtDate =DateTime.Now;
        private DateTime fromDate = DateTime.Now;
        private DateTime toDate = DateTime.Now;
        /// <summary>
        /// Date is kept as text, apart from the DateTime filters; nothing here parses or formats
        /// it.
        /// </summary>
        private string date = string.Empty;
        private string voucherNo = string.Empty;
        private string partyName = string.Empty;
        private decimal billValue = 0;
        private decimal cVValue = 0;
        private decimal consumedValue =0;
        private string consumedBills =string.Empty;
        /// <summary>
        /// Starts as a new MstType rather than null, the same state FirePropertyChanged restores
        /// when null is assigned.
        /// </summary>
        private MstType refundCV = new MstType();
        private decimal refund =0;
        private string status = string.Empty;

        public DateTime AsAtDate
        {
            get
            {
                return asAtDate;
            }
            set
            {
                asAtDate = value;

                FirePropertyChanged("AsAtDate");
            }
        }

        public DateTime FromDate
        {
            get { return fromDate; }
            set
            {
                fromDate = value;

                FirePropertyChanged("FromDate");
            }
        }
        public DateTime ToDate
        {
            get { return toDate; }
            set
            {
                toDate = value;

                FirePropertyChanged("ToDate");
            }
        }
        public string Date
        {
            get { return date; }
            set
            {
                date = value;

                FirePropertyChanged("Date");
            }
        }
        public string VoucherNo
        {
            get { return voucherNo; }
            set
            {
                voucherNo = value;

                FirePropertyChanged("VoucherNo");
            }
        }
        public string PartyName
        {
            get { return partyName; }
            set
            {
                partyName = value;

                FirePropertyChanged("PartyName");
            }
        }
        public decimal BillValue 
        {
            get { return billValue; }
            set
            {
                billValue = value;

                FirePropertyChanged("BillValue");
            }
        }

        public decimal CVValue
        {
            get { return cVValue; }
            set
            {
                cVValue = value;

                FirePropertyChanged("CVValue");
            }
        }

        public decimal ConsumedValue
        {
            get { return consumedValue; }
            set
            {
                consumedValue = value;

                FirePropertyChanged("ConsumedValue");
            }
        }

        public string ConsumedBills
        {
            get
            {
                return consumedBills;
            }
            set
            {
                consumedBills = value;

                FirePropertyChanged("ConsumedBills");
            }
        }

        public MstType RefundCV
        {
            get
            {
                return refundCV;
            }
            set
            {
                refundCV = value;

                FirePropertyChanged("RefundCV");
            }
        }

        public decimal Refund
        {
            get { return refund; }
            set
            {
                refund = value;

                FirePropertyChanged("Refund");
            }
        }

        public string Status
        {
            get
            {
                return status;
            }
            set
            {
                status = value;

                FirePropertyChanged("Status");
            }
        }

        /// <summary>
        /// Raises the event for the named property and skips null or empty names. For RefundCV the
        /// null check runs after the handlers. Setting RefundCV to null first notifies with the
        /// value still null, then assigns a new MstType through the setter. That setter re-enters
        /// here and notifies a second time, and this pass finds a non-null value and stops. One
        /// null assignment therefore yields two RefundCV notifications, and only the second carries
        /// an object.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this,
                                new PropertyChangedEventArgs(propertyName));
                    if (propertyName=="RefundCV")
                    {
                        if (RefundCV==null )
                        {
                            RefundCV = new MstType();
                        }
                    }
                }
             }
        }
        
    }
}
