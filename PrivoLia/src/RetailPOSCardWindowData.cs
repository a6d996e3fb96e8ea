/*
 * Holds the card amount and selected card account for a retail card payment window, and raises
 * PropertyChanged on each set so bound views can refresh.
 */
using TalleTor.Constants;
using System.ComponentModel;

namespace PrivoLia
{
    public class RetailPOSCardWindowData : INotifyPropertyChanged
    {
        private decimal card = decimal.Zero;

        private CommonMstData cardAccount = new CommonMstData();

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

        public CommonMstData CardAccount
        {
            get
            {
                return cardAccount;
            }
            set
            {
                // A null assignment is replaced by an empty CommonMstData, so readers of
                // CardAccount never get null from this setter.
                cardAccount = value ?? new CommonMstData();
                FirePropertyChanged("CardAccount");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                // Null or empty names are dropped instead of raised, since this method is public
                // and any caller may pass one.
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }
    }
}
