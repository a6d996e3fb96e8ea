/*
 * Holds one payroll year record for binding: a CommonMstData base record, an MstType group and an
 * observable list of PayRollYearMstBodyData period rows. Setting BaseData or GroupData raises
 * PropertyChanged. The shared notifier then swaps a null value for a new empty object, and that
 * raises the event a second time.
 */
using TalleTor.Constants;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace PrivoLia
{
    public class LocalPayRollYearMstData : INotifyPropertyChanged
    {
        private CommonMstData baseData;
        /// <summary>
        /// Replacing the list raises no PropertyChanged, so bindings are not told of the swap.
        /// Adding or removing rows is still reported by the ObservableCollection itself.
        /// </summary>
        public ObservableCollection<PayRollYearMstBodyData> PayPeriodDataSource
        {
            set
            {
                payPeriodDataSource = value;
            }
            get
            {
                return payPeriodDataSource;
            }
        }
        public CommonMstData BaseData
        {
            get
            {
                return baseData;
            }
            set
            {
                baseData = value;
                FirePropertyChanged("BaseData");
            }
        }
        public MstType GroupData
        {
            get
            {
                return groupData;
            }
            set
            {
                groupData = value;
                FirePropertyChanged("GroupData");
            }
        }
        private MstType groupData = new MstType();
        /// <summary>
        /// This public backing field starts as an empty list rather than null, and assigning it
        /// directly also skips any notice.
        /// </summary>
        public ObservableCollection<PayRollYearMstBodyData> payPeriodDataSource = new ObservableCollection<PayRollYearMstBodyData>();
        public LocalPayRollYearMstData()
        {
            // The assignment goes through the field, so no event fires during construction.
            // GroupData gets its empty MstType from its field initializer.
            baseData = new CommonMstData();
        }
        public event PropertyChangedEventHandler PropertyChanged;
        private void FirePropertyChanged(string propertyName)
        {
            // With no subscribers, nothing happens at all, not even the null replacement below. A
            // null BaseData or GroupData therefore stays null.
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    if (propertyName == "BaseData")
                    {
                        if (BaseData == null)
                        {
                            BaseData = new CommonMstData();
                        }
                    }
                    else if (propertyName == "GroupData")
                    {
                        if (GroupData == null)
                        {
                            GroupData = new MstType();
                        }
                    }
                }
            }
        }
    }
}
