/*
 * Pairs one product type with two integer flags, All and Select, and announces each assignment
 * through FirePropertyChanged. ProductType starts as an empty CommonMstData, and while a listener
 * is attached it is replaced with a fresh one whenever it is set to null.
 */
using System;
using System.ComponentModel;

namespace PrivoLia
{
    public class CustomerAccountsProductTypeData : INotifyPropertyChanged
    {
        #region  PROPERTIES

        private int all = 0;
        private int select = 0;
        private CommonMstData productType;
        public int All
        {
            get { return all; }
            set
            {
                all = value;
                FirePropertyChanged("All");
            }
        }
        public CommonMstData ProductType
        {
            get { return productType; }
            set
            {
                productType = value;
                FirePropertyChanged("ProductType");
            }
        }

        public int Select
        {
            get { return select; }
            set
            {
                select = value;
                FirePropertyChanged("Select");
            }
        }

        #endregion

        #region ProertyChange

        public event PropertyChangedEventHandler PropertyChanged;

        void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!String.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    // Setting ProductType to null re-enters this method through the setter: the
                    // first pass sees null and assigns a new instance, and the second pass finds a
                    // non-null value and stops. With no subscriber the null is kept.
                    if (propertyName == "ProductType")
                    {
                        if (ProductType == null)
                            ProductType = new CommonMstData();
                    }
                }
            }
        }

        #endregion

        public CustomerAccountsProductTypeData()
        {
            productType = new CommonMstData();
        }
    }
}
