/*
 * Holds the header fields of a retail purchase voucher and raises PropertyChanged when most of
 * them change. Each notifying setter stores its value and calls FirePropertyChanges, which, once a
 * handler is attached, replaces a null with an empty instance and runs follow-up work. A new party
 * sets the due date and may pick its price list, a new price list or date reprices the existing
 * body rows, and a new product fills the view model's entry row with image, unit, rate and VAT.
 * Rates and VAT come from the newest entry effective on or before the header date, and state is
 * shared through the view model's header data, price lists and body rows.
 */
using TalleTor.Constants;
using TalleTor.DataModel;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace PrivoLia
{
    public class RetailPurchaseVouchersAdvHeaderData : INotifyPropertyChanged
    {
        /// <summary>
        /// Owning view model, used both to read header and price list data and to write rate, unit,
        /// image and VAT values into its _bodyData entry row.
        /// </summary>
        private RetailPurchaseVouchersAdvViewModel _viewModel;

        /// <summary>
        /// These three are plain auto-properties, so setting them raises no PropertyChanged and
        /// runs none of the follow-up logic.
        /// </summary>
        public string VoucherSeries { get; set; }
        public int VoucherNo { get; set; }
        public string VoucherSeriesNo { get; set; }
        
        /// <summary>
        /// Starts at the current local date and time of construction, time of day included; the
        /// text forms below drop the time part.
        /// </summary>
        private DateTime date = DateTime.Now;
        public DateTime Date
        {
            get { return date; }
            set { date = value; FirePropertyChanges("Date"); }
        }
        /// <summary>
        /// DateAsString and DateAsyyyyMMdd return the same text; like the other formatted forms
        /// they raise no notification of their own, only "Date" is raised.
        /// </summary>
        public string DateAsString
        {
            get { return date.ToString("yyyy-MM-dd"); }
        }
        public string DateAsyyyyMMdd
        {
            get { return date.ToString("yyyy-MM-dd"); }
        }
        public string DateAsddMMyyyy
        {
            get { return date.ToString("dd-MM-yyyy"); }
        }
        public string DateAsMMddyyyy
        {
            get { return date.ToString("MM-dd-yyyy"); }
        }
        
        PartyMstData branch;
        public PartyMstData Branch
        {
            get { return branch; }
            set
            {
                branch = value;
                FirePropertyChanges("Branch");
            }
        }
        
        CommonMstData location;
        public CommonMstData Location
        {
            get { return location; }
            set
            {
                location = value;
                FirePropertyChanges("Location");
            }
        }
        PartyMstData party;
        public PartyMstData Party
        {
            get { return party; }
            set
            {
                party = value;
                FirePropertyChanges("Party");
            }
        }
        
        /// <summary>
        /// Defaults to the construction time, but is recalculated from the header date whenever
        /// Party is set.
        /// </summary>
        private DateTime dueDate = DateTime.Now;
        public DateTime DueDate
        {
            get { return dueDate; }
            set { dueDate = value; FirePropertyChanges("DueDate"); }
        }
        public string DueDateAsString
        {
            get { return dueDate.ToString("yyyy-MM-dd"); }
        }
        PartyMstData contraAccount;
        public PartyMstData ContraAccount
        {
            get { return contraAccount; }
            set
            {
                contraAccount = value;
                FirePropertyChanges("ContraAccount");
            }
        }
        CommonMstData taxClass;
        public CommonMstData TaxClass
        {
            get { return taxClass; }
            set
            {
                taxClass = value;
                FirePropertyChanges("TaxClass");
            }
        }
        CommonMstData priceList;
        public CommonMstData PriceList
        {
            get { return priceList; }
            set
            {
                priceList = value;
                FirePropertyChanges("PriceList");
            }
        }
        CommonMstData salesPriceList;
        public CommonMstData SalesPriceList
        {
            get { return salesPriceList; }
            set
            {
                salesPriceList = value;
                FirePropertyChanges("SalesPriceList");
            }
        }
        CommonMstData voucherType;
        public CommonMstData VoucherType
        {
            get { return voucherType; }
            set
            {
                voucherType = value;
                FirePropertyChanges("VoucherType");
            }
        }
        
        CommonMstData executive;
        public CommonMstData Executive
        {
            get { return executive; }
            set
            {
                executive = value;
                FirePropertyChanges("Executive");
            }
        }
        
        //Remark
        private string remarks = string.Empty;
        public string Remarks
        {
            get { return remarks; }
            set
            {
                remarks = value;
                FirePropertyChanges("Remarks");
            }
        }
        
        ItemMstData product;
        public ItemMstData Product
        {
            get { return product; }
            set { product = value; FirePropertyChanges("Product"); }
        }
        CommonMstData unit;
        /// <summary>
        /// Plain text with no relation to VoucherNo in this class; it only stores and notifies.
        /// </summary>
        private string lastVno = string.Empty;
        public string LastVNo
        {
            get { return lastVno; }
            set { lastVno = value; FirePropertyChanges("LastVNo"); }
        }
        SizeSetMstDataNew sizeSetNew;
        public SizeSetMstDataNew SizeSetNew
        {
            get { return sizeSetNew; }
            set
            {
                sizeSetNew = value;
                FirePropertyChanges("SizeSetNew");
            }
        }
        /// <summary>
        /// Every reference field is filled with an empty instance so later code can read members
        /// such as PriceList.Id or Product.RatesDataSource without a null check. Fields are
        /// assigned directly, so no notifications or follow-up logic run during construction.
        /// </summary>
        public RetailPurchaseVouchersAdvHeaderData(RetailPurchaseVouchersAdvViewModel viewModel)
        {
            _viewModel = viewModel;

            branch = new PartyMstData();
            location = new CommonMstData();
            party = new PartyMstData();
            contraAccount = new PartyMstData();
            taxClass = new CommonMstData();
            priceList = new CommonMstData();
            salesPriceList = new CommonMstData();
            voucherType = new CommonMstData();
            executive = new CommonMstData();
            product = new ItemMstData();
            unit = new CommonMstData();
            sizeSetNew = new SizeSetMstDataNew();
        }
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Central change handler for all notifying setters. A setter that assigns a replacement
        /// inside this method re-enters it with the same name; the second pass sees a non-null
        /// value and continues normally.
        /// </summary>
        private void FirePropertyChanges(string propertyName)
        {
            // With no subscriber attached nothing below runs, including the null replacement,
            // repricing and VAT lookup.
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    if (propertyName == "Product")
                    {
                        // A null product becomes an empty ItemMstData; that assignment re-enters
                        // this branch once before the code below runs.
                        if (Product == null)
                        {
                            Product = new ItemMstData();
                        }
                        if (Product != null)
                        {
                            // Copies the product's image and base unit to the entry row before
                            // pricing, because the rate lookup filters on the product's base unit.
                            _viewModel._bodyData.ImagePath = product.ImagePath;
                            _viewModel._bodyData.Unit = Product.BaseUnit;
                            // Rate must be set before or alongside VAT; both read the header date,
                            // so the header date and price list should be set before choosing a
                            // product.
                            SetRateByChangeOfHeaderDateOrHeaderOutputPriceListOrOutputProduct();
                            SetTaxRates();
                            
                        }
                    }
                    else if (propertyName == "Branch")
                    {
                        if (Branch == null)
                        {
                            Branch = new PartyMstData();
                        }
                    }
                    else if (propertyName == "Location")
                    {
                        if (Location == null)
                        {
                            Location = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Party")
                    {
                        if (Party == null)
                        {
                            Party = new PartyMstData();
                        }
                        // Due date is the header date plus the party's due days, for example 30
                        // due days on a voucher dated day 10 gives day 40. Changing Date later
                        // does not recompute it.
                        DueDate = date.AddDays(party.PreferencesData.DueDays);
                        // When party-wise pricing is on, the price list is taken from the view
                        // model's list by matching Id with the party's preferred one; with no
                        // match it is reset to an empty instance. Either assignment raises
                        // "PriceList" and so reprices the body rows.
                        if (LoginUserOptions.EnablePartyWisePriceListInPurchase)
                        {
                            var priceList = _viewModel.PriceListList.Where(x => x.Id.Equals(party.PreferencesData.PriceList.Id)).ToList();
                            if (priceList != null && priceList.Count > 0)
                            {
                                PriceList = priceList[0];
                            }
                            else
                            {
                                PriceList = new CommonMstData();
                            }
                        }
                    }
                    else if (propertyName == "ContraAccount")
                    {
                        if (ContraAccount == null)
                        {
                            ContraAccount = new PartyMstData();
                        }
                    }
                    else if (propertyName == "TaxClass")
                    {
                        if (TaxClass == null)
                        {
                            TaxClass = new CommonMstData();
                        }
                    }
                    else if (propertyName == "PriceList" || propertyName == "Date")
                    {
                        if (PriceList == null)
                        {
                            PriceList = new CommonMstData();
                        }
                        if (PriceList != null)
                        {
                            if (_viewModel._bodyDataSource != null)
                            {
                                foreach (var dr in _viewModel._bodyDataSource)
                                {
                                    // Only rows whose product has a positive Id are repriced,
                                    // which skips empty rows that hold the default ItemMstData.
                                    if (dr.Product.BaseData.Id > 0)
                                    {
                                        dr.SetRateByChangeOfHeaderDateOrHeaderOutputPriceListOrOutputProduct();
                                    }
                                }
                            }
                        }
                    }
                    else if (propertyName == "Date" || propertyName == "PriceList")
                    {
                        if (PriceList == null)
                        {
                            PriceList = new CommonMstData();
                        }
                    }
                    
                    else if (propertyName == "VoucherType")
                    {
                        if (VoucherType == null)
                        {
                            VoucherType = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Executive")
                    {
                        if (Executive == null)
                        {
                            Executive = new CommonMstData();
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Finds the rate for the entry row's product from the price list, date and unit of the
        /// view model's header data. Among the product's rates with the same price list and the
        /// base unit, the newest one effective on or before the header date wins; with rates
        /// effective on day 10 at 100 and day 20 at 120, a header on day 15 gives 100 and one on
        /// day 25 gives 120.
        /// </summary>
        public void SetRateByChangeOfHeaderDateOrHeaderOutputPriceListOrOutputProduct()
        {
            DateTime headerDate = _viewModel._headerData.Date;
            Int64 headerPriceListId = _viewModel._headerData.PriceList.Id;
            if (this.Product.RatesDataSource.Count > 0)
            {
                var enumerableRates = this.product.RatesDataSource.OrderByDescending(rd => rd.EffectiveFrom).Where(rd => rd.EffectiveFrom <= headerDate)
                        .Where(rd => rd.PriceList.Id.Equals(headerPriceListId))
                        .Where(rd => rd.Unit.Id.Equals(product.BaseUnit.Id));
                List<ItemRatesData> rateList = enumerableRates.ToList();
                if (rateList.Count > 0)
                {
                    _viewModel._bodyData.Rate = rateList[0].Rate;
                }
                else
                {
                    // With no product rates, or none matching, the rate is set to 0 rather than
                    // left at the value of a previous product.
                    _viewModel._bodyData.Rate = 0;
                }
            }
            else
            {
                _viewModel._bodyData.Rate = 0;
            }
        }
        /// <summary>
        /// Picks the product's newest tax entry effective on or before the header date for the
        /// header tax class, then looks up its tax rates in the session list by BaseData.Id to set
        /// the entry row's VAT rate and VAT account.
        /// </summary>
        public void SetTaxRates()
        {
            DateTime headerDate = _viewModel._headerData.Date;
            CommonMstData taxClass = _viewModel._headerData.TaxClass;

            if (this.Product.TaxesDataSource.Count > 0)
            {
                var enumerableTaxes = this.product.TaxesDataSource.OrderByDescending(vd => vd.EffectiveFrom).Where(vd => vd.EffectiveFrom <= headerDate)
                                        .Where(vd => vd.TaxClass.Id.Equals(taxClass.Id));
                List<ItemTaxesData> taxList = enumerableTaxes.ToList();
                if (taxList != null && taxList.Count > 0 &&
                    LoginUserSession._taxRatesDataList.Count > 0)
                {
                    var taxRates = LoginUserSession._taxRatesDataList.Where(x => x.BaseData.Id.Equals(taxList[0].TaxRates.Id)).FirstOrDefault();
                    // An unknown tax rates Id sets VAT to 0 and returns early, leaving
                    // VATAccountId as it was.
                    if (taxRates == null)
                    {
                        _viewModel._bodyData.VATRate = 0;
                        return;
                    }
                    _viewModel._bodyData.VATRate = taxRates.VATRate;
                    // Rates flagged DoesNotPostToSalesAccount post VAT to their own sales VAT
                    // account; otherwise VAT goes to the header contra account's Id.
                    if (taxRates.DoesNotPostToSalesAccount)
                    {
                        _viewModel._bodyData.VATAccountId = taxRates.VATAccountIdForSales;
                    }
                    else
                        _viewModel._bodyData.VATAccountId = _viewModel._headerData.ContraAccount.BaseData.Id;
                }
                else
                {
                    // Reached when no tax entry matches or the session tax rates list is empty;
                    // VATAccountId is not changed.
                    _viewModel._bodyData.VATRate = 0;
                }
            }
            else
            {
                _viewModel._bodyData.VATRate = 0;
            }
        }
    }
}
