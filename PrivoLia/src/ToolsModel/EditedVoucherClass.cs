/*
 * Bindable holder for voucher-related values: strings for ids, user, transaction type, date, time,
 * series and number, three bool flags and three CommonMstData lookups. Every setter stores the raw
 * value and then calls FirePropertyChanged. That method notifies listeners and, for NewUserName
 * and Menu only, puts back a fresh CommonMstData when null was assigned. No setter checks or
 * converts its input, and none compares old and new values, so assigning an unchanged value still
 * raises the event.
 */
using TalleTor.Constants;
using System;
using System.ComponentModel;

namespace PrivoLia.ToolsModel
{
    public class EditedVoucherClass : INotifyPropertyChanged
    {
        #region > Variables
        /// <summary>
        /// All string fields start as string.Empty rather than null, so a fresh object reads as
        /// empty text; a null assigned through a setter is kept as is.
        /// </summary>
        private string entityid = string.Empty;
        private string user = string.Empty;
        private string transactiontype = string.Empty;
        private string date = string.Empty;
        private string time = string.Empty;
        private string menuItemId = string.Empty;
        private string voucherSeries = string.Empty;
        private string voucherNo = string.Empty;
        private string menuitemname = string.Empty;
        private bool check = false;
        private string transid = string.Empty;
        private bool select = false;
        private string module = string.Empty;
        /// <summary>
        /// The three lookup objects start non-null. If later set to null, only NewUserName and Menu
        /// are re-created; UserName keeps the null.
        /// </summary>
        private CommonMstData newUserName = new CommonMstData();
        private CommonMstData menu = new CommonMstData();
        private CommonMstData userName = new CommonMstData();
        /// <summary>
        /// VS and VoucherSerial are separate fields with no code tying them together, as are
        /// VoucherSeries and VoucherNo; setting one leaves the others unchanged.
        /// </summary>
        private string vS = string.Empty;
        private string voucherSerial = string.Empty;
        private bool itIsLastRow = false;
        #endregion

        #region [ Public Property ]

        public string VoucherSerial
        {
            get { return voucherSerial; }
            set
            {
                voucherSerial = value;
                FirePropertyChanged("VoucherSerial");
            }
        }

        public string VS
        {
            get { return vS; }
            set
            {
                vS = value;
                FirePropertyChanged("VS");
            }
        }

        public CommonMstData UserName
        {
            get { return userName; }
            set
            {
                userName = value;
                FirePropertyChanged("UserName");
            }
        }

        public CommonMstData Menu
        {
            get { return menu; }
            set
            {
                menu = value;
                FirePropertyChanged("Menu");
            }
        }

        public CommonMstData NewUserName
        {
            get { return newUserName; }
            set
            {
                newUserName = value;
                FirePropertyChanged("NewUserName");
            }
        }

        /// <summary>
        /// Nothing here derives this flag from other values; it holds whatever the caller assigns.
        /// </summary>
        public bool ItIsLastRow
        {
            get { return itIsLastRow; }
            set
            {
                itIsLastRow = value;
                FirePropertyChanged("ItIsLastRow");
            }
        }

        public string Module
        {
            get { return module; }
            set
            {
                module = value;
                FirePropertyChanged("Module");
            }
        }

        public bool Select
        {
            get { return select; }
            set
            {
                select = value;
                FirePropertyChanged("Select");
            }
        }

        public string TransId
        {
            get { return transid; }
            set
            {
                transid = value;
                FirePropertyChanged("TransId");
            }
        }

        public string EntityId
        {
            get { return entityid; }
            set
            {
                entityid = value;
                FirePropertyChanged("EntityId");
            }
        }

        public bool Check
        {
            get { return check; }
            set
            {
                check = value;
                FirePropertyChanged("Check");
            }
        }

        public string MenuItemName
        {
            get { return menuitemname; }
            set
            {
                menuitemname = value;
                FirePropertyChanged("MenuItemName");
            }
        }

        public string VoucherSeries
        {
            get { return voucherSeries; }
            set
            {
                voucherSeries = value;
                FirePropertyChanged("VoucherSeries");
            }
        }

        public string MenuItemId
        {
            get { return menuItemId; }
            set
            {
                menuItemId = value;
                FirePropertyChanged("MenuItemId");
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

        public string User
        {
            get { return user; }
            set
            {
                user = value;
                FirePropertyChanged("User");
            }
        }

        public string TransactionType
        {
            get { return transactiontype; }
            set
            {
                transactiontype = value;
                FirePropertyChanged("TransactionType");
            }
        }

        /// <summary>
        /// Date and Time are held as text and never parsed here, so any format the caller supplies
        /// is stored and returned unchanged.
        /// </summary>
        public string Date
        {
            get { return date; }
            set
            {
                date = value;
                FirePropertyChanged("Date");
            }
        }

        public string Time
        {
            get { return time; }
            set
            {
                time = value;
                FirePropertyChanged("Time");
            }
        }
        #endregion

        #region [ PropertyChanged ]
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Does nothing when no handler is attached or the name is empty. The null checks for
        /// NewUserName and Menu run after the event, and the Equals calls cannot meet a null name
        /// because IsNullOrEmpty is tested first.
        /// </summary>
        private void FirePropertyChanged(string PropertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(PropertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(PropertyName));
                    // Assigning the replacement goes back through the setter, raising a second
                    // event for the same name with the new object; that second pass sees a
                    // non-null value and stops.
                    if (PropertyName.Equals("NewUserName")) { if (NewUserName == null) { NewUserName = new CommonMstData(); } }
                    else if (PropertyName.Equals("Menu")) { if (Menu == null) { Menu = new CommonMstData(); } }
                }
            }
        }
        #endregion
    }
}
