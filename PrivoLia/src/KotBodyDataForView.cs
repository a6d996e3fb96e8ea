/*
 * A bindable model for one line of an order, with its product, unit, quantities, prices, discount
 * and tax amounts and cancellation and bill details, each exposed as a property that raises
 * PropertyChanged when set. It keeps a reference to the owning KOTViewModel so that SetTaxRates
 * and SetRateByChangeOfProductOrUnit can read the header's date, tax class, price list and section
 * preferences. SetTaxRates and SetRateByChangeOfProductOrUnit pick the newest dated entry from the
 * product's own tax or rate lists. Both methods write their results through the public setters, so
 * bound views are notified.
 */
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace PrivoLia
{
    /// <summary>
    /// Each public property follows the same shape: a backing field with a default, and a setter
    /// that stores the value and then raises PropertyChanged with the property's name.
    /// </summary>
    public class KotBodyDataForView : INotifyPropertyChanged
    {
        /// <summary>
        /// Owning view model, set once in the constructor; its _headerData supplies the date, tax
        /// class, price list, ItemWiseST flag and section preferences read by the rate methods.
        /// </summary>
        KOTViewModel _viewModel;
        /// <summary>
        /// Starts with an empty handler, so the null check in FirePropertyChanged passes even
        /// before any view subscribes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };

        private string errorLabel = string.Empty;

        public string ErrorLabel
        {
            get { return errorLabel; }
            set { errorLabel = value; FirePropertyChanged("ErrorLabel"); }
        }

        private string toolTip = string.Empty;
        
        public string ToolTip
        {
            get { return toolTip; }
            set { toolTip = value; FirePropertyChanged("ToolTip"); }
        }
        
        ItemMstData product;

        public ItemMstData Product
        {
            get { return product; }
            set { product = value; FirePropertyChanged("Product"); }
        }

        CommonMstData unit;

        public CommonMstData Unit
        {
            get { return unit; }
            set { unit = value; FirePropertyChanged("Unit"); }
        }

        private decimal qty=0;

        public decimal Qty
        {
            get { return qty; }
            set { qty = value; FirePropertyChanged("Qty"); }
        }

        /// <summary>
        /// Plain stored value; nothing in this class multiplies Qty by CF or fills QtyInBase.
        /// </summary>
        private decimal cf = 0;

        public decimal CF
        {
            get { return cf; }
            set { cf = value; FirePropertyChanged("CF"); }
        }

        private decimal qtyInBase = 0;
        
        public decimal QtyInBase
        {
            get { return qtyInBase; }
            set { qtyInBase = value; FirePropertyChanged("QtyInBase"); }
        }

        private decimal rate = 0;
        
        public decimal Rate
        {
            get { return rate; }
            set { rate = value; FirePropertyChanged("Rate"); }
        }

        private decimal gross = 0;
        
        public decimal Gross
        {
            get { return gross; }
            set { gross = value; FirePropertyChanged("Gross"); }
        }

        /// <summary>
        /// Backing fields for VATRate, VAT and GrossMinusDisc are declared here, but their
        /// properties appear further down; Net's property follows directly.
        /// </summary>
        private decimal vatRate = 0;

        private decimal vat = 0;

        private decimal net = 0;
        
        public decimal Net
        {
            get { return net; }
            set { net = value; FirePropertyChanged("Net"); }
        }

        private string lineInfo = string.Empty;
        
        public string LineInfo
        {
            get { return lineInfo; }
            set { lineInfo = value; FirePropertyChanged("LineInfo"); }
        }

        private string kotNo = string.Empty;
        
        public string KOTNo
        {
            get { return kotNo; }
            set { kotNo = value; FirePropertyChanged("KOTNo"); }
        }

        private decimal kotQty = 0;
        
        public decimal KOTQty
        {
            get { return kotQty; }
            set { kotQty = value; FirePropertyChanged("KOTQty"); }
        }

        private decimal pendingQty = 0;
        
        public decimal PendingQty
        {
            get { return pendingQty; }
            set { pendingQty = value; FirePropertyChanged("PendingQty"); }
        }

        private decimal cancelQty = 0;
        
        public decimal CancelQty
        {
            get { return cancelQty; }
            set { cancelQty = value; FirePropertyChanged("CancelQty"); }
        }

        private decimal cancelQtyInBase = 0;
        
        public decimal CancelQtyInBase
        {
            get { return cancelQtyInBase; }
            set { cancelQtyInBase = value; FirePropertyChanged("CancelQtyInBase"); }
        }

        /// <summary>
        /// Starts as an empty instance rather than null, like Product and Unit after construction.
        /// </summary>
        private CommonMstData reason = new CommonMstData();
        
        public CommonMstData Reason
        {
            get { return reason; }
            set { reason = value; FirePropertyChanged("Reason"); }
        }

        private decimal billValue = 0;
        
        public decimal BillValue
        {
            get { return billValue; }
            set { billValue = value; FirePropertyChanged("BillValue"); }
        }

        private string billNo = string.Empty;
        
        public string BillNo
        {
            get { return billNo; }
            set { billNo = value; FirePropertyChanged("BillNo"); }
        }

        private decimal totalAmount = 0;
        
        public decimal TotalAmount
        {
            get { return totalAmount; }
            set { totalAmount = value; FirePropertyChanged("TotalAmount"); }
        }

        private decimal serviceChargeRate = 0;
        
        public decimal ServiceChargeRate
        {
            get { return serviceChargeRate; }
            set { serviceChargeRate = value; FirePropertyChanged("ServiceChargeRate"); }
        }

        private decimal serviceCharges = 0;
        
        public decimal ServiceCharges
        {
            get { return serviceCharges; }
            set { serviceCharges = value; FirePropertyChanged("ServiceCharges"); }
        }

        private decimal totalTaxes = 0;
        
        public decimal TotalTaxes
        {
            get { return totalTaxes; }
            set { totalTaxes = value; FirePropertyChanged("TotalTaxes"); }
        }

        /// <summary>
        /// Public field, not a property, so changing it raises no PropertyChanged and bound views
        /// do not refresh.
        /// </summary>
        public long ServiceTransId = 0;

        private int byCard = 0;
        
        public int ByCard
        {
            get { return byCard; }
            set { byCard = value; FirePropertyChanged("ByCard"); }
        }

        private long billId = 0;
        
        public long BillId
        {
            get { return billId; }
            set { billId = value; FirePropertyChanged("BillId"); }
        }

        private decimal roundoff = 0;
        
        public decimal Roundoff
        {
            get { return roundoff; }
            set { roundoff = value; FirePropertyChanged("Roundoff"); }
        }

        private long pendingId = 0;
        
        public long PendingId
        {
            get { return pendingId; }
            set { pendingId = value; FirePropertyChanged("PendingId"); }
        }

        /// <summary>
        /// disc backs Disc below; GetAssessableValue reads this field directly.
        /// </summary>
        private decimal discRate = 0;

        private decimal disc = 0;
        
        public decimal DiscRate
        {
            get { return discRate; }
            set { discRate = value; FirePropertyChanged("DiscRate"); }
        }

        
        public decimal Disc
        {
            get { return disc; }
            set { disc = value; FirePropertyChanged("Disc"); }
        }

        /// <summary>
        /// Backing fields for GrossMinusDisc and AssVal, whose properties appear after the tax
        /// properties.
        /// </summary>
        private decimal grossMinusDisc = 0;

        private decimal assVal = 0;

        private decimal stRate = 0;
        
        public decimal STRate
        {
            get { return stRate; }
            set { stRate = value; FirePropertyChanged("STRate"); }
        }

        private decimal st = 0;
        
        public decimal ST
        {
            get { return st; }
            set { st = value; FirePropertyChanged("ST"); }
        }

        private decimal edCessRate = 0;
        
        public decimal EdCessRate
        {
            get { return edCessRate; }
            set { edCessRate = value; FirePropertyChanged("EdCessRate"); }
        }

        private decimal edCess = 0;
        
        public decimal EdCess
        {
            get { return edCess; }
            set { edCess = value; FirePropertyChanged("EdCess"); }
        }

        private decimal shEdCessRate = 0;
        
        public decimal SHEdCessRate
        {
            get { return shEdCessRate; }
            set { shEdCessRate = value; FirePropertyChanged("SHEdCessRate"); }
        }

        private decimal shEdCess = 0;
        
        public decimal SHEdCess
        {
            get { return shEdCess; }
            set { shEdCess = value; FirePropertyChanged("SHEdCess"); }
        }

        private decimal totalST = 0;
        
        public decimal TotalST
        {
            get { return totalST; }
            set { totalST = value; FirePropertyChanged("TotalST"); }
        }

        private decimal cessRate = 0;
        
        public decimal CessRate
        {
            get { return cessRate; }
            set { cessRate = value; FirePropertyChanged("CessRate"); }
        }

        private decimal cess = 0;
        
        public decimal Cess
        {
            get { return cess; }
            set { cess = value; FirePropertyChanged("Cess"); }
        }

        /// <summary>
        /// Public field like ServiceTransId; writes to it are not announced to listeners.
        /// </summary>
        public int taxTypeId=0;
        
        public decimal VATRate
        {
            get { return vatRate; }
            set { vatRate = value; FirePropertyChanged("VATRate"); }
        }

        /// <summary>
        /// Backing field for CollectionAssVal; nothing in this class computes it.
        /// </summary>
        private decimal collectionAssVal = 0;
        
        public decimal VAT
        {
            get { return vat; }
            set { vat = value; FirePropertyChanged("VAT"); }
        }

        public decimal GrossMinusDisc
        {
            get { return grossMinusDisc; }
            set { grossMinusDisc = value; FirePropertyChanged("GrossMinusDisc"); }
        }

        public decimal AssVal
        {
            get { return assVal; }
            set { assVal = value; FirePropertyChanged("AssVal"); }
        }


        public decimal CollectionAssVal
        {
            get { return collectionAssVal; }
            set { collectionAssVal = value; FirePropertyChanged("CollectionAssVal"); }
        }

        /// <summary>
        /// Writes the fields directly rather than the properties, so construction raises no
        /// PropertyChanged events.
        /// </summary>
        public KotBodyDataForView(KOTViewModel viewModel)
        {
            _viewModel = viewModel;
            product = new ItemMstData();
            unit = new CommonMstData();
            product = new ItemMstData();
            unit = new CommonMstData();
            
        }

        /// <summary>
        /// Used by every setter; besides notifying listeners it keeps Product, Unit and Reason from
        /// staying null.
        /// </summary>
        public void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // Listeners are told first, so they briefly see a null Product, Unit or Reason
                    // before it is replaced.
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    // Assigning null to Product calls this with "Product", sees null and assigns a
                    // new ItemMstData; that second assignment re-enters here, finds a non-null
                    // value and stops, so listeners get two notifications.
                    if (propertyName == "Product")
                    {
                        if (Product == null) 
                        {
                            Product = new ItemMstData(); 
                        }
                    }
                    else if (propertyName == "Unit")
                    {
                        if (Unit == null) 
                        { 
                            Unit = new CommonMstData(); 
                        }
                    }
                    else if (propertyName == "Reason")
                    {
                        if (Reason == null) 
                        { 
                            Reason = new CommonMstData(); 
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Assessable value is gross less discount, e.g. gross 500 and disc 50 give 450.
        /// </summary>
        private decimal GetAssessableValue()
        {
            return this.gross - this.disc;
        }

        /// <summary>
        /// Fills VATRate, STRate, EdCessRate and SHEdCessRate from the product's tax entry valid on
        /// the header date for the header's tax class. GrossMinusDisc and Qty are passed to the GST
        /// helper as they stand, so they should hold current values before this is called.
        /// </summary>
        public void SetTaxRates()
        {
            var billDate = _viewModel._headerData.Date;
            var taxClass = _viewModel._headerData.TaxClass;

            // With no tax entries at all the method goes to the final fallback branch.
            if (Product.TaxesDataSource.Count > 0)
            {
                // Sorting first and then filtering keeps the descending order, so index 0 is the
                // latest entry not after the bill date. With entries effective on day 10 and day
                // 40 and a bill on day 25, only the day-10 entry survives. Ties on EffectiveFrom
                // keep their list order, since OrderByDescending is stable.
                var taxListEnumerable = Product.TaxesDataSource.OrderByDescending(vd => vd.EffectiveFrom)
                    .Where(vd => vd.EffectiveFrom <= billDate).Where(vd => vd.TaxClass.Id.Equals(taxClass.Id));
                var taxList = taxListEnumerable.ToList();

                // The entry is used only when its TaxRates id also exists in the session's
                // tax-rate list; otherwise the fallback branch zeroes the rates.
                if (taxList != null && taxList.Count > 0 && LoginUserSession._taxRatesDataList.Any(x => x.BaseData.Id.Equals(taxList[0].TaxRates.Id)))
                {
                    // Takes the first session record with that id; the Any check above guarantees
                    // one exists.
                    var linkedTaxData = LoginUserSession._taxRatesDataList.Where(x => x.BaseData.Id.Equals(taxList[0].TaxRates.Id)).ToList()[0];

                    TalleTor.Helpers.GSTHelper gstHelper = new TalleTor.Helpers.GSTHelper();

                    // GST records take their VAT rate and cess from the helper, which receives the
                    // amount after discount and the quantity.
                    if (gstHelper.IsGSTTaxTypeId(linkedTaxData))
                    {
                        decimal cess;
                        // The helper's return value becomes VATRate and its out value becomes
                        // STRate; EdCessRate and SHEdCessRate keep whatever they held before.
                        this.VATRate = gstHelper.SetProductGSTTaxes(linkedTaxData, GrossMinusDisc, Qty, out cess);
                        this.STRate = cess;
                    }
                    else
                    {
                        this.VATRate = linkedTaxData.VATRate;

                        // ItemWiseST on the header decides whether the service-tax family of rates
                        // comes from the item's tax record or from the section preference.
                        if (_viewModel._headerData.ItemWiseST)
                        {
                            this.STRate = linkedTaxData.STRate;
                            this.EdCessRate = linkedTaxData.EdCessRate;
                            this.SHEdCessRate = linkedTaxData.SHEdCessRate;
                        }
                        else
                        {
                            // The section's PreferencesData.CreditLimit is cast to decimal and
                            // used as STRate, while both education cess rates are set to zero.
                            this.STRate = (decimal)_viewModel._headerData.Section.PreferencesData.CreditLimit;
                            this.EdCessRate = 0;
                            this.SHEdCessRate = 0;
                        }

                    }
                }
                else
                {
                    // Reached when no entry matches date and tax class, or its rate id is absent
                    // from the session list; VAT and cess rates become zero and STRate takes the
                    // section preference value.
                    this.STRate = (decimal)_viewModel._headerData.Section.PreferencesData.CreditLimit;
                    this.VATRate = 0;
                    this.EdCessRate = 0;
                    this.SHEdCessRate = 0;
                }
            }
            else
            {
                // Same result as the branch above, for a product with no tax entries.
                this.STRate = (decimal)_viewModel._headerData.Section.PreferencesData.CreditLimit;
                this.VATRate = 0;
                this.EdCessRate = 0;
                this.SHEdCessRate = 0;
            }
        }

        /// <summary>
        /// Sets Rate and DiscRate from the product's price entry that matches the header's price
        /// list and this line's unit and is latest on or before the header date. It reads the
        /// product and unit fields directly, so both should already be assigned.
        /// </summary>
        private void SetRateByChangeOfProductOrUnit()
        {
            var currDate = _viewModel._headerData.Date;
            var priceListId = _viewModel._headerData.PriceList.Id;

            if (product.RatesDataSource.Count > 0)
            {
                // Descending order is kept through the Where filters, so rateList[0] is the newest
                // qualifying entry; entries dated after the header date, or for another price list
                // or unit, are excluded.
                var enumerableCollection = product.RatesDataSource
                                                .OrderByDescending(rd => rd.EffectiveFrom)
                                                .Where(rd => rd.EffectiveFrom <= currDate)
                                                .Where(rd => rd.PriceList.Id.Equals(priceListId))
                                                .Where(rd => rd.Unit.Id.Equals(unit.Id));

                List<ItemRatesData> rateList = enumerableCollection.ToList();

                // When no entry qualifies, both Rate and DiscRate are set to zero rather than left
                // at their previous values.
                if (rateList.Count > 0)
                {
                    // Going through the properties notifies the view of the new Rate and DiscRate.
                    Rate = rateList[0].Rate;
                    DiscRate = rateList[0].DiscRate;
                }
                else
                {
                    Rate = 0; DiscRate = 0;
                }
            }
            else
            {
                // A product without any rate entries gets the same zero Rate and DiscRate as one
                // with no match.
                Rate = 0; DiscRate = 0;
            }

        }
    }
}
