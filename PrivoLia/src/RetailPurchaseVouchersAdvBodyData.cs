/*
 * Holds one line of a retail purchase voucher (item, unit, size set, colour, quantity, rates,
 * discount and VAT figures) and raises a PropertyChanged event whenever one of its notifying
 * properties is set. Each of those setters goes through FirePropertyChanged, which raises the
 * event and then reacts to some property names. Assigning Product copies the item's image path and
 * base unit, then looks up the rate and VAT rate from the item's dated tables. Those lookups use
 * the date, price list and tax class held in the owning view model's header. Assigning Qty or Rate
 * recomputes Gross.
 */
using TalleTor.Constants;
using TalleTor.DataModel;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace PrivoLia
{
    public class RetailPurchaseVouchersAdvBodyData : INotifyPropertyChanged
    {
        /// <summary>
        /// Read for the header's Date, PriceList, TaxClass and ContraAccount whenever Product
        /// changes, so it and its header data must be set before Product is assigned while a
        /// listener is attached.
        /// </summary>
        public RetailPurchaseVouchersAdvViewModel _viewModel;

        /// <summary>
        /// Row number starting at 1; its setter raises no change notification.
        /// </summary>
        private int rno = 1;
        /// <summary>
        /// Reference fields start as fresh empty instances rather than null, and the null checks in
        /// FirePropertyChanged put empty instances back when null is assigned.
        /// </summary>
        private ItemMstData product = new ItemMstData();
        private CommonMstData unit = new CommonMstData();
        private CommonMstData brand = new CommonMstData();
        private CommonMstData category = new CommonMstData();
        private SizeSetMstDataNew sizeSetNew = new SizeSetMstDataNew();
        private SizeSetSizesData baseSize = new SizeSetSizesData();
        private decimal qty = decimal.Zero;
        private decimal rate = decimal.Zero;
        private decimal margin = decimal.Zero;
        private decimal salesRate = decimal.Zero;
        /// <summary>
        /// Derived value: kept equal to qty * rate whenever Qty or Rate is set and a listener is
        /// attached.
        /// </summary>
        private decimal gross = decimal.Zero;
        private string lineInfo = string.Empty;
        private CommonMstData color = new CommonMstData();
        private string imagePath = string.Empty;
        private decimal discRate = decimal.Zero;
        private decimal disc = decimal.Zero;
        /// <summary>
        /// grossMinusDisc, assVal, vat and net are only stored through their setters; no code in
        /// this class calculates them.
        /// </summary>
        private decimal grossMinusDisc = decimal.Zero;
        private decimal assVal = decimal.Zero;
        private decimal vatRate = decimal.Zero;
        private decimal vat = decimal.Zero;
        private decimal net = decimal.Zero;
        private decimal incrementBy = decimal.Zero;
        private decimal decrementBy = decimal.Zero;

        public SizeSetMstDataNew _sizeSet;
        public List<PPrSizesData> pprSizesData;
        private CommonMstData salesPriceList;

        public RetailPurchaseVouchersAdvBodyData(RetailPurchaseVouchersAdvViewModel viewModel)
        {
            _viewModel = viewModel;
            
            // Starts as an empty list and is not filled by this class.
            pprSizesData = new List<PPrSizesData>();
            salesPriceList = new CommonMstData();
        }
        public int RNo
        {
            get { return rno; }
            set { rno = value; }
        }
        public ItemMstData Product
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
        public CommonMstData Brand
        {
            get { return brand; }
            set
            {
                brand = value;
                FirePropertyChanged("Brand");
            }
        }
        public CommonMstData Category
        {
            get { return category; }
            set
            {
                category = value;
                FirePropertyChanged("Category");
            }
        }
        public SizeSetMstDataNew SizeSetNew
        {
            get { return sizeSetNew; }
            set
            {
                sizeSetNew = value;
                FirePropertyChanged("SizeSetNew");
            }
        }
        public SizeSetSizesData BaseSize
        {
            get { return baseSize; }
            set
            {
                baseSize = value;
                FirePropertyChanged("BaseSize");
            }
        }

        /// <summary>
        /// Step values are only stored and announced; no code here applies them to Qty.
        /// </summary>
        public decimal IncrementBy
        {
            get { return incrementBy; }
            set
            {
                incrementBy = value;
                FirePropertyChanged("IncrementBy");
            }
        }

        public decimal DecrementBy
        {
            get { return decrementBy; }
            set
            {
                decrementBy = value;
                FirePropertyChanged("DecrementBy");
            }
        }

        public decimal Qty
        {
            get { return qty; }
            set
            {
                qty = value;
                FirePropertyChanged("Qty");
            }
        }
        public decimal Rate
        {
            get { return rate; }
            set
            {
                rate = value;
                FirePropertyChanged("Rate");
            }
        }
        public decimal Margin
        {
            get { return margin; }
            set
            {
                margin = value;
                FirePropertyChanged("Margin");
            }
        }
        public decimal SalesRate
        {
            get { return salesRate; }
            set
            {
                salesRate = value;
                FirePropertyChanged("SalesRate");
            }
        }
        public decimal Gross
        {
            get { return gross; }
            set
            {
                gross = value;
                FirePropertyChanged("Gross");
            }
        }
        public string LineInfo
        {
            get { return lineInfo; }
            set
            {
                lineInfo = value;
                FirePropertyChanged("LineInfo");
            }
        }
        public CommonMstData Color
        {
            get { return color; }
            set
            {
                color = value;
                FirePropertyChanged("Color");
            }
        }
        public string ImagePath
        {
            get { return imagePath; }
            set
            {
                imagePath = value;
                FirePropertyChanged("ImagePath");
            }
        }
        public decimal DiscRate
        {
            get { return discRate; }
            set
            {
                discRate = value;
                FirePropertyChanged("DiscRate");
            }
        }
        public decimal Disc
        {
            get { return disc; }
            set
            {
                disc = value;
                FirePropertyChanged("Disc");
            }
        }
        public decimal AssVal
        {
            get { return assVal; }
            set
            {
                assVal = value;
                FirePropertyChanged("AssVal");
            }
        }
        public decimal GrossMinusDisc
        {
            get { return grossMinusDisc; }
            set
            {
                grossMinusDisc = value;
                FirePropertyChanged("GrossMinusDisc");
            }
        }
        public decimal VATRate
        {
            get { return vatRate; }
            set
            {
                vatRate = value;
                FirePropertyChanged("VATRate");
            }
        }
        /// <summary>
        /// Plain field with no notification, set only by SetTaxRates; when no tax rate matches, it
        /// keeps its previous value while VATRate is reset to zero.
        /// </summary>
        public long VATAccountId = 0;
        public decimal VAT
        {
            get { return vat; }
            set
            {
                vat = value;
                FirePropertyChanged("VAT");
            }
        }

        public decimal Net
        {
            get { return net; }
            set
            {
                net = value;
                FirePropertyChanged("Net");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        public void FirePropertyChanged(string propertyName)
        {
            // With no subscriber, none of the follow-up work below runs, so Gross, Unit, Rate and
            // VATRate stay as they were.
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // Listeners are told first, then the dependent updates run; each update sets
                    // another property and re-enters this method, so one Product change raises
                    // Unit, Rate and then Gross in turn.
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    if (propertyName.Equals("Product"))
                    {
                        // A null item is swapped for an empty one. That assignment re-enters this
                        // method and runs the whole Product branch, and the outer call then runs
                        // it a second time.
                        if (Product == null)
                        {
                            Product = new ItemMstData();
                        }
                        if (Product != null)
                        {
                            // Reads the backing field, which holds the same object as Product at
                            // this point.
                            ImagePath = product.ImagePath;
                            Unit = Product.BaseUnit;
                            // Setting Rate here re-enters FirePropertyChanged and so also
                            // refreshes Gross.
                            SetRateByChangeOfHeaderDateOrHeaderOutputPriceListOrOutputProduct();
                            SetTaxRates();
                        }
                    }
                    else if (propertyName.Equals("Qty") || propertyName.Equals("Rate"))
                    {
                        // For example, Qty 3 and Rate 12.50 give Gross 37.50.
                        Gross = GetGross();
                    }
                    else if (propertyName.Equals("SizeSetNew"))
                    {
                        // Clearing the size set replaces it with an empty one and zeroes Qty, and
                        // the Qty change in turn sets Gross to 0.
                        if (SizeSetNew == null)
                        {
                            SizeSetNew = new SizeSetMstDataNew();
                            Qty = decimal.Zero;
                        }

                    }
                    else if (propertyName.Equals("Color"))
                    {
                        // A null colour is replaced by an empty CommonMstData.
                        if (Color == null)
                        {
                            Color = new CommonMstData();
                        }

                    }
                }
            }
        }

        /// <summary>
        /// Chooses the rate that applies on the header date. It keeps only entries effective on or
        /// before that date, for the header's price list and the item's base unit, then sorts them
        /// newest first and takes the first. For example, with entries effective on day 1 at 10 and
        /// day 60 at 12, a header on day 45 gives 10 and a header on day 60 gives 12, because the
        /// date test is inclusive.
        /// </summary>
        public void SetRateByChangeOfHeaderDateOrHeaderOutputPriceListOrOutputProduct()
        {
            DateTime headerDate = _viewModel._headerData.Date;
            long headerPriceListId = _viewModel._headerData.PriceList.Id;

            // An empty rate table, or one with no matching entry, gives Rate zero. The unit tested
            // is product.BaseUnit, not the line's Unit property.
            if (Product.RatesDataSource.Count > 0)
            {
                var taxList =
                    (from rd in product.RatesDataSource.OrderByDescending(rd => rd.EffectiveFrom)
                     where rd.EffectiveFrom <= headerDate &&
                     rd.PriceList.Id.Equals(headerPriceListId) &&
                     rd.Unit.Id.Equals(product.BaseUnit.Id)
                     select rd).ToList();

                if (taxList.Count > 0)
                {
                    Rate = taxList[0].Rate;
                }
                else
                {
                    Rate = decimal.Zero;
                }
            }
            else
            {
                Rate = decimal.Zero;
            }
        }

        /// <summary>
        /// Works on the backing fields, so it always uses the values just stored.
        /// </summary>
        private decimal GetGross()
        {
            return qty * rate;
        }

        /// <summary>
        /// Finds the item's newest tax entry effective on or before the header date for the
        /// header's tax class, then resolves that entry's tax-rate id against the session-wide
        /// tax-rate list to get VATRate and the VAT account.
        /// </summary>
        public void SetTaxRates()
        {
            DateTime headerDate = _viewModel._headerData.Date;
            CommonMstData taxClass = _viewModel._headerData.TaxClass;
            if (Product.TaxesDataSource.Count > 0)
            {
                var taxList =
                    (from vd in product.TaxesDataSource.OrderByDescending(vd => vd.EffectiveFrom)
                     where vd.EffectiveFrom <= headerDate &&
                     vd.TaxClass.Id.Equals(taxClass.Id)
                     select vd).ToList();

                // If there is no matching tax entry, or the session list is empty, VATRate becomes
                // zero.
                if (taxList != null && taxList.Count > 0 && LoginUserSession._taxRatesDataList.Count > 0)
                {
                    // Takes the first session entry whose BaseData.Id equals the tax entry's
                    // TaxRates.Id. This needs such an entry to exist, because indexing an empty
                    // result with [0] throws ArgumentOutOfRangeException.
                    TalleTor.DataModel.TaxRatesData taxRatesData = (from x in LoginUserSession._taxRatesDataList where x.BaseData.Id.Equals(taxList[0].TaxRates.Id) select x).ToList()[0];
                    VATRate = taxRatesData.VATRate;
                    // Rates flagged DoesNotPostToSalesAccount send VAT to their own sales VAT
                    // account; otherwise the header's contra account id is used.
                    if (taxRatesData.DoesNotPostToSalesAccount)
                    {
                        VATAccountId = taxRatesData.VATAccountIdForSales;
                    }
                    else
                    {
                        VATAccountId = _viewModel._headerData.ContraAccount.BaseData.Id;
                    }
                }
                else
                {
                    VATRate = decimal.Zero;
                }
            }
            else
            {
                VATRate = decimal.Zero;
            }
        }
    }
}
