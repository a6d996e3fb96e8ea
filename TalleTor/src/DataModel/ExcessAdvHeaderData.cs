/*
 * Holds a name, a voucher number and a creation date as strings, and raises PropertyChanged
 * whenever any of them is set so bound views can refresh. Each setter stores the value before
 * notifying, so handlers see the new value; it notifies even when the value is unchanged.
 */
using BrivaVio;
using System;

namespace TalleTor.DataModel
{
    /// <summary>
    /// Excess Advance Data
    /// </summary>
    public class ExcessAdvHeaderData : System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Name against which the Invoice is booked
        /// </summary>
        public String MenuItemName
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
        /// Refers to Voucher VchType is 'Excess-Adv'
        /// </summary>
        public String VoucherNo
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

        /// <summary>
        /// Created date in dd/MM/yyyy format
        /// </summary>
        public String CreatedDate
        {
            get
            {
                return createdDate;
            }
            set
            {
                createdDate = value;
                FirePropertyChanges("CreatedDate");
            }
        }

        /// <summary>
        /// The backing fields start as empty strings, so the getters return non-null values until a
        /// setter assigns null.
        /// </summary>
        private String menuItemName = string.Empty;
        private String voucherNo = string.Empty;
        private String createdDate = string.Empty;


        public ExcessAdvHeaderData()
        {

        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises nothing when no handler is subscribed or the name is empty; setters pass literal
        /// names, so renaming a property means updating its string too.
        /// </summary>
        private void FirePropertyChanges(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!String.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
                }
            }
        }

    }
}
