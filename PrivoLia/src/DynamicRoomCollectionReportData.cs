/*
 * Holds one record of a room collection report together with the from/to date range it was drawn
 * for. Each value is a property backed by a private field that defaults to a blank string, zero or
 * the current time. Most setters raise PropertyChanged through one private helper so bound views
 * refresh, while some only store the value. Amounts, rates and taxes are independent decimals:
 * nothing here derives one from another, so whoever fills an instance must keep totals consistent.
 * No setter checks its input, so null strings and negative amounts are stored as given.
 */
using System;
using System.ComponentModel;

namespace PrivoLia
{
    /// <summary>
    /// Implements INotifyPropertyChanged so instances can be data-bound. Each notifying setter
    /// passes its own property name as a literal string, which must match the property name exactly
    /// or a bound control will not refresh.
    /// </summary>
    public class DynamicRoomCollectionReportData : INotifyPropertyChanged
    {
        /// <summary>
        /// Initialised per instance from the local clock, time of day included, so a new object
        /// defaults to a range from and to the moment it was built. The two fields read the clock
        /// separately and may differ slightly.
        /// </summary>
        private DateTime fromDate = DateTime.Now;
        public DateTime FromDate
        {
            get
            {
                return fromDate;
            }
            set
            {
                // Stored without comparing to the old value, so assigning the same date again
                // still raises a notification.
                fromDate = value;
                FirePropertyChanged("FromDate");
            }
        }
        /// <summary>
        /// Derived on every read from FromDate as a four-digit year, two-digit month and two-digit
        /// day joined by hyphens, dropping the time part, using the current culture's calendar.
        /// Setting FromDate notifies only "FromDate", so a binding to this string is not told to
        /// re-read it.
        /// </summary>
        public string FromDateAsyyyyMMdd { get { return FromDate.ToString("yyyy-MM-dd"); } }


        private DateTime toDate = DateTime.Now;
        public DateTime ToDate
        {
            get
            {
                return toDate;
            }
            set
            {
                toDate = value;
                FirePropertyChanged("ToDate");
            }
        }
        /// <summary>
        /// Same derivation as FromDateAsyyyyMMdd but for ToDate. Nothing enforces that ToDate is on
        /// or after FromDate, so a reversed range passes through unchanged.
        /// </summary>
        public string ToDateAsyyyyMMdd { get { return ToDate.ToString("yyyy-MM-dd"); } }

        /// <summary>
        /// Kept as text rather than DateTime, so its format is whatever the caller supplies. Its
        /// setter raises no notification, so a change made after binding shows only when the view
        /// re-reads it.
        /// </summary>
        private string date = string.Empty;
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

        private string priceList = string.Empty;
        public string PriceList
        {
            get
            {
                return priceList;
            }
            set
            {
                priceList = value;
                FirePropertyChanged("PriceList");
            }
        }

        /// <summary>
        /// VoucherNo, Branch, CustomerName, CheckInDate, CheckInTime, Remarks, Time, MenuItemId,
        /// ServicesAmount and CompanyGST also store without raising PropertyChanged.
        /// </summary>
        private string voucherNo = string.Empty;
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

        private string checkInVNo = string.Empty;
        public string CheckInVNo
        {
            get
            {
                return checkInVNo;
            }
            set
            {
                checkInVNo = value;
                FirePropertyChanged("CheckInVNo");
            }
        }

        private string branch = string.Empty;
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

        private string room = string.Empty;
        public string Room
        {
            get
            {
                return room;
            }
            set
            {
                room = value;
                FirePropertyChanged("Room");
            }
        }

        private string roomType = string.Empty;
        public string RoomType
        {
            get
            {
                return roomType;
            }
            set
            {
                roomType = value;
                FirePropertyChanged("RoomType");
            }
        }

        private string customerName = string.Empty;
        public string CustomerName
        {
            get
            {
                return customerName;
            }
            set
            {
                customerName = value;
            }
        }

        private string company = string.Empty;
        public string Company
        {
            get
            {
                return company;
            }
            set
            {
                company = value;
                FirePropertyChanged("Company");
            }
        }

        /// <summary>
        /// Check-in date and time are separate strings and are never combined. Sorting them as text
        /// goes character by character, so "10:00" comes before "9:00".
        /// </summary>
        private string checkInDate = string.Empty;
        public string CheckInDate
        {
            get
            {
                return checkInDate;
            }
            set
            {
                checkInDate = value;
            }
        }

        private string checkInTime = string.Empty;
        public string CheckInTime
        {
            get
            {
                return checkInTime;
            }
            set
            {
                checkInTime = value;
            }
        }

        private string mobile = string.Empty;
        public string Mobile
        {
            get
            {
                return mobile;
            }
            set
            {
                mobile = value;
                FirePropertyChanged("Mobile");
            }
        }

        /// <summary>
        /// Amounts start at 0.00M, a decimal with scale two, so an unset amount formats as "0.00"
        /// rather than "0".
        /// </summary>
        private decimal roomRent = 0.00M;
        public decimal RoomRent
        {
            get
            {
                return roomRent;
            }
            set
            {
                roomRent = value;
                FirePropertyChanged("RoomRent");
            }
        }

        private decimal billValue = 0.00M;
        public decimal BillValue
        {
            get
            {
                return billValue;
            }
            set
            {
                billValue = value;
                FirePropertyChanged("BillValue");
            }
        }

        private string cashAccount = string.Empty;
        public string CashAccount
        {
            get
            {
                return cashAccount;
            }
            set
            {
                cashAccount = value;
                FirePropertyChanged("CashAccount");
            }
        }

        private string cardAccount = string.Empty;
        public string CardAccount
        {
            get
            {
                return cardAccount;
            }
            set
            {
                cardAccount = value;
                FirePropertyChanged("CardAccount");
            }
        }

        /// <summary>
        /// Cash and Card are not summed into PaidAmount or any other field. For example, Cash
        /// 1500.00 and Card 500.00 leave PaidAmount at 0.00 if it was never assigned.
        /// </summary>
        private decimal cash = 0.00M;
        public decimal Cash
        {
            get
            {
                return cash;
            }
            set
            {
                cash = value;
                FirePropertyChanged("Cash");
            }
        }

        private decimal card = 0.00M;
        public decimal Card
        {
            get
            {
                return card;
            }
            set
            {
                card = value;
                FirePropertyChanged("Card");
            }
        }

        private string userName = string.Empty;
        public string UserName
        {
            get
            {
                return userName;
            }
            set
            {
                userName = value;
                FirePropertyChanged("UserName");
            }
        }

        private decimal paidAmount = 0.00M;
        public decimal PaidAmount
        {
            get
            {
                return paidAmount;
            }
            set
            {
                paidAmount = value;
                FirePropertyChanged("PaidAmount");
            }
        }

        private decimal refund = 0.00M;
        public decimal Refund
        {
            get
            {
                return refund;
            }
            set
            {
                refund = value;
                FirePropertyChanged("Refund");
            }
        }

        /// <summary>
        /// Stored, not calculated. With PaidAmount 2000.00 and Refund 300.00, NetCash stays 0.00
        /// until the caller assigns a value such as 1700.00.
        /// </summary>
        private decimal netCash = 0.00M;
        public decimal NetCash
        {
            get
            {
                return netCash;
            }
            set
            {
                netCash = value;
                FirePropertyChanged("NetCash");
            }
        }

        private string remarks = string.Empty;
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

        /// <summary>
        /// Charges and Deductions are standalone and do not adjust BillValue or NetCash when set.
        /// </summary>
        private decimal charges = 0.00M;
        public decimal Charges
        {
            get
            {
                return charges;
            }
            set
            {
                charges = value;
                FirePropertyChanged("Charges");
            }
        }

        private decimal deductions = 0.00M;
        public decimal Deductions
        {
            get
            {
                return deductions;
            }
            set
            {
                deductions = value;
                FirePropertyChanged("Deductions");
            }
        }

        /// <summary>
        /// The five formula strings are stored verbatim and only raise notifications; nothing in
        /// the class parses or evaluates them.
        /// </summary>
        private string formula1 = string.Empty;
        public string Formula1
        {
            get
            {
                return formula1;
            }
            set
            {
                formula1 = value;
                FirePropertyChanged("Formula1");
            }
        }

        private string formula2 = string.Empty;
        public string Formula2
        {
            get
            {
                return formula2;
            }
            set
            {
                formula2 = value;
                FirePropertyChanged("Formula2");
            }
        }

        private string formula3 = string.Empty;
        public string Formula3
        {
            get
            {
                return formula3;
            }
            set
            {
                formula3 = value;
                FirePropertyChanged("Formula3");
            }
        }

        private string formula4 = string.Empty;
        public string Formula4
        {
            get
            {
                return formula4;
            }
            set
            {
                formula4 = value;
                FirePropertyChanged("Formula4");
            }
        }

        private string formula5 = string.Empty;
        public string Formula5
        {
            get
            {
                return formula5;
            }
            set
            {
                formula5 = value;
                FirePropertyChanged("Formula5");
            }
        }

        private string time = string.Empty;
        public string Time
        {
            get
            {
                return time;
            }
            set
            {
                time = value;
            }
        }

        /// <summary>
        /// Defaults to 0, so this class alone cannot tell a zero id from one that was never set.
        /// </summary>
        private int menuItemId = 0;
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

        private decimal servicesAmount = 0.00M;
        public decimal ServicesAmount
        {
            get
            {
                return servicesAmount;
            }
            set
            {
                servicesAmount = value;
            }
        }

        private string companyGST = string.Empty;
        public string CompanyGST
        {
            get
            {
                return companyGST;
            }
            set
            {
                companyGST = value;
            }
        }

        /// <summary>
        /// STRate, STPerDay and ST are independent. Setting STRate to 12.00 and RoomRent to 1000.00
        /// leaves STPerDay and ST at 0.00 until they are assigned.
        /// </summary>
        private decimal stRate = 0.00M;
        public decimal STRate
        {
            get
            {
                return stRate;
            }
            set
            {
                stRate = value;
                FirePropertyChanged("STRate");
            }
        }

        private decimal stPerDay = 0.00M;
        public decimal STPerDay
        {
            get
            {
                return stPerDay;
            }
            set
            {
                stPerDay = value;
                FirePropertyChanged("STPerDay");
            }
        }

        private decimal st = 0.00M;
        public decimal ST
        {
            get
            {
                return st;
            }
            set
            {
                st = value;
                FirePropertyChanged("ST");
            }
        }

        /// <summary>
        /// Luxury tax rate, per-day amount and total follow the same pattern as the ST trio: each
        /// is set separately and none is computed from RoomRent.
        /// </summary>
        private decimal luxuryTaxRate = 0.00M;
        public decimal LuxuryTaxRate
        {
            get
            {
                return luxuryTaxRate;
            }
            set
            {
                luxuryTaxRate = value;
                FirePropertyChanged("LuxuryTaxRate");
            }
        }

        private decimal luxuryTaxPerDay = 0.00M;
        public decimal LuxuryTaxPerDay
        {
            get
            {
                return luxuryTaxPerDay;
            }
            set
            {
                luxuryTaxPerDay = value;
                FirePropertyChanged("LuxuryTaxPerDay");
            }
        }

        private decimal luxuryTax = 0.00M;
        public decimal LuxuryTax
        {
            get
            {
                return luxuryTax;
            }
            set
            {
                luxuryTax = value;
                FirePropertyChanged("LuxuryTax");
            }
        }

        /// <summary>
        /// Null until a listener subscribes. Each notifying setter fires after updating its field,
        /// so handlers reading the property see the new value.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises PropertyChanged for a single named property on this instance and does nothing
        /// when no handler is attached.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                // Null or empty names are dropped, because an empty name conventionally tells
                // bound views that every property changed. This helper therefore cannot signal a
                // full refresh.
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }
    }
}
