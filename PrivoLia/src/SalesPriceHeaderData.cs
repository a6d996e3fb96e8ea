/*
 * Holds the header of a sales-price voucher for binding: voucher series and numbers, entry and
 * effective dates, product, price-list and branch references, mark-up and mark-down amounts, and
 * new rate values. Notifying setters go through FirePropertyChanges, which raises PropertyChanged
 * and then replaces a null Product or PriceList with a fresh CommonMstData. The constructor gives
 * all three references an empty instance. The string getters render the two dates as
 * year-month-day text.
 */
namespace PrivoLia
{
    using TalleTor.Constants;
    using System;
    using System.ComponentModel;

    public class SalesPriceHeaderData : INotifyPropertyChanged
    {
        /// <summary>
        /// Both dates come from separate DateTime.Now reads as the field initialisers run, before
        /// the constructor body. They can therefore differ by a few ticks until they are set.
        /// </summary>
        private DateTime date = DateTime.Now;
        private DateTime effectiveFrom = DateTime.Now;
        private CommonMstData product;
        private CommonMstData priceList;
        private CommonMstData branch;
        private decimal markUp = 0;
        private decimal markDown = 0;
        private decimal newMinRate = 0;
        private decimal newMaxRate = 0;
        private decimal newSRate = 0;
        private decimal newSDiscRate = 0;
        private string lastVNo = string.Empty;
        private int manualVoucher = 0;

        /// <summary>
        /// These three voucher members are plain auto-properties, so changing them raises no
        /// notification for bound controls.
        /// </summary>
        public string VoucherSeries { get; set; }

        public int VoucherNo { get; set; }

        public string VoucherSeriesNo { get; set; }

        public int ManualVoucher
        {
            get { return manualVoucher; }
            set
            {
                this.manualVoucher = value;
                this.FirePropertyChanges("ManualVoucher");
            }
        }

        /// <summary>
        /// Unlike Product and PriceList, a null assigned here is kept, because FirePropertyChanges
        /// has no replacement case for "Branch".
        /// </summary>
        public CommonMstData Branch
        {
            get { return branch; }
            set
            {
                this.branch = value;
                this.FirePropertyChanges("Branch");
            }
        }

        public DateTime EffectiveFrom
        {
            get { return effectiveFrom; }
            set
            {
                this.effectiveFrom = value;
                this.FirePropertyChanges("EffectiveFrom");
            }
        }

        /// <summary>
        /// Recomputed from the stored date on each read. No notification is raised under this name,
        /// only "EffectiveFrom" when the date is set.
        /// </summary>
        public string EffectiveFromAsString
        {
            get
            {
                return effectiveFrom.ToString("yyyy-MM-dd");
            }
        }

        public CommonMstData Product
        {
            get { return product; }
            set
            {
                this.product = value;
                this.FirePropertyChanges("Product");
            }
        }

        public CommonMstData PriceList
        {
            get { return priceList; }
            set
            {
                this.priceList = value;
                this.FirePropertyChanges("PriceList");
            }
        }

        public decimal MarkUp
        {
            get { return markUp; }
            set
            {
                this.markUp = value;
                this.FirePropertyChanges("MarkUp");
            }
        }

        public decimal MarkDown
        {
            get { return markDown; }
            set
            {
                this.markDown = value;
                this.FirePropertyChanges("MarkDown");
            }
        }

        public decimal NewMinRate
        {
            get { return newMinRate; }
            set
            {
                this.newMinRate = value;
                this.FirePropertyChanges("NewMinRate");
            }
        }

        public decimal NewMaxRate
        {
            get { return newMaxRate; }
            set
            {
                this.newMaxRate = value;
                this.FirePropertyChanges("NewMaxRate");
            }
        }

        public decimal NewSRate
        {
            get { return newSRate; }
            set
            {
                this.newSRate = value;
                this.FirePropertyChanges("NewSRate");
            }
        }

        public decimal NewSDiscRate
        {
            get { return newSDiscRate; }
            set
            {
                this.newSDiscRate = value;
                this.FirePropertyChanges("NewSDiscRate");
            }
        }

        public DateTime Date
        {
            get { return date; }
            set
            {
                this.date = value;
                this.FirePropertyChanges("Date");
            }
        }

        public string DateAsString
        {
            get
            {
                return date.ToString("yyyy-MM-dd");
            }
        }

        public string LastVNo
        {
            get { return lastVNo; }
            set
            {
                this.lastVNo = value;
                this.FirePropertyChanges("LastVNo");
            }
        }

        /// <summary>
        /// The empty handler keeps the event non-null, since outside code can only add or remove
        /// handlers and cannot remove this anonymous one. As a result, notifications and the null
        /// replacement in FirePropertyChanges run even when nothing is bound.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };

        /// <summary>
        /// Replaces the null defaults of the three reference fields, so Product, PriceList and
        /// Branch are non-null on a new header.
        /// </summary>
        public SalesPriceHeaderData()
        {
            product = new CommonMstData();
            priceList = new CommonMstData();
            branch = new CommonMstData();
        }

        private void FirePropertyChanges(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    //Notify bound controls that the source value has changed
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    //Perform additional actions for individual properties
                    #region Implement
                    if (propertyName == "Product")
                    {
                        // Assigning here re-enters the Product setter, which raises "Product" a
                        // second time. The new instance is non-null, so that pass stops. Handlers
                        // therefore see null first and then the empty instance; PriceList below
                        // follows the same path.
                        if(Product == null)
                        {
                            Product = new CommonMstData();
                        }                        
                    }
                    else if (propertyName == "PriceList")
                    {
                        if (PriceList == null)
                        {
                            PriceList = new CommonMstData();
                        }
                    }
                    #endregion
                }
            }
        }
    }
}
