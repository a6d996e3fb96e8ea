/*
 * Holds the inputs and one row of values for a report, and tells bound listeners when some of them
 * change. Menu item id, transaction id, the from/to dates and five formula strings each raise
 * PropertyChanged through FireProperyChanged after storing their value. The created and cancelled
 * details and the reference bill fields are plain stored strings that raise nothing. Two read-only
 * properties render the dates as text. No setter checks its input, and FromDate is never checked
 * against ToDate.
 */
using System;
using System.ComponentModel;

namespace PrivoLia
{
    /// <summary>
    /// Implements INotifyPropertyChanged so UI bindings can refresh the properties whose setters
    /// call FireProperyChanged.
    /// </summary>
    public class CancelTransactionsReportData : INotifyPropertyChanged
    {
        public int MenuItemId
        {
            get
            {
                return menuItemId;
            }
            set
            {
                menuItemId = value;
                // Assigns first and then notifies, so a handler that reads MenuItemId sees the new
                // value. The event fires even when the value did not change.
                FireProperyChanged("MenuItemId");
            }
        }
        public string TransId
        {
            get
            {
                return transId;
            }
            set
            {
                transId = value;
                FireProperyChanged("TransId");
            }
        }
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
        /// Derived on each read from FromDate as a four-digit year, two-digit month and two-digit
        /// day joined by hyphens. The time of day is dropped. No notification is raised under this
        /// name when FromDate changes, so a view bound to it refreshes only when it reads the value
        /// again.
        /// </summary>
        public string FromDateAsyyyyMMdd
        {
            get
            {
                return FromDate.ToString("yyyy-MM-dd");
            }
        }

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
        /// <summary>
        /// Same derivation as FromDateAsyyyyMMdd, applied to ToDate, and it likewise raises no
        /// notification of its own.
        /// </summary>
        public string ToDateAsyyyyMMdd
        {
            get
            {
                return ToDate.ToString("yyyy-MM-dd");
            }
        }
        /// <summary>
        /// Both ends of the range default to the local time at construction, including the time of
        /// day. A fresh instance therefore covers a single day until a caller sets other dates.
        /// </summary>
        DateTime fromDate = DateTime.Now;
        DateTime toDate = DateTime.Now;
        /// <summary>
        /// String fields start as empty strings rather than null. A setter can still store null,
        /// because none of them checks its value.
        /// </summary>
        string transactionName = string.Empty;
        string cancelledVNo = string.Empty;
        string createdUser = string.Empty;
        string createdDate = string.Empty;
        string createdTime = string.Empty;
        string cancelledUser = string.Empty;
        string cancelledDate = string.Empty;
        string cancelledTime = string.Empty;
        string refBillNo = string.Empty;
        string refBillDate = string.Empty;
        string transId = string.Empty;
        int menuItemId = 0;
        /// <summary>
        /// This setter and the others down to RefBillDate only store the value and raise no
        /// PropertyChanged, so a bound view will not show later changes on its own.
        /// </summary>
        public string TransactionName
        {
            get
            {
                return transactionName;
            }
            set
            {
                transactionName = value;
            }
        }
        public string CancelledVNo
        {
            get
            {
                return cancelledVNo;
            }
            set
            {
                cancelledVNo = value;
            }
        }
        public string CreatedUser
        {
            get
            {
                return createdUser;
            }
            set
            {
                createdUser = value;
            }
        }
        public string CreatedDate
        {
            get
            {
                return createdDate;
            }
            set
            {
                createdDate = value;
            }
        }
        public string CreatedTime
        {
            get
            {
                return createdTime;
            }
            set
            {
                createdTime = value;
            }
        }
        public string CancelledUser
        {
            get
            {
                return cancelledUser;
            }
            set
            {
                cancelledUser = value;
            }
        }
        public string CancelledDate
        {
            get
            {
                return cancelledDate;
            }
            set
            {
                cancelledDate = value;
            }
        }
        public string CancelledTime
        {
            get
            {
                return cancelledTime;
            }
            set
            {
                cancelledTime = value;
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

        string formula1 = string.Empty;
        string formula2 = string.Empty;
        string formula3 = string.Empty;
        string formula4 = string.Empty;
        string formula5 = string.Empty;


        /// <summary>
        /// Each Formula setter follows the same pattern: store the value, then notify under the
        /// property's exact name.
        /// </summary>
        public string Formula1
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
        public string Formula2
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
        public string Formula3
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
        public string Formula4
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
        public string Formula5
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

        /// <summary>
        /// Does nothing when no handler is subscribed or when the name is null or empty. Otherwise
        /// it invokes every subscribed handler synchronously on the caller's thread, with this
        /// instance as the sender.
        /// </summary>
        private void FireProperyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }

        /// <summary>
        /// Field-like event. Subscribers are held until they unsubscribe.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
    }
}
