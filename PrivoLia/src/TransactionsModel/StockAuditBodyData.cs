/*
 * An editable line of a stock audit: a product with its unit, counted quantity, rates and master
 * details, bound to a view through INotifyPropertyChanged. Every setter funnels into
 * FirePropertyChanged, which chains derived updates. Setting Product fills in HSN, maybe LineInfo,
 * and Unit. Unit decides the conversion factor CF. CF, Qty and PQty recompute QtyInBase and DQty.
 * Qty, Rate and DQty tell the owning StockAuditViewModel to refresh its summary. Master data comes
 * from a MasterPropertiesHelper. SetRateMRPAndDiscRateByChangeOfProductOrUnit reads the view
 * model's header date and price list to pick MRP and Rate.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;

namespace PrivoLia.TransactionsModel
{
    /// <summary>
    /// A row must be built with the constructor before any setter runs, because the change chain
    /// calls _viewModel and _mph.
    /// </summary>
    public class StockAuditBodyData  : INotifyPropertyChanged
    {
        /// <summary>
        /// Owning view model. The row calls its UpdateSummaryData and reads its _headerData.
        /// </summary>
        private StockAuditViewModel _viewModel;
        /// <summary>
        /// Source of all master lookups by product id: base unit, HSN, preferred sales unit,
        /// alternative units and rates.
        /// </summary>
        private MasterPropertiesHelper _mph;
        private CommonMstData product = new CommonMstData();
        private CommonMstData color = new CommonMstData();
        private CommonMstData size = new CommonMstData();
        private CommonMstData unit = new CommonMstData();
        private CommonMstData brand = new CommonMstData();
        private CommonMstData category = new CommonMstData();
        /// <summary>
        /// Counted quantity in the selected Unit; QtyInBase holds it in the base unit.
        /// </summary>
        private decimal qty = default(decimal);
        private string lineInfo = string.Empty;
        private string barcodeNumber = string.Empty;
        private int referenceRNo = 0;
        private CommonMstData subCategory = new CommonMstData();
        private string partNo2 = string.Empty;       
        private string consignmentNo = string.Empty;
        private decimal prate = default(decimal);
        private decimal salesRate = default(decimal);
        private decimal mrp = default(decimal);
        /// <summary>
        /// Expiry is held as text; nothing here parses or checks it.
        /// </summary>
        private string expiryDate = string.Empty;
        private ObservableCollection<StockAuditBodyData> sample;
        private CommonMstData type = new CommonMstData();
        private decimal availableQty = default(decimal);
        private CommonMstData rack = new CommonMstData();
        private string styleNo = string.Empty;
        private string hSN = string.Empty;
        /// <summary>
        /// PQty and Qty feed DQty: a change to either sets DQty = PQty - Qty.
        /// </summary>
        private decimal pQty = default(decimal);
        private decimal dQty = default(decimal);
        private decimal rate = default(decimal);
        private int uplug = 0;
        private decimal ratioWithVAT = default(decimal);
        private decimal ratioWithOutVAT = default(decimal);
        private long pendingId = 0;
        private CommonMstData subType = new CommonMstData();
        private CommonMstData style = new CommonMstData();
        private CommonMstData variant = new CommonMstData();
        private decimal marginRate = default(decimal);
        private decimal sDiscRate = default(decimal);
        /// <summary>
        /// Conversion factor from Unit to the product's base unit. It is 1 when Unit is the base
        /// unit, and 0 when no alternative unit matches.
        /// </summary>
        private decimal cf = default(decimal);
        /// <summary>
        /// Always written as qty * cf, whenever CF, Qty or Rate changes.
        /// </summary>
        private decimal qtyInBase = default(decimal);
        public long PendingId
        {
            get { return pendingId; }
            set { pendingId = value; FirePropertyChanged("PendingId"); }
        }
        public decimal RatioWithOutVAT
        { 
            get { return ratioWithOutVAT; } 
            set { ratioWithOutVAT = value; FirePropertyChanged("RatioWithOutVAT"); } 
        }
        public decimal RatioWithVAT
        { 
            get { return ratioWithVAT; } 
            set { ratioWithVAT = value; FirePropertyChanged("RatioWithVAT"); } 
        }
        public int UPLUG
        { 
            get { return uplug; } 
            set { uplug = value; FirePropertyChanged("UPLUG"); } 
        }
        public decimal Rate
        { 
            get { return rate; } 
            set { rate = value; FirePropertyChanged("Rate"); } 
        }
        public decimal PQty
        { 
            get { return pQty; } 
            set { pQty = value; FirePropertyChanged("PQty"); } 
        }
        public decimal DQty
        { 
            get { return dQty; } 
            set { dQty = value; FirePropertyChanged("DQty"); } 
        }
        public string HSN
        { 
            get { return hSN; } 
            set { hSN = value; FirePropertyChanged("HSN"); } 
        }
        public string StyleNo
        { 
            get { return styleNo; } 
            set { styleNo = value; FirePropertyChanged("StyleNo"); } 
        }
        public CommonMstData Rack
        { 
            get { return rack; } 
            set { rack = value; FirePropertyChanged("Rack"); } 
        }
        public decimal AvailableQty
        { 
            get { return availableQty; } 
            set { availableQty = value; FirePropertyChanged("AvailableQty"); } 
        }
        public CommonMstData Type
        { 
            get { return type; } 
            set { type = value; FirePropertyChanged("Type"); } 
        }
        public CommonMstData SubType
        { 
            get { return subType; } 
            set { subType = value; FirePropertyChanged("SubType"); } 
        }       
        public CommonMstData Style
        { 
            get { return style; } 
            set { style = value; FirePropertyChanged("Style"); } 
        }
        public CommonMstData Variant
        { 
            get { return variant; } 
            set { variant = value; FirePropertyChanged("Variant"); } 
        }
        public decimal MarginRate
        { 
            get { return marginRate; } 
            set { marginRate = value; FirePropertyChanged("MarginRate"); } 
        }
        public decimal SDiscRate
        { 
            get { return sDiscRate; } 
            set { sDiscRate = value; FirePropertyChanged("SDiscRate"); } 
        }
        public decimal MRP
        { 
            get { return mrp; } 
            set { mrp = value; FirePropertyChanged("MRP"); } 
        }
        public decimal SalesRate
        { 
            get { return salesRate; } 
            set { salesRate = value; FirePropertyChanged("SalesRate"); } 
        }
        public decimal PRate
        {
            get { return prate; }
            set { prate = value; FirePropertyChanged("PRate"); }
        }
        public string ExpiryDate
        { 
            get { return expiryDate; } 
            set { expiryDate = value; FirePropertyChanged("ExpiryDate"); } 
        }
        public CommonMstData Size
        { 
            get { return size; } 
            set { size = value; FirePropertyChanged("Size"); } 
        }
        public string PartNo2
        { 
            get { return partNo2; } 
            set { partNo2 = value; FirePropertyChanged("PartNo2"); } 
        }        
        public string ConsignmentNo
        { 
            get { return consignmentNo; } 
            set { consignmentNo = value; FirePropertyChanged("ConsignmentNo"); } 
        }
        public CommonMstData SubCategory
        { 
            get { return subCategory; } 
            set { subCategory = value; FirePropertyChanged("SubCategory"); } 
        }
        /// <summary>
        /// Setting CF recomputes QtyInBase, so any change of Unit flows through to the base
        /// quantity.
        /// </summary>
        public decimal CF
        {
            get { return cf; }
            set { cf = value; FirePropertyChanged("CF"); }
        }
        public int ReferenceRNo
        { 
            get { return referenceRNo; } 
            set { referenceRNo = value; FirePropertyChanged("ReferenceRNo"); } 
        }
        public CommonMstData Product
        { 
            get { return product; } 
            set { product = value; FirePropertyChanged("Product"); } 
        }
        public CommonMstData Brand
        { 
            get { return brand; } 
            set { brand = value; FirePropertyChanged("Brand"); } 
        }
        public CommonMstData Category
        { 
            get { return category; } 
            set { category = value; FirePropertyChanged("Category"); } 
        }
        public CommonMstData Color
        { 
            get { return color; } 
            set { color = value; FirePropertyChanged("Color"); } 
        }       
        public CommonMstData Unit
        { 
            get { return unit; } 
            set { unit = value; FirePropertyChanged("Unit"); } 
        }
        public decimal Qty
        { 
            get { return qty; } 
            set { qty = value; FirePropertyChanged("Qty"); } 
        }
        public string LineInfo
        { 
            get { return lineInfo; } 
            set { lineInfo = value; FirePropertyChanged("LineInfo"); } 
        }
        public string BarcodeNumber
        { 
            get { return barcodeNumber; } 
            set { barcodeNumber = value; FirePropertyChanged("BarcodeNumber"); } 
        }
        /// <summary>
        /// Example: Qty 3 in a unit with ConversionFactor 12 gives QtyInBase 36.
        /// </summary>
        public decimal QtyInBase
        {
            get { return qtyInBase; }
            set { qtyInBase = value; FirePropertyChanged("QtyInBase"); }
        }        
        /// <summary>
        /// The empty starting handler makes the event non-null, so the derived-update chain below
        /// always runs.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = (c, g) => { };
        /// <summary>
        /// Each row gets its own MasterPropertiesHelper. Field initializers have already given
        /// every CommonMstData field an empty instance.
        /// </summary>
        public StockAuditBodyData(StockAuditViewModel viewModel)
        {
            _viewModel = viewModel;
            _mph = new MasterPropertiesHelper();
            sample = new ObservableCollection<StockAuditBodyData>();
        }
        /// <summary>
        /// The event fires first, then the chain for that name. Nested setters re-enter this
        /// method, so one assignment can cause several notifications and lookups. Setting Qty
        /// raises Qty, QtyInBase and DQty, and calls UpdateSummaryData twice: once from the DQty
        /// branch and once after it.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    if (propertyName.Equals("Product"))
                    {
                        // A null Product is replaced through the setter. That nested call already
                        // runs the lookups for the empty product, and this call then runs them
                        // again.
                        if (Product == null) { Product = new CommonMstData(); }
                        if (Product != null)
                        {
                            // HSN always comes from the base-unit record for the product. LineInfo
                            // is overwritten with the product name only when the
                            // CopyProductNameToLineInfoInSales option is on.
                            MstBaseUnitData bud = _mph.GetMstBaseUnitDataByGivenId(Product.Id);
                            HSN = bud.HSN;
                            if (LoginUserOptions.CopyProductNameToLineInfoInSales) { LineInfo = product.Name; }
                            ItemPreferencesData prefData = _mph.GetMstPreferencesDataByGivenId(Product.Id);
                            // The preferred sales unit wins when it has a positive id; otherwise
                            // the base unit is used. Either assignment enters the Unit branch,
                            // which sets CF, which sets QtyInBase.
                            if(prefData.SalesUnit.Id > 0) { Unit = prefData.SalesUnit; }
                            else { Unit = bud.BaseUnit; }
                        }
                        else { Unit = new CommonMstData(); CF = 0; Qty = 0; }
                    }
                    else if (propertyName.Equals("Color"))
                    {
                        if (Color == null) { Color = new CommonMstData(); }
                    }
                    else if (propertyName.Equals("Type"))
                    {
                        if (Type == null) { Type = new CommonMstData(); }
                    }
                    else if (propertyName.Equals("SubType"))
                    {
                        if (SubType == null) { SubType = new CommonMstData(); }
                    }
                    else if (propertyName.Equals("Style"))
                    {
                        if (Style == null) { Style = new CommonMstData(); }
                    }
                    else if (propertyName.Equals("Variant"))
                    {
                        if (Variant == null) { Variant = new CommonMstData(); }
                    }
                    else if (propertyName.Equals("Size"))
                    {
                        if (size == null) { Size = new CommonMstData(); }
                    }
                    else if (propertyName.Equals("Unit"))
                    {
                        // Uses the current Product.Id. With the initial empty product, the lookup
                        // runs for that empty product's id.
                        if (Unit == null) { Unit = new CommonMstData(); }
                        MstBaseUnitData bud = _mph.GetMstBaseUnitDataByGivenId(Product.Id);
                        // The base unit needs no conversion, so CF is 1 and QtyInBase equals Qty.
                        if(bud.BaseUnit.Id == Unit.Id) { CF = 1; }
                        else
                        {
                            // CF is first reset to 0 so a unit from an earlier product cannot keep
                            // its old factor. The loop then takes the first alternative unit whose
                            // id matches.
                            List<ItemAlternativeUnitsData> tlist = _mph.GetMstAlternativeUnitsDataListByGivenId(Product.Id);
                            CF = 0;
                            foreach (ItemAlternativeUnitsData item in tlist)
                            {
                                // CF converts the chosen unit to the base unit. If no alternative
                                // unit matches, CF stays 0 and QtyInBase is recalculated as 0.
                                if(item.AlternativeUnit.Id == Unit.Id) { CF = item.ConversionFactor; break; }
                            }
                        }
                    }
                    else if (propertyName.Equals("CF")) { QtyInBase = qty * cf; }
                    else if (propertyName.Equals("Qty") || propertyName.Equals("Rate"))
                    {
                        // The Rate branch also lands here, so a new rate from
                        // SetRateMRPAndDiscRateByChangeOfProductOrUnit recomputes the quantities
                        // and refreshes the summary.
                        QtyInBase = qty * cf;
                        // Example: PQty 10 and Qty 7 give DQty 3. Qty above PQty gives a negative
                        // DQty.
                        DQty = pQty - qty;
                        // Setting DQty just above has already called UpdateSummaryData through the
                        // DQty branch, so this call runs it a second time.
                        _viewModel.UpdateSummaryData();
                    }
                    else if (propertyName.Equals("Rack"))
                    {
                        if (Rack == null) { Rack = new CommonMstData(); }
                    }
                    else if (propertyName.Equals("PQty") ) { DQty = pQty - qty; }
                    else if (propertyName.Equals("DQty")) { _viewModel.UpdateSummaryData(); }

                }
            }
        }

        /// <summary>
        /// Sets MRP and Rate from the product's rate list for the header's date, price list and
        /// this row's Unit. Every path that finds no match sets both to 0. Setting Rate triggers
        /// the quantity and summary updates.
        /// </summary>
        public void SetRateMRPAndDiscRateByChangeOfProductOrUnit()
        {
            // Both values come from the owning view model's header, so call this after the header
            // date and price list are set.
            DateTime dDate = _viewModel._headerData.Date;
            long dPriceListId = _viewModel._headerData.PriceList.Id;
            // Without a selected price list (id 0 or less) no rate can apply, and both values are
            // zeroed.
            if (dPriceListId > 0)
            {
                List<ItemRatesData> rateDataList = new List<ItemRatesData>();
                rateDataList = _mph.GetMstRatesDataByGivenId(Product.Id);
                if (rateDataList.Count > 0)
                {
                    // Keeps only rates effective on or before the header date, for the same price
                    // list and unit, with the newest first. Example: entries effective from day 1
                    // and day 15 with a header date of day 10 leave only day 1, so that entry is
                    // used.
                    var rates = (from rd in rateDataList
                                 orderby rd.EffectiveFrom descending
                                 where rd.EffectiveFrom <= dDate
                                 where rd.PriceList.Id.Equals(dPriceListId)
                                 where rd.Unit.Id.Equals(unit.Id)
                                 select rd);
                    List<ItemRatesData> ratesList = rates.ToList();
                    if (ratesList.Count > 0)
                    {
                        // The first element is the newest rate in effect, so older rows for the
                        // same price list and unit are ignored.
                        MRP = ratesList[0].MRP;
                        Rate = ratesList[0].Rate;
                    }
                    else { MRP = 0; Rate = 0; }
                }
                else { MRP = 0; Rate = 0; }
            }
            else { MRP = 0; Rate = 0; }
        }
    }
}
