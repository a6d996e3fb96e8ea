/*
 * Holds one report line: a date range, a particulars text with a decimal amount and a separate
 * amount string, a date, voucher number, settle mode, room number, a bold flag and a cash-account
 * selection. RoomNo, CashAccount, IsBold, FromDate and ToDate notify through FireProperyChanged;
 * the other setters store their value silently. FromDateAsyyyyMMdd and ToDateAsyyyyMMdd are
 * read-only and give the range as yyyy-MM-dd text.
 */
using System;
using System.ComponentModel;

using TalleTor;
using TalleTor.Constants;

namespace PrivoLia
{
    public class HotelDayEndCollectionReportData : INotifyPropertyChanged
    {
        #region Members
        /// <summary>
        /// Both dates default to DateTime.Now at construction, in local time and including the time
        /// of day, so a new object spans from and to the moment it was created.
        /// </summary>
        private DateTime fromDate = DateTime.Now;
        private DateTime toDate = DateTime.Now;
        private String particulars = String.Empty;
        private decimal amount = 0.0M;
        /// <summary>
        /// Kept apart from amount; setting Amount does not refresh this text, so the two can
        /// differ.
        /// </summary>
        private String amountAsString = String.Empty;
        private String date = String.Empty;
        private String voucherNo = String.Empty;
        private String settleMode = String.Empty;
        private Boolean isBold = false;
        private CommonMstData cashAccount = new CommonMstData();
        private String roomNo = String.Empty;
        #endregion

        public String RoomNo
        {
            get
            {
                return roomNo;
            }
            set
            {
                roomNo = value;
                FireProperyChanged("RoomNo");
            }
        }
        public CommonMstData CashAccount
        {
            get
            {
                return cashAccount;
            }
            set
            {
                cashAccount = value;
                FireProperyChanged("CashAccount");
            }
        }
        public Boolean IsBold
        {
            get
            {
                return isBold;
            }
            set
            {
                isBold = value;
                FireProperyChanged("IsBold");
            }
        }
        public String SettleMode
        {
            get
            {
                return settleMode;
            }
            set
            {
                settleMode = value;
            }
        }
        public String Date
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
        public String VoucherNo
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

        public decimal Amount
        {
            get
            {
                return amount;
            }
            set
            {
                amount = value;
            }
        }
        public String AmountAsString
        {
            get
            {
                return amountAsString;
            }
            set
            {
                amountAsString = value;
            }
        }
        public String Particulars
        {
            get
            {
                return particulars;
            }
            set
            {
                particulars = value;
            }
        }
        /// <summary>
        /// Formats with the custom pattern yyyy-MM-dd under the current culture, dropping the time.
        /// The text is built on each read, and changing FromDate raises an event only for FromDate,
        /// not for this property.
        /// </summary>
        public String FromDateAsyyyyMMdd
        {
            get
            {
                return fromDate.ToString("yyyy-MM-dd");
            }
        }
        public String ToDateAsyyyyMMdd
        {
            get
            {
                return toDate.ToString("yyyy-MM-dd");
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

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises the event when a handler is attached and the name is non-empty. For CashAccount
        /// only, it then turns a null into a new CommonMstData through the setter, which produces a
        /// second event.
        /// </summary>
        private void FireProperyChanged(String propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!String.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    switch (propertyName)
                    {
                        case "CashAccount":
                            if (CashAccount == null)
                                CashAccount = new CommonMstData();
                            break;
                    }
                }
            }
        }
    }
}
