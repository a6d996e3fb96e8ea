/*
 * Keeps the branch and product chosen for a purchase-history header, each raising PropertyChanged
 * through FirePropertyChanges when set.
 */
using System.ComponentModel;
using TalleTor.Constants;

namespace PrivoLia
{
    public class PurchaseHistoryHeaderData : INotifyPropertyChanged
    {
        private CommonMstData branch;
        private CommonMstData product;

        public CommonMstData Branch
        {
            get { return branch; }
            set
            {
                branch = value;
                FirePropertyChanges("Branch");
            }
        }

        public CommonMstData Product
        {
            get { return product; }
            set
            {
                product = value;
                FirePropertyChanges("Product");
            }
        }

        /// <summary>
        /// Both start as empty records; unlike the other classes here, a later null assignment is
        /// stored as it is and not replaced.
        /// </summary>
        public PurchaseHistoryHeaderData()
        {
            branch = new CommonMstData();
            product = new CommonMstData();
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Does nothing when no handler is attached or the name is null or empty.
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
    }
}
