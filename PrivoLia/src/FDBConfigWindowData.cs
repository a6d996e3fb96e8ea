/*
 * Holds two account selections plus error and tooltip text for a configuration window, and every
 * setter raises PropertyChanged so bound controls can refresh. When CustomerAccount or CashAccount
 * is set to null while a listener is attached, the notify helper swaps in a new CommonMstData.
 * That swap goes back through the setter and fires a second notification.
 */
using TalleTor.Constants;
using System.ComponentModel;

namespace PrivoLia
{
    public  class FDBConfigWindowData :INotifyPropertyChanged
    {
        /// <summary>
        /// Both account fields start as new instances, so a read returns an object until a caller
        /// assigns null.
        /// </summary>
        CommonMstData customerAccount = new CommonMstData();
        CommonMstData cashAccount = new CommonMstData();
        string errorLabel = string.Empty;
        string tooltip = string.Empty;
        public CommonMstData CustomerAccount
        {
            get { return customerAccount; }
            set
            {
                customerAccount = value;
                FirePropertyChanged("CustomerAccount");
            }
        }
        public CommonMstData CashAccount
        {
            get { return cashAccount; }
            set
            {
                cashAccount = value;
                FirePropertyChanged("CashAccount");
            }
        }

        public string ErrorLabel
        {
            get { return errorLabel; }
            set
            {
                errorLabel = value;
                FirePropertyChanged("ErrorLabel");
            }
        }
        public string ToolTip
        {
            get { return tooltip; }
            set
            {
                tooltip = value;
                FirePropertyChanged("ToolTip");
            }
        }

        public FDBConfigWindowData() { }
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises the event only when a subscriber exists and the name is non-empty. Listeners are
        /// told about a null account before the replacement happens. With no subscriber, a null
        /// assignment stays null. The re-entry through the setter ends because the second pass
        /// finds a non-null value.
        /// </summary>
        public void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    if (propertyName == "CustomerAccount")
                    {
                        if (CustomerAccount == null)
                        {
                            CustomerAccount = new CommonMstData();
                        }
                    }
                    else if (propertyName == "CashAccount")
                    {
                        if (CashAccount == null)
                        {
                            CashAccount = new CommonMstData();
                        }
                    }
                }

            }

        }
    }
}
