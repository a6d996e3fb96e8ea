/*
 * Holds one product line as a bindable object and keeps its price fields in step with its
 * selections. Assigning a Product whose Id is above zero, or any Unit, looks up the item's rate
 * rows through MasterPropertiesHelper and applies the newest row for the view model's header date
 * and price list and the line's unit. Changing Qty or Rate then recomputes Gross. All of this runs
 * inside FirePropertyChanged, after listeners have heard of the change that started it.
 */
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;

namespace PrivoLia
{
    public class KOTProductSearchData : INotifyPropertyChanged
    {
        /// <summary>
        /// Supplies the header date and price list read by the rate lookup; it and its header data
        /// must already be set when a Product or Unit with rate rows is assigned.
        /// </summary>
        private KOTViewModel _viewModel;
        private PrivoLia.MasterPropertiesHelper _mph;

        #region Public Properties
        private decimal qty = 0;
        private decimal rate = 0;
        private decimal gross = 0;
        private CommonMstData product;
        private CommonMstData unit;
        private decimal disc = 0;
        private decimal discRate = 0;

        public Decimal Disc
        {
            get { return disc; }
            set
            {
                disc = value;
                FirePropertyChanged("Disc");

            }
        }

        public Decimal DiscRate
        {
            get { return discRate; }
            set
            {
                discRate = value;
                FirePropertyChanged("DiscRate");

            }
        }


        public CommonMstData Product
        {
            get { return product; }
            set
            {
                product = value;

                FirePropertyChanged("Product");
            }
        }

        public CommonMstData Unit
        {
            get { return unit; }
            set
            {
                unit = value;

                FirePropertyChanged("Unit");
            }
        }

        public Decimal Qty
        {
            get { return qty; }
            set
            {
                qty = value;
                FirePropertyChanged("Qty");
            }
        }

        public Decimal Rate
        {
            get { return rate; }
            set
            {
                rate = value;
                FirePropertyChanged("Rate");
            }
        }

        public Decimal Gross
        {
            get { return gross; }
            set
            {
                gross = value;
                FirePropertyChanged("Gross");
            }
        }
        #endregion

        #region CTor
        /// <summary>
        /// Fills the backing fields directly, so construction raises no notification and runs no
        /// rate lookup.
        /// </summary>
        public KOTProductSearchData(KOTViewModel viewModel)
        {
            _viewModel = viewModel;
            _mph = new MasterPropertiesHelper();
            product = new CommonMstData();
            unit = new CommonMstData();
        }
        #endregion

        #region INotifyPropertyChanged Members
        /// <summary>
        /// Starts with an empty handler, so the null check below passes and the derived updates run
        /// even when no view has subscribed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = new PropertyChangedEventHandler((s, e) => { });
        public void FirePropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    // A null Product is swapped for an empty one, whose setter re-enters this
                    // method once; the lookup only runs for an Id above zero.
                    if (propertyName == "Product")
                    {
                        if (Product == null)
                            Product = new CommonMstData();
                        if (Product.Id > 0)
                        {
                            SetRateByChangeOfProductOrUnit();
                        }

                    }
                    else if (propertyName == "Unit")
                    {
                        // Unlike Product, a Unit change re-runs the lookup without checking the
                        // product Id.
                        if (Unit == null)
                            Unit = new CommonMstData();

                        SetRateByChangeOfProductOrUnit();
                    }
                    else if (propertyName.Equals("Qty") || propertyName.Equals("Rate"))
                    {
                        // Reads the fields, so Qty 2 and Rate 150 give Gross 300; the Gross
                        // notification matches no branch here, so nothing loops.
                        Gross = qty * rate;
                    }
                }
            }
        }

        /// <summary>
        /// Keeps rows effective on or before the header date, on the header's price list and for
        /// this unit, newest first. With two rows effective before the header date and one after,
        /// the later of the two earlier rows supplies Rate and DiscRate.
        /// </summary>
        private void SetRateByChangeOfProductOrUnit()
        {
            List<ItemRatesData> rdList = new List<ItemRatesData>();
            rdList = _mph.GetMstRatesDataByGivenId(Product.Id);
            // When the item has no rate rows at all, only Rate is cleared and DiscRate keeps its
            // previous value.
            if (rdList.Count > 0)
            {
                DateTime headerDate = _viewModel._headerData.Date;
                long headerPriceListId = _viewModel._headerData.PriceList.Id;
                var rdFilteredQry = from rd in rdList
                                    orderby rd.EffectiveFrom descending
                                    where
                                    rd.EffectiveFrom <= headerDate &&
                                    rd.PriceList.Id.Equals(headerPriceListId) &&
                                    rd.Unit.Id.Equals(unit.Id)
                                    select rd;

                List<ItemRatesData> rdFilteredList = rdFilteredQry.ToList();
                if (rdFilteredList.Count > 0)
                {
                    Rate = rdFilteredList[0].Rate;
                    DiscRate = rdFilteredList[0].DiscRate;
                }
                else
                {
                    // Rows exist but none match, so both values are cleared.
                    Rate = 0;
                    DiscRate = 0;
                }
            }
            else
                Rate = 0;
        }
        #endregion
    }
}
