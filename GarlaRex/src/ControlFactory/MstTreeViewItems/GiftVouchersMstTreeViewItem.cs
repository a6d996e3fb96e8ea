using System.ComponentModel;
using System.Windows.Media;
using PrivoLia;

namespace GarlaRex.ControlFactory
{
    /// <summary>
    /// Tree node for one gift voucher or voucher group; its id and name live in GiftVouchersData.BaseData.
    /// </summary>
    public class GiftVouchersMstTreeViewItem : LandevelMstTreeViewItem, INotifyPropertyChanged
    {
        private GiftVouchersMstData giftVouchersData = new GiftVouchersMstData();
        public GiftVouchersMstData GiftVouchersData
        {
            get { return giftVouchersData; }
            set
            {
                giftVouchersData = value;
                FirePropertyChanged("GiftVouchersData");
            }
        }

        public GiftVouchersMstTreeViewItem(long masterId, string masterName)
        {
            GiftVouchersData.BaseData.Id = masterId;
            GiftVouchersData.BaseData.Name = masterName;
            this.Header = masterName;
            this.Background = new SolidColorBrush(Colors.Transparent);
        }

        #region INotifyPropertyChanged Members
        public event PropertyChangedEventHandler PropertyChanged;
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
        #endregion
    }
}
