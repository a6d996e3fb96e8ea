/*
 * Holds one stone's entries for a jewellery form and keeps its derived values in step as they are
 * edited. Every property setter stores its value and then calls FirePropertyChanged. That method
 * raises PropertyChanged and then, based on the property name, recomputes StoneWeight from carat
 * and conversion factor and TotalValue from carat and charge. After each total recomputation, the
 * owning view model is asked to refresh its footer if one was passed to the constructor.
 */
using PrivoLia.JewelleryModel;
using System.ComponentModel;
using TalleTor.Constants;
using System;

namespace RalbeFen.Jewellery
{
    public class StoneDeatilsData : INotifyPropertyChanged
    {
        #region Private Members
        /// <summary>
        /// Null when the parameterless constructor is used; GetTotalAmount then skips the footer
        /// refresh.
        /// </summary>
        private PrivoLia.JewelleryModel.StoneDetailsViewModel _viewModel;

        private CommonMstData stone = new CommonMstData();

        public PrivoLia.CommonMstData Product
        {
            get { return product; }
            set
            {
                product = value;
                FirePropertyChanged("Product");
            }
        }

        private CommonMstData product = new CommonMstData();

        public decimal StoneCF
        {
            get { return stoneCF; }
            set
            {
                stoneCF = value;
                FirePropertyChanged("StoneCF");
            }
        }

        public decimal StoneCarat
        {
            get { return stoneCarat; }
            set
            {
                stoneCarat = value;
                FirePropertyChanged("StoneCarat");
            }
        }

        public decimal TotalValue
        {
            get { return totalValue; }
            set
            {
                totalValue = value;
                FirePropertyChanged("TotalValue");
            }
        }

        public decimal StoneCharge
        {
            get { return stoneCharge; }
            set
            {
                stoneCharge = value;
                FirePropertyChanged("StoneCharge");
            }
        }

        public decimal StoneWeight
        {
            get { return stoneWeight; }
            set
            {
                stoneWeight = value;
                FirePropertyChanged("StoneWeight");
            }
        }
        public CommonMstData Stone
        {
            get { return stone; }
            set
            {
                stone = value;
                FirePropertyChanged("Stone");
            }
        }

        private decimal stoneWeight = 0;
        private decimal stoneCharge = 0;
        private decimal totalValue = 0;
        private decimal stoneCarat = 0;
        /// <summary>
        /// Conversion factor applied to carats to give weight: 5 carats at the default 0.2 gives a
        /// StoneWeight of 1.0. Setting StoneCF on its own does not recompute StoneWeight.
        /// </summary>
        private decimal stoneCF = 0.2m;
        #endregion
        /// <summary>
        /// Links this row to its view model so that every total recomputation also refreshes the
        /// footer.
        /// </summary>
        public StoneDeatilsData(StoneDetailsViewModel viewModel)
        {
            _viewModel = viewModel;
        }
        public StoneDeatilsData()
        {
        }

        #region PropertyChanged and FirePropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Recalculation of weight and total runs whether or not something is subscribed to
        /// PropertyChanged; only the event itself needs a subscriber.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            if (!String.IsNullOrEmpty(propertyName))
            {
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                // A null Stone is replaced with an empty instance. That assignment re-enters this
                // method with Stone now set, so the event is raised twice for Stone and the
                // recursion stops there.
                if (propertyName == "Stone" && Stone == null)
                {
                    Stone = new CommonMstData();
                }
                else if (propertyName == "StoneCarat")
                {
                    // Subscribers get the StoneCarat notification before StoneWeight and
                    // TotalValue are updated, and each of those setters then raises its own
                    // notification.
                    StoneWeight = stoneCarat * stoneCF;
                    GetTotalAmount();
                }
                else if (propertyName == "StoneCharge")
                {
                    GetTotalAmount();
                }
            }
        }
        #endregion

        private void GetTotalAmount()
        {
            // The total is based on carats, not weight: 5 carats at a charge of 1000 gives 5000.
            TotalValue = stoneCarat * stoneCharge;
            if (_viewModel != null)
                _viewModel.UpdateFooterData();
        }
    }
}
