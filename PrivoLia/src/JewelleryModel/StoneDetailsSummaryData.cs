/*
 * Holds stone totals (carat, weight, charge and total value) as bindable decimals. Each setter
 * stores its value and raises PropertyChanged. No property is derived from another, so TotalValue
 * is whatever the caller assigns.
 */
using System.ComponentModel;

namespace PrivoLia.JewelleryModel
{
    public class StoneDetailsSummaryData : INotifyPropertyChanged
    {

        #region Variables


        private decimal stoneWeight = 0;
        private decimal stoneCharge = 0;
        private decimal totalValue = 0;
        /// <summary>
        /// There is no conversion factor here, so StoneCarat and StoneWeight are set independently
        /// of each other.
        /// </summary>
        private decimal stoneCarat = 0;


        #endregion

        #region Public Properties

        public decimal StoneCarat
        {
            get
            {
                return stoneCarat;
            }
            set
            {
                stoneCarat = value;
                FirePropertyChanged("StoneCarat");
            }
        }

        public decimal TotalValue
        {
            get
            {
                return totalValue;
            }
            set
            {
                totalValue = value;
                FirePropertyChanged("TotalValue");
            }
        }
        public decimal StoneCharge
        {
            get
            {
                return stoneCharge;
            }
            set
            {
                stoneCharge = value;
                FirePropertyChanged("StoneCharge");
            }
        }
        public decimal StoneWeight
        {
            get
            {
                return stoneWeight;
            }
            set
            {
                stoneWeight = value;
                FirePropertyChanged("StoneWeight");
            }
        }


        #endregion


        #region Notify Property Changed
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Skips the event when no handler is attached or the name is empty.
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
        #endregion


    }
}
