/*
 * Represents one line of a physical stock check and keeps its derived values in step as the line
 * is edited. Every setter stores its value and calls FirePropertyChanged, which notifies listeners
 * and then reacts by property name. Choosing a product loads its HSN, default unit and price.
 * Choosing a unit sets the conversion factor and re-prices the line. Quantity changes recompute
 * QtyInBase and DQty (PQty minus Qty). Master data comes from a MasterPropertiesHelper, prices
 * depend on the owning view model's header date and price list, and quantity, rate and difference
 * changes call back into the view model to refresh its summaries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using TalleTor.Constants;
using System.Data;
using System.Collections.ObjectModel;
using System.Windows;
using TalleTor.Helpers;
using TalleTor.DataModel;


namespace PrivoLia
{
    public class PhysicalStockCheckBodyData : INotifyPropertyChanged
    {
        /// <summary>
        /// Owning view model. It supplies the header date and price list for pricing and receives
        /// the summary-update calls; it must be non-null, because those calls are made without a
        /// null check.
        /// </summary>
        private PhysicalStockCheckViewModel _viewModel;
        /// <summary>
        /// Created per line in the constructor; all product, unit, preference and rate lookups go
        /// through it.
        /// </summary>
        private MasterPropertiesHelper _mph;
        public PhysicalStockCheckBodyData(PhysicalStockCheckViewModel viewModel)
        {
            _viewModel = viewModel;
            _mph = new MasterPropertiesHelper();
            sample = new ObservableCollection<PhysicalStockCheckBodyData>();
        }

        /// <summary>
        /// Starts with an empty handler, so raising the event needs no subscriber.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };
        /// <summary>
        /// Listeners are notified before the dependent recalculation runs, and each recalculation
        /// assigns through public setters, so one edit can cascade. For example, setting Product
        /// sets Unit, which sets CF, which sets QtyInBase. Pricing then sets Rate, which refreshes
        /// the view-model summary.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!String.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    if (propertyName.Equals("Product"))
                    {
                        // A null product is swapped for an empty CommonMstData. The assignment
                        // re-enters this method, so the lookups below run for that empty object in
                        // the inner call and again when the outer call continues.
                        if (Product == null)
                        {
                            Product = new CommonMstData();
                        }

                        if (Product != null)
                        {
                            MstBaseUnitData ItemDetails = _mph.GetMstBaseUnitDataByGivenId(Product.Id);
                            // HSN is copied from the item's base-unit record for the chosen
                            // product.
                            HSN = ItemDetails.HSN;

                            // When this user option is on, LineInfo is overwritten with the
                            // product name on every product change.
                            if (LoginUserOptions.CopyProductNameToLineInfoInSales)
                            {
                                this.LineInfo = product.Name;
                            }

                            ItemPreferencesData ItemPreferencesData = _mph.GetMstPreferencesDataByGivenId(Product.Id);
                            // A sales unit from the item's preferences wins when its Id is
                            // positive; otherwise the base unit is used. Assigning Unit runs the
                            // Unit branch, which sets CF and prices the line.
                            if (ItemPreferencesData.SalesUnit.Id > 0)
                            {
                                Unit = ItemPreferencesData.SalesUnit;
                            }
                            else
                            {
                                Unit = ItemDetails.BaseUnit;
                            }

                            // Prices the line for the final Product and Unit, after the Unit
                            // handler has already run the same lookup.
                            SetRateMRPAndDiscRateByChangeOfProductOrUnit();
                        }
                        else
                        {
                            Unit = new CommonMstData();
                            CF = 0;
                            Qty = 0;
                        }
                    }
                    else if (propertyName.Equals("Color"))
                    {
                        // Color, Type, SubType, Style, Variant, Size and Rack only have a null
                        // replaced with an empty CommonMstData; they trigger no other
                        // recalculation.
                        if (Color == null)
                        {
                            Color = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("Type"))
                    {
                        if (Type == null)
                        {
                            Type = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("SubType"))
                    {
                        if (SubType == null)
                        {
                            SubType = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("Style"))
                    {
                        if (Style == null)
                        {
                            Style = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("Variant"))
                    {
                        if (Variant == null)
                        {
                            Variant = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("Size"))
                    {
                        if (size == null)
                        {
                            Size = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("Unit"))
                    {
                        // Unit is made non-null before its Id is compared below; the lookup uses
                        // Product.Id, so Product is expected to be set.
                        if (Unit == null)
                        {
                            Unit = new CommonMstData();
                        }

                        // CF is 1 for the base unit. Otherwise the first alternative unit whose Id
                        // matches supplies the factor, and if none matches, CF keeps its previous
                        // value. Rate and MRP are then refreshed for the new unit.
                        MstBaseUnitData ItemDetails = _mph.GetMstBaseUnitDataByGivenId(Product.Id);
                        if (ItemDetails.BaseUnit.Id == Unit.Id)
                        {
                            // Each CF assignment fires the CF branch, which recomputes QtyInBase
                            // from the current quantity.
                            this.CF = 1;
                        }
                        else
                        {
                            List<ItemAlternativeUnitsData> ItemAlternativeUnits = _mph.GetMstAlternativeUnitsDataListByGivenId(Product.Id);
                            foreach (ItemAlternativeUnitsData unit in ItemAlternativeUnits)
                            {
                                if (unit.AlternativeUnit.Id == Unit.Id)
                                {
                                    this.CF = unit.ConversionFactor;
                                    break;
                                }
                            }
                        }

                        SetRateMRPAndDiscRateByChangeOfProductOrUnit();
                    }
                    else if (propertyName.Equals("CF"))
                    {
                        // Base quantity is quantity times conversion factor: Qty 3 with CF 12
                        // gives QtyInBase 36. cf starts at 0, so QtyInBase stays 0 until a unit
                        // handler sets CF.
                        this.QtyInBase = this.qty * this.cf;
                    }
                    else if ((propertyName.Equals("Qty")) || (propertyName.Equals("Rate")))
                    {
                        // Rate shares this branch, so a rate set by the pricing lookup also
                        // recomputes the quantities and refreshes the stock-check summary.
                        this.QtyInBase = this.qty * this.cf;
                        // DQty is PQty minus Qty and can be negative: PQty 10 with Qty 7 gives 3,
                        // and PQty 5 with Qty 7 gives -2. Assigning it fires the DQty branch, so a
                        // Qty edit leads to both view-model summary calls.
                        this.DQty = this.pQty - this.qty;
                        _viewModel.UpdatePhysicalStockCheckSummaryData();
                    }
                    else if (propertyName.Equals("Rack"))
                    {
                        if (Rack == null)
                        {
                            Rack = new CommonMstData();
                        }
                    }
                    else if ((propertyName.Equals("PQty")))
                    {
                        // Only DQty depends on PQty; QtyInBase is left unchanged.
                        this.DQty = this.pQty - this.qty;
                    }
                    else if ((propertyName.Equals("DQty")))
                    {
                        // A different view-model update from the one used for Qty and Rate. It
                        // runs on every DQty assignment, whether the value came from the Qty
                        // branch, the PQty branch or a direct set.
                        _viewModel.UpdateSummaryData();
                    }
                }
            }
        }

        /// <summary>
        /// Looks up Rate and MRP for the current product and unit from the item's rate list, using
        /// the owning view model's header date and price list. Both are set to 0 when no price list
        /// is chosen (Id 0 or less), when the item has no rates, or when no row matches.
        /// </summary>
        public void SetRateMRPAndDiscRateByChangeOfProductOrUnit()
        {
            DateTime headerDate = _viewModel._headerData.Date;
            long headerPriceListId = _viewModel._headerData.PriceList.Id;

            if (headerPriceListId > 0)
            {
                List<ItemRatesData> itemRates = new List<ItemRatesData>();
                itemRates = _mph.GetMstRatesDataByGivenId(Product.Id);

                if (itemRates.Count > 0)
                {
                    // Rows are sorted newest EffectiveFrom first, then filtered to those effective
                    // on or before the header date for the header price list and this unit. Where
                    // keeps the sort order, so the first row is the latest applicable rate. With
                    // matching rows effective before and after the header date, only the earlier
                    // survives. Between two earlier rows the more recent wins, and ties keep the
                    // helper's list order because OrderByDescending is stable.
                    List<ItemRatesData> matchingRates = itemRates
                        .OrderByDescending(rd => rd.EffectiveFrom)
                        .Where(rd => rd.EffectiveFrom <= headerDate)
                        .Where(rd => rd.PriceList.Id.Equals(headerPriceListId))
                        .Where(rd => rd.Unit.Id.Equals(unit.Id))
                        .ToList();

                    if (matchingRates.Count > 0)
                    {
                        // MRP and Rate come from the same row. Setting Rate fires the Rate branch,
                        // which refreshes quantities and the summary.
                        MRP = matchingRates[0].MRP;
                        Rate = matchingRates[0].Rate;
                    }
                    else
                    {
                        MRP = 0;
                        Rate = 0;
                    }
                }
                else
                {
                    MRP = 0;
                    Rate = 0;
                }
            }
            else
            {
                MRP = 0;
                Rate = 0;
            }
        }

        /// <summary>
        /// Every CommonMstData field starts as an empty object rather than null. The null checks in
        /// FirePropertyChanged keep the properties that have one from staying null after a set.
        /// </summary>
        private CommonMstData product = new CommonMstData();
        private CommonMstData color = new CommonMstData();

        private CommonMstData size = new CommonMstData();

        private CommonMstData unit = new CommonMstData();

        private CommonMstData brand = new CommonMstData();

        private CommonMstData category = new CommonMstData();

        private decimal qty = 0;

        private string lineInfo = String.Empty;

        private string barcodeNumber = String.Empty;

        private int referenceRNo = 0;

        private CommonMstData subCategory = new CommonMstData();

        private string partNo2 = String.Empty;

        private string consignmentNo = String.Empty;

        private decimal prate = 0;

        private decimal salesRate = 0;

        private decimal mrp = 0;

        private string expiryDate = String.Empty;
        private CommonMstData type = new CommonMstData();
        private decimal availableQty = 0;
        private CommonMstData rack = new CommonMstData();
        private string styleNo = String.Empty;
        private string hSN = String.Empty;
        /// <summary>
        /// PQty and Qty together feed DQty; their changes are handled in FirePropertyChanged.
        /// </summary>
        private decimal pQty = 0;
        private decimal dQty = 0;
        private decimal rate = 0;
        private int uplug = 0;
        private decimal ratioWithVAT = 0;
        private decimal ratioWithOutVAT = 0;
        private CommonMstData subType = new CommonMstData();
        private CommonMstData style = new CommonMstData();
        private CommonMstData variant = new CommonMstData();
        private decimal marginRate = 0;
        private decimal sDiscRate = 0;
        /// <summary>
        /// Conversion factor applied to Qty to get QtyInBase; it is 1 when the base unit is chosen.
        /// </summary>
        private decimal cf = 0;
        private decimal qtyInBase = 0;
        private ObservableCollection<PhysicalStockCheckBodyData> sample;

        public decimal RatioWithOutVAT
        {
            get
            {
                return ratioWithOutVAT;
            }
            set
            {
                this.ratioWithOutVAT = value;
                this.FirePropertyChanged("RatioWithOutVAT");
            }
        }
        public decimal RatioWithVAT
        {
            get
            {
                return ratioWithVAT;
            }
            set
            {
                this.ratioWithVAT = value;
                this.FirePropertyChanged("RatioWithVAT");
            }
        }

        public int UPLUG
        {
            get
            {
                return uplug;
            }
            set
            {
                this.uplug = value;
                this.FirePropertyChanged("UPLUG");
            }
        }

        /// <summary>
        /// Setting Rate, including from the pricing lookup, recomputes QtyInBase and DQty and
        /// refreshes the view-model summary.
        /// </summary>
        public decimal Rate
        {
            get
            {
                return rate;
            }
            set
            {
                this.rate = value;
                this.FirePropertyChanged("Rate");
            }
        }

        /// <summary>
        /// Setting this recomputes DQty, which in turn triggers UpdateSummaryData.
        /// </summary>
        public decimal PQty
        {
            get
            {
                return pQty;
            }
            set
            {
                this.pQty = value;
                this.FirePropertyChanged("PQty");
            }
        }

        /// <summary>
        /// Normally derived as PQty minus Qty; a direct set still triggers the view-model summary
        /// update.
        /// </summary>
        public decimal DQty
        {
            get
            {
                return dQty;
            }
            set
            {
                this.dQty = value;
                this.FirePropertyChanged("DQty");
            }
        }

        public string HSN
        {
            get
            {
                return hSN;
            }
            set
            {
                this.hSN = value;
                this.FirePropertyChanged("HSN");
            }
        }

        public string StyleNo
        {
            get
            {
                return styleNo;
            }
            set
            {
                this.styleNo = value;
                this.FirePropertyChanged("StyleNo");
            }
        }

        public CommonMstData Rack
        {
            get
            {
                return rack;
            }
            set
            {
                this.rack = value;
                this.FirePropertyChanged("Rack");
            }
        }

        public decimal AvailableQty
        {
            get
            {
                return availableQty;
            }
            set
            {
                this.availableQty = value;
                this.FirePropertyChanged("AvailableQty");
            }
        }



        public CommonMstData Type
        {
            get
            {
                return type;
            }
            set
            {
                this.type = value;
                this.FirePropertyChanged("Type");
            }
        }

        public CommonMstData SubType
        {
            get
            {
                return subType;
            }
            set
            {
                this.subType = value;
                this.FirePropertyChanged("SubType");
            }
        }

        public CommonMstData Style
        {
            get
            {
                return style;
            }
            set
            {
                this.style = value;
                this.FirePropertyChanged("Style");
            }
        }

        public CommonMstData Variant
        {
            get
            {
                return variant;
            }
            set
            {
                this.variant = value;
                this.FirePropertyChanged("Variant");
            }
        }

        public decimal MarginRate
        {
            get
            {
                return marginRate;
            }
            set
            {
                this.marginRate = value;
                this.FirePropertyChanged("MarginRate");
            }
        }

        public decimal SDiscRate
        {
            get
            {
                return sDiscRate;
            }
            set
            {
                this.sDiscRate = value;
                this.FirePropertyChanged("SDiscRate");
            }
        }

        /// <summary>
        /// Set by the pricing lookup; its name has no branch in FirePropertyChanged, so it drives
        /// no recalculation.
        /// </summary>
        public decimal MRP
        {
            get
            {
                return mrp;
            }
            set
            {
                this.mrp = value;
                this.FirePropertyChanged("MRP");
            }
        }
        public decimal SalesRate
        {
            get
            {
                return salesRate;
            }
            set
            {
                this.salesRate = value;
                this.FirePropertyChanged("SalesRate");
            }
        }

        public decimal PRate
        {
            get
            {
                return prate;
            }
            set
            {
                this.prate = value;
                this.FirePropertyChanged("PRate");
            }
        }


        public string ExpiryDate
        {
            get
            {
                return expiryDate;
            }
            set
            {
                this.expiryDate = value;
                this.FirePropertyChanged("ExpiryDate");
            }
        }

        public CommonMstData Size
        {
            get
            {
                return size;
            }
            set
            {
                this.size = value;
                this.FirePropertyChanged("Size");
            }
        }

        public string PartNo2
        {
            get
            {
                return partNo2;
            }
            set
            {
                this.partNo2 = value;
                this.FirePropertyChanged("PartNo2");
            }
        }

        public string ConsignmentNo
        {
            get
            {
                return consignmentNo;
            }
            set
            {
                this.consignmentNo = value;
                this.FirePropertyChanged("ConsignmentNo");
            }
        }

        public CommonMstData SubCategory
        {
            get
            {
                return subCategory;
            }
            set
            {
                this.subCategory = value;
                this.FirePropertyChanged("SubCategory");
            }
        }

        /// <summary>
        /// Setting CF recomputes QtyInBase from the current Qty.
        /// </summary>
        public decimal CF
        {
            get
            {
                return cf;
            }
            set
            {
                this.cf = value;
                this.FirePropertyChanged("CF");
            }
        }


        public int ReferenceRNo
        {
            get
            {
                return referenceRNo;
            }
            set
            {
                this.referenceRNo = value;
                this.FirePropertyChanged("ReferenceRNo");
            }
        }


        /// <summary>
        /// Setting a product drives the chain in FirePropertyChanged. The setter does not compare
        /// values, so reselecting the same product repeats the lookups and resets Unit, and
        /// LineInfo when the copy option is on.
        /// </summary>
        public CommonMstData Product
        {
            get
            {
                return product;
            }
            set
            {
                this.product = value;
                this.FirePropertyChanged("Product");
            }
        }

        public CommonMstData Brand
        {
            get
            {
                return brand;
            }
            set
            {
                this.brand = value;
                this.FirePropertyChanged("Brand");
            }
        }

        public CommonMstData Category
        {
            get
            {
                return category;
            }
            set
            {
                this.category = value;
                this.FirePropertyChanged("Category");
            }
        }

        public CommonMstData Color
        {
            get
            {
                return color;
            }
            set
            {
                this.color = value;
                this.FirePropertyChanged("Color");
            }
        }

        /// <summary>
        /// Setting a unit recalculates CF and re-prices the line; both steps read Product.Id.
        /// </summary>
        public CommonMstData Unit
        {
            get
            {
                return unit;
            }
            set
            {
                this.unit = value;
                this.FirePropertyChanged("Unit");
            }
        }


        /// <summary>
        /// Setting this recomputes QtyInBase and DQty and leads to both view-model summary updates.
        /// </summary>
        public decimal Qty
        {
            get
            {
                return qty;
            }
            set
            {
                this.qty = value;
                this.FirePropertyChanged("Qty");
            }
        }

        public string LineInfo
        {
            get
            {
                return lineInfo;
            }
            set
            {
                this.lineInfo = value;
                this.FirePropertyChanged("LineInfo");
            }
        }

        public string BarcodeNumber
        {
            get
            {
                return barcodeNumber;
            }
            set
            {
                this.barcodeNumber = value;
                this.FirePropertyChanged("BarcodeNumber");
            }
        }

        /// <summary>
        /// Derived as Qty times CF; its own name has no dependent branch.
        /// </summary>
        public decimal QtyInBase
        {
            get
            {
                return qtyInBase;
            }
            set
            {
                this.qtyInBase = value;
                this.FirePropertyChanged("QtyInBase");
            }
        }
    }
}
