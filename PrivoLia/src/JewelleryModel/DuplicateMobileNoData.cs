/*
 * Holds one editable record of bill reference, customer, contact, card, address, balance, a
 * selection flag and a Party object for data binding. Each property setter stores its value and
 * then calls FirePropertyChanged with that property's name, so any subscribed listener learns
 * which field changed.
 */
using TalleTor.DataModel;
using System.ComponentModel;

namespace PrivoLia.JewelleryModel
{
    public class DuplicateMobileNoData : INotifyPropertyChanged
    {
        #region Constructor

        public DuplicateMobileNoData()
        {
        }

        #endregion Constructor

        #region Members

        /// <summary>
        /// String fields start as empty strings rather than null, so a listener reading the object
        /// before any assignment gets "".
        /// </summary>
        private string refBillNo = string.Empty;

        public string RefBillNo
        {
            get { return refBillNo; }
            // The notification is raised on every assignment, even when the new value equals the
            // old one, because the setter does no comparison.
            set { refBillNo = value; FirePropertyChanged("RefBillNo"); }
        }

        /// <summary>
        /// Party starts as a new instance, so reading it before assignment returns an object rather
        /// than null; a null set later is stored as is.
        /// </summary>
        private ItemMstData party = new ItemMstData();

        public ItemMstData Party
        {
            get { return party; }
            set { party = value; FirePropertyChanged("Party"); }
        }

        private bool select = false;

        public bool Select
        {
            get { return select; }
            set { select = value; FirePropertyChanged("Select"); }
        }

        private string email = string.Empty;

        public string Email
        {
            get { return email; }
            set { email = value; FirePropertyChanged("Email"); }
        }

        private string mobileNo = string.Empty;

        public string MobileNo
        {
            get { return mobileNo; }
            set { mobileNo = value; FirePropertyChanged("MobileNo"); }
        }

        private string customer = string.Empty;

        public string Customer
        {
            get { return customer; }
            set { customer = value; FirePropertyChanged("Customer"); }
        }

        private string cardNo = string.Empty;

        public string CardNo
        {
            get { return cardNo; }
            set { cardNo = value; FirePropertyChanged("CardNo"); }
        }

        private string address1 = string.Empty;

        public string Address1
        {
            get { return address1; }
            set { address1 = value; FirePropertyChanged("Address1"); }
        }

        private string address2 = string.Empty;

        public string Address2
        {
            get { return address2; }
            set { address2 = value; FirePropertyChanged("Address2"); }
        }

        private string address3 = string.Empty;

        public string Address3
        {
            get { return address3; }
            set { address3 = value; FirePropertyChanged("Address3"); }
        }

        private decimal balance = 0;

        public decimal Balance
        {
            get { return balance; }
            set { balance = value; FirePropertyChanged("Balance"); }
        }

        #endregion Members

        #region Events

        /// <summary>
        /// Stays null until a handler subscribes, which FirePropertyChanged checks before raising.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion Events

        #region Private Functions

        /// <summary>
        /// Raises nothing when there are no subscribers or the name is null or empty. Names are
        /// passed as literal strings, so renaming a property means changing its string to match,
        /// since listeners compare these names.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }

        #endregion Private Functions
    }
}
