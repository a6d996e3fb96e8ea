/*
 * Holds the strings and amounts describing a single voucher for display binding, with no
 * calculation of its own. Each setter stores the value and raises PropertyChanged through
 * FirePropertyChanges, even when the new value equals the old one.
 */
using System.ComponentModel;

namespace PrivoLia
{
    public class CreditDaysValidationWindowData : INotifyPropertyChanged
    {
        /// <summary>
        /// String fields start empty and the amounts at zero, so a fresh instance binds without
        /// null values.
        /// </summary>
        private string voucherNo = string.Empty;
        private string voucherDate = string.Empty;
        private string remarks = string.Empty;
        private string refBillNo = string.Empty;
        private decimal billValue = 0;
        private decimal balance = 0;
        private string menuItemName = string.Empty;

        public CreditDaysValidationWindowData()
        {
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Private, so change events come only from these setters; nothing is raised when no
        /// handler is attached or the name is empty.
        /// </summary>
        private void FirePropertyChanges(string propertyName)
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
        /// Set and announced like the other fields; nothing in this class reads it.
        /// </summary>
        public string MenuItemName
        {
            get
            {
                return menuItemName;
            }
            set 
            { 
                menuItemName = value;
                FirePropertyChanges("MenuItemName");
            }
        }
        /// <summary>
        /// BillValue and Balance are stored independently; setting one does not adjust the other.
        /// </summary>
        public decimal BillValue
        {
            get
            {
                return billValue;
            }
            set 
            { 
                billValue = value;
                FirePropertyChanges("BillValue");
            }
        }
        public decimal Balance
        {
            get
            {
                return balance;
            }
            set 
            { 
                balance = value;
                FirePropertyChanges("Balance");
            }
        }
        /// <summary>
        /// Kept as text, so no date parsing or formatting happens here.
        /// </summary>
        public string VoucherDate
        {
            get
            {
                return voucherDate;
            }
            set 
            { 
                voucherDate = value;
                FirePropertyChanges("VoucherDate");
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
                FirePropertyChanges("VoucherNo");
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
                FirePropertyChanges("Remarks");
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
                FirePropertyChanges("RefBillNo");
            }
        }
    }
}
