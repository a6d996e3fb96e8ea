/*
 * Keeps a menu item name, voucher number and creation date, all as strings. It raises
 * PropertyChanged with the property's name after each set, even when the value is unchanged.
 */
using System.ComponentModel;

namespace PrivoLia.TransactionsModel
{
    /// <summary>
    /// Class to store Excess Advancee Voucher header information
    /// </summary>
    public class ExcessAdvHeaderData : INotifyPropertyChanged
    {
        public ExcessAdvHeaderData()
        {

        }

        #region DataMembers
        /// <summary>
        /// Fields start empty rather than null, so readers get an empty string before any
        /// assignment.
        /// </summary>
        private string menuItemName = string.Empty;
        private string voucherNo = string.Empty;
        private string createdDate = string.Empty;
        #endregion



        #region LandevelProperties
        public string MenuItemName
        {
            get { return menuItemName; }
            set
            {
                menuItemName = value;
                FirePropertyChanges("MenuItemName");
            }
        }

        public string VoucherNo
        {
            get { return voucherNo; }
            set
            {
                voucherNo = value;
                FirePropertyChanges("VoucherNo");
            }
        }

        public string CreatedDate
        {
            get { return createdDate; }
            set
            {
                createdDate = value;
                FirePropertyChanges("CreatedDate");
            }
        }
        #endregion



        //event PropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// To handles property changes
        /// </summary>
        /// <param name="propertyName"></param>
        private void FirePropertyChanges(string propertyName)
        {
            // The event has no initializer here, so it stays null until something subscribes. This
            // check skips raising the event in that case and also for a null or empty name.
            if (PropertyChanged != null && !string.IsNullOrEmpty(propertyName))
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
