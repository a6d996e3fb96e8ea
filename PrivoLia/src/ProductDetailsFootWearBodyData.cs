/*
 * Models one footwear product entry row: product and classification lookups, price list and date,
 * purchase and sales rates with discounts, MRP, margin and twenty size quantities, each raising
 * PropertyChanged. FirePropertyChanged then applies the rule for the changed name. It replaces
 * null lookups with new CommonMstData, refreshes TotalQty from the size quantities, and recomputes
 * rates, discounts and margin from each other, often by assigning another property whose
 * notification cascades further. A Product change pulls unit data from MasterPropertiesHelper and
 * then loads MRP and PurchaseRate for the current price list, unit and date. The
 * marginpercentageHit flag breaks the loop between Margin and SalesRate.
 */
using TalleTor.Constants;
using TalleTor.DataModel;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using TalleTor.Helpers;

namespace PrivoLia
{
    public class ProductDetailsFootWearBodyData : INotifyPropertyChanged
    {
        #region Events
        /// <summary>
        /// Starting with an empty delegate keeps the event non-null, so the recalculation rules
        /// below run even when nothing has subscribed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };
        #endregion

        #region Constructor
        /// <summary>
        /// The helper is the source for base unit and rate lookups on a Product change. It is
        /// created here, before any property setter can need it.
        /// </summary>
        public ProductDetailsFootWearBodyData()
        {
            _mph = new MasterPropertiesHelper();
        }
        #endregion

        #region Attributes

        #region P-H-P-Attributes
        /// <summary>
        /// When false, a SalesRate above a positive MRP is reset to 0 by the SalesRate and MRP
        /// branches.
        /// </summary>
        public bool AMLTSR { get { return amltsr; } set { amltsr = value; FirePropertyChanged("AMLTSR"); } }
        public DateTime Date { get { return date; } set { date = value; FirePropertyChanged("Date"); } }
        /// <summary>
        /// Its Id selects the rate rows in SetRateMRPAndDiscRateByChangeOfProductOrUnit. An Id of 0
        /// or less makes MRP and PurchaseRate 0.
        /// </summary>
        public CommonMstData PriceList { get { return priceList; } set { priceList = value; FirePropertyChanged("PriceList"); } }
        public CommonMstData Unit { get { return unit; } set { unit = value; FirePropertyChanged("Unit"); } }
        public long IsSerialNoProduct { get { return isSerialNoProduct; } set { isSerialNoProduct = value; FirePropertyChanged("IsSerialNoProduct"); } }
        public CommonMstData FromSize { get { return fromSize; } set { fromSize = value; FirePropertyChanged("FromSize"); } }
        public CommonMstData ToSize { get { return toSize; } set { toSize = value; FirePropertyChanged("ToSize"); } }
        public string PartNo2 { get { return partNo2; } set { partNo2 = value; FirePropertyChanged("PartNo2"); } }
        public decimal MRP { get { return mRP; } set { mRP = value; FirePropertyChanged("MRP"); } }
        /// <summary>
        /// Setting this triggers the unit and rate lookup in FirePropertyChanged, so assign
        /// PriceList, Date and any other lookup inputs before Product.
        /// </summary>
        public CommonMstData Product { get { return product; } set { product = value; FirePropertyChanged("Product"); } }
        public CommonMstData Category { get { return category; } set { category = value; FirePropertyChanged("Category"); } }
        public CommonMstData SubCategory { get { return subCategory; } set { subCategory = value; FirePropertyChanged("SubCategory"); } }
        public CommonMstData Type { get { return type; } set { type = value; FirePropertyChanged("Type"); } }
        public CommonMstData SubType { get { return subType; } set { subType = value; FirePropertyChanged("SubType"); } }
        public CommonMstData Variant { get { return variant; } set { variant = value; FirePropertyChanged("Variant"); } }
        public CommonMstData Style { get { return style; } set { style = value; FirePropertyChanged("Style"); } }
        public CommonMstData Color { get { return color; } set { color = value; FirePropertyChanged("Color"); } }
        public CommonMstData Size { get { return size; } set { size = value; FirePropertyChanged("Size"); } }
        public decimal PurchaseRate { get { return purchaseRate; } set { purchaseRate = value; FirePropertyChanged("PurchaseRate"); } }
        public decimal Margin { get { return margin; } set { margin = value; FirePropertyChanged("Margin"); } }
        public decimal SalesRate { get { return salesRate; } set { salesRate = value; FirePropertyChanged("SalesRate"); } }
        public decimal SizeQty1 { get { return sizeQty1; } set { sizeQty1 = value; FirePropertyChanged("SizeQty1"); } }
        public decimal SizeQty2 { get { return sizeQty2; } set { sizeQty2 = value; FirePropertyChanged("SizeQty2"); } }
        public decimal SizeQty3 { get { return sizeQty3; } set { sizeQty3 = value; FirePropertyChanged("SizeQty3"); } }
        public decimal SizeQty4 { get { return sizeQty4; } set { sizeQty4 = value; FirePropertyChanged("SizeQty4"); } }
        public decimal SizeQty5 { get { return sizeQty5; } set { sizeQty5 = value; FirePropertyChanged("SizeQty5"); } }
        public decimal SizeQty6 { get { return sizeQty6; } set { sizeQty6 = value; FirePropertyChanged("SizeQty6"); } }
        public decimal SizeQty7 { get { return sizeQty7; } set { sizeQty7 = value; FirePropertyChanged("SizeQty7"); } }
        public decimal SizeQty8 { get { return sizeQty8; } set { sizeQty8 = value; FirePropertyChanged("SizeQty8"); } }
        public decimal SizeQty9 { get { return sizeQty9; } set { sizeQty9 = value; FirePropertyChanged("SizeQty9"); } }
        public decimal SizeQty10 { get { return sizeQty10; } set { sizeQty10 = value; FirePropertyChanged("SizeQty10"); } }
        public decimal SizeQty11 { get { return sizeQty11; } set { sizeQty11 = value; FirePropertyChanged("SizeQty11"); } }
        public decimal SizeQty12 { get { return sizeQty12; } set { sizeQty12 = value; FirePropertyChanged("SizeQty12"); } }
        public decimal SizeQty13 { get { return sizeQty13; } set { sizeQty13 = value; FirePropertyChanged("SizeQty13"); } }
        public decimal SizeQty14 { get { return sizeQty14; } set { sizeQty14 = value; FirePropertyChanged("SizeQty14"); } }
        public decimal SizeQty15 { get { return sizeQty15; } set { sizeQty15 = value; FirePropertyChanged("SizeQty15"); } }
        public decimal SizeQty16 { get { return sizeQty16; } set { sizeQty16 = value; FirePropertyChanged("SizeQty16"); } }
        public decimal SizeQty17 { get { return sizeQty17; } set { sizeQty17 = value; FirePropertyChanged("SizeQty17"); } }
        public decimal SizeQty18 { get { return sizeQty18; } set { sizeQty18 = value; FirePropertyChanged("SizeQty18"); } }
        public decimal SizeQty19 { get { return sizeQty19; } set { sizeQty19 = value; FirePropertyChanged("SizeQty19"); } }
        public decimal SizeQty20 { get { return sizeQty20; } set { sizeQty20 = value; FirePropertyChanged("SizeQty20"); } }
        /// <summary>
        /// Recomputed as the sum of SizeQty1 to SizeQty20 whenever any of them changes, so a value
        /// assigned directly lasts only until the next size quantity change.
        /// </summary>
        public decimal TotalQty { get { return totalQty; } set { totalQty = value; FirePropertyChanged("TotalQty"); } }
        public string Barcode { get { return barcode; } set { barcode = value; FirePropertyChanged("Barcode"); } }
        public string ConsignmentNo { get { return consignmentNo; } set { consignmentNo = value; FirePropertyChanged("StyleNo"); } }
        public CommonMstData Brand { get { return brand; } set { brand = value; FirePropertyChanged("Brand"); } }
        public decimal PDiscRate { get { return pDiscRate; } set { pDiscRate = value; FirePropertyChanged("PDiscRate"); } }
        public decimal PDiscount { get { return pdiscount; } set { pdiscount = value; FirePropertyChanged("PDiscount"); } }
        public decimal SDiscRate { get { return sDiscRate; } set { sDiscRate = value; FirePropertyChanged("SDiscRate"); } }
        public decimal SDiscount { get { return sDiscount; } set { sDiscount = value; FirePropertyChanged("SDiscount"); } }
        public decimal NetSRate { get { return netSRate; } set { netSRate = value; FirePropertyChanged("NetSRate"); } }
        public decimal NetPurRate { get { return netPurRate; } set { netPurRate = value; FirePropertyChanged("NetPurRate"); } }
        #endregion

        #region H-D-P-Attributes
        /// <summary>
        /// Lookup fields start as new instances so the rate lookup and bindings can read their Id
        /// without a null check.
        /// </summary>
        CommonMstData product = new CommonMstData();
        CommonMstData category = new CommonMstData();
        CommonMstData subCategory = new CommonMstData();
        CommonMstData type = new CommonMstData();
        CommonMstData subType = new CommonMstData();
        CommonMstData variant = new CommonMstData();
        CommonMstData style = new CommonMstData();
        CommonMstData color = new CommonMstData();
        CommonMstData size = new CommonMstData();
        CommonMstData fromSize = new CommonMstData();
        CommonMstData toSize = new CommonMstData();
        CommonMstData unit = new CommonMstData();
        /// <summary>
        /// Unlike the other lookups this starts as null. It is replaced with a new instance only
        /// when Brand is assigned null.
        /// </summary>
        CommonMstData brand;
        long isSerialNoProduct = 0;
        decimal purchaseRate = 0;
        decimal mRP = 0;
        decimal margin = 0;
        decimal salesRate = 0;
        decimal sizeQty1 = 0;
        decimal sizeQty2 = 0;
        decimal sizeQty3 = 0;
        decimal sizeQty4 = 0;
        decimal sizeQty5 = 0;
        decimal sizeQty6 = 0;
        decimal sizeQty7 = 0;
        decimal sizeQty8 = 0;
        decimal sizeQty9 = 0;
        decimal sizeQty10 = 0;
        decimal sizeQty11 = 0;
        decimal sizeQty12 = 0;
        decimal sizeQty13 = 0;
        decimal sizeQty14 = 0;
        decimal sizeQty15 = 0;
        decimal sizeQty16 = 0;
        decimal sizeQty17 = 0;
        decimal sizeQty18 = 0;
        decimal sizeQty19 = 0;
        decimal sizeQty20 = 0;
        decimal totalQty = 0;
        string barcode = string.Empty;
        string consignmentNo = string.Empty;
        string partNo2 = string.Empty;
        decimal pDiscRate = 0;
        decimal pdiscount = 0;
        decimal sDiscRate = 0;
        decimal sDiscount = 0;
        decimal netSRate = 0;
        decimal netPurRate = 0;
        /// <summary>
        /// Captured when the row is created. It serves as the cut-off date for rate rows, whose
        /// EffectiveFrom must not be later.
        /// </summary>
        DateTime date = DateTime.Now;
        CommonMstData priceList = new CommonMstData();
        bool amltsr = false;
        #endregion

        #region Vriables

        #region MasterPropertiesHelper Object
        MasterPropertiesHelper _mph;
        #endregion

        /// <summary>
        /// Set while the Margin or SalesRate branch is assigning the other, so the nested Margin
        /// notification does not derive SalesRate again.
        /// </summary>
        bool marginpercentageHit = false;
        #endregion

        #endregion

        // tell any subscriber that a specific property has been changed
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    // Subscribers are notified first. Each branch then updates dependent
                    // properties, whose setters raise their own notifications and may re-enter
                    // this method.
                    if (propertyName.Equals("Product"))
                    {
                        // Reassigning through the setter raises a nested Product notification,
                        // which runs this same branch for the new instance.
                        if (Product == null) { Product = new CommonMstData(); }
                        if (Product != null)
                        {
                            // When no base unit record comes back, IsSerialNoProduct and Unit keep
                            // their previous values, but the rate lookup below still runs.
                            MstBaseUnitData mstBaseUnit = _mph.GetMstBaseUnitDataByGivenId(Product.Id);
                            if (mstBaseUnit != null)
                            {
                                IsSerialNoProduct = mstBaseUnit.IsSerialNoProduct;
                                // Unit is updated before the rate lookup because that lookup
                                // filters by the unit field.
                                Unit = mstBaseUnit.BaseUnit;
                            }
                            SetRateMRPAndDiscRateByChangeOfProductOrUnit();
                        }
                    }
                    else if (propertyName.Equals("PriceList"))
                    {
                        // Each of these branches swaps a null for a new CommonMstData, which
                        // raises a second notification for the same name; the nested call finds a
                        // value and stops.
                        if (PriceList == null) { PriceList = new CommonMstData(); }
                    }
                    else if (propertyName.Equals("FromSize"))
                    {
                        if (FromSize == null) { FromSize = new CommonMstData(); }
                    }
                    else if (propertyName.Equals("ToSize"))
                    {
                        if (ToSize == null) { ToSize = new CommonMstData(); }
                    }
                    else if (propertyName.Equals("Category"))
                    {
                        if (Category == null) { Category = new CommonMstData(); }
                    }
                    else if (propertyName.Equals("SubCategory"))
                    {
                        if (SubCategory == null) { SubCategory = new CommonMstData(); }
                    }
                    else if (propertyName.Equals("Type"))
                    {
                        if (Type == null) { Type = new CommonMstData(); }
                    }
                    else if (propertyName.Equals("SubType"))
                    {
                        if (SubType == null) { SubType = new CommonMstData(); }
                    }
                    else if (propertyName.Equals("Variant"))
                    {
                        if (Variant == null) { Variant = new CommonMstData(); }
                    }
                    else if (propertyName.Equals("Style"))
                    {
                        if (Style == null) { Style = new CommonMstData(); }
                    }
                    else if (propertyName.Equals("Brand"))
                    {
                        if (Brand == null) { Brand = new CommonMstData(); }
                    }
                    else if (propertyName.Equals("Color"))
                    {
                        if (Color == null) { Color = new CommonMstData(); }
                    }
                    else if (propertyName.Equals("Size"))
                    {
                        if (Size == null) { Size = new CommonMstData(); }
                    }
                    else if (propertyName.Equals("PDiscount"))
                    {
                        // NetPurRate follows PDiscount only while Margin is 0. Example:
                        // purchaseRate 100, PDiscount 5 gives NetPurRate 95.
                        if (PDiscount > 0)
                        {
                            if (Margin == 0)
                            {
                                NetPurRate = purchaseRate - pdiscount;
                            }
                        }
                    }
                    else if (propertyName.Equals("SDiscRate"))
                    {
                        // Example: salesRate 200, SDiscRate 10 gives SDiscount 20 and NetSRate
                        // 180. With salesRate at 0 or less, the old discount values remain.
                        if (salesRate > 0)
                        {
                            SDiscount = salesRate * sDiscRate / 100;
                            NetSRate = salesRate - sDiscount;
                        }
                    }
                    else if (propertyName.Equals("PDiscRate"))
                    {
                        if (purchaseRate > 0)
                        {
                            // Assigning PDiscount runs the PDiscount branch first. NetPurRate is
                            // then set here regardless of Margin. Example: purchaseRate 100,
                            // PDiscRate 5 gives 5 and 95.
                            PDiscount = purchaseRate * pDiscRate / 100;
                            NetPurRate = purchaseRate - pdiscount;
                        }
                    }
                    else if (propertyName == "Margin")
                    {
                        // Entered from outside the SalesRate branch, a Margin change derives
                        // SalesRate from PurchaseRate. Example: purchaseRate 100, margin 25 gives
                        // SalesRate 125. The SalesRate branch recomputes Margin as 25 while the
                        // flag suppresses recursion.
                        if (!marginpercentageHit)
                        {
                            marginpercentageHit = true;
                            if (margin != 0)
                            {
                                SalesRate = (purchaseRate * margin / 100) + purchaseRate;
                                // SalesRate ends at 0 when purchaseRate is 0, or when the
                                // SalesRate branch clears it for exceeding MRP. Margin is then
                                // reset to 0, which in turn sets SalesRate to 0 again.
                                if (SalesRate == 0)
                                {
                                    Margin = 0;
                                }
                            }
                            else
                            {
                                SalesRate = 0;
                            }
                            // Clears the flag for the next user change. The nested SalesRate
                            // branch may already have cleared it.
                            marginpercentageHit = false;
                        }
                    }
                    else if (propertyName == "SalesRate")
                    {
                        // Discounts are computed from the incoming rate before the MRP check. If
                        // the rate is then cleared, the nested call recomputes SDiscount and
                        // NetSRate from 0.
                        SDiscount = salesRate * sDiscRate / 100;
                        NetSRate = salesRate - sDiscount;
                        // Example: MRP 150, SalesRate 160, AMLTSR false sets SalesRate to 0, which
                        // re-enters this branch.
                        if (MRP > 0 && SalesRate > MRP && !AMLTSR) { SalesRate = 0; }
                        marginpercentageHit = true;
                        // Margin may be negative here. Example: purchaseRate 80 with salesRate 100
                        // gives 25, and with salesRate 60 gives -25. The flag keeps this
                        // assignment from deriving SalesRate back.
                        if (purchaseRate != 0 && SalesRate > 0)
                            Margin = (salesRate - purchaseRate) / purchaseRate * 100;
                        else
                            Margin = 0;
                        marginpercentageHit = false;
                    }
                    else if (propertyName == "MRP")
                    {
                        // Lowering MRP below the current SalesRate clears SalesRate, and the
                        // SalesRate branch then sets Margin to 0.
                        if (MRP > 0 && SalesRate > MRP && !AMLTSR) { SalesRate = 0; }
                    }
                    else if (propertyName.Equals("PurchaseRate"))
                    {
                        // At 0 or below nothing here is recalculated, so PDiscount, NetPurRate,
                        // SalesRate and Margin keep their earlier values.
                        if (purchaseRate > 0)
                        {
                            PDiscount = purchaseRate * pDiscRate / 100;
                            NetPurRate = purchaseRate - pdiscount;
                            // A positive margin is kept and SalesRate moves. Example: margin 25,
                            // purchaseRate 200 gives SalesRate 250. Otherwise an existing
                            // SalesRate is kept and Margin is recomputed, and the Margin branch
                            // then derives SalesRate from it again.
                            if (purchaseRate != 0 && margin > 0)
                                SalesRate = (margin * purchaseRate / 100) + purchaseRate;
                            else if (purchaseRate != 0 && SalesRate > 0)
                                Margin = (salesRate - purchaseRate) / purchaseRate * 100;
                        }
                    }
                    else if (propertyName.Equals("SizeQty1"))
                    {
                        // Each size quantity branch only refreshes the total. The setter has
                        // already stored the new field value, so the sum includes it.
                        SetTotalQty();
                    }
                    else if (propertyName.Equals("SizeQty2"))
                    {
                        SetTotalQty();
                    }
                    else if (propertyName.Equals("SizeQty3"))
                    {
                        SetTotalQty();
                    }
                    else if (propertyName.Equals("SizeQty4"))
                    {
                        SetTotalQty();
                    }
                    else if (propertyName.Equals("SizeQty5"))
                    {
                        SetTotalQty();
                    }
                    else if (propertyName.Equals("SizeQty6"))
                    {
                        SetTotalQty();
                    }
                    else if (propertyName.Equals("SizeQty7"))
                    {
                        SetTotalQty();
                    }
                    else if (propertyName.Equals("SizeQty8"))
                    {
                        SetTotalQty();
                    }
                    else if (propertyName.Equals("SizeQty9"))
                    {
                        SetTotalQty();
                    }
                    else if (propertyName.Equals("SizeQty10"))
                    {
                        SetTotalQty();
                    }
                    else if (propertyName.Equals("SizeQty11"))
                    {
                        SetTotalQty();
                    }
                    else if (propertyName.Equals("SizeQty12"))
                    {
                        SetTotalQty();
                    }
                    else if (propertyName.Equals("SizeQty13"))
                    {
                        SetTotalQty();
                    }
                    else if (propertyName.Equals("SizeQty14"))
                    {
                        SetTotalQty();
                    }
                    else if (propertyName.Equals("SizeQty15"))
                    {
                        SetTotalQty();
                    }
                    else if (propertyName.Equals("SizeQty16"))
                    {
                        SetTotalQty();
                    }
                    else if (propertyName.Equals("SizeQty17"))
                    {
                        SetTotalQty();
                    }
                    else if (propertyName.Equals("SizeQty18"))
                    {
                        SetTotalQty();
                    }
                    else if (propertyName.Equals("SizeQty19"))
                    {
                        SetTotalQty();
                    }
                    else if (propertyName.Equals("SizeQty20"))
                    {
                        SetTotalQty();
                    }
                }
            }
        }

        /// <summary>
        /// Reads the backing fields directly and assigns TotalQty, whose notification triggers no
        /// further rule.
        /// </summary>
        private void SetTotalQty()
        {
            TotalQty = (sizeQty1 + sizeQty2 + sizeQty3 + sizeQty4 + sizeQty5 +
                sizeQty6 + sizeQty7 + sizeQty8 + sizeQty9 + sizeQty10 +
                sizeQty11 + sizeQty12 + sizeQty13 + sizeQty14 + sizeQty15 +
                sizeQty16 + sizeQty17 + sizeQty18 + sizeQty19 + sizeQty20);
        }

        /// <summary>
        /// Public so callers can refresh rates after changing PriceList, Unit or Date.
        /// FirePropertyChanged itself calls it only after a Product change.
        /// </summary>
        public void SetRateMRPAndDiscRateByChangeOfProductOrUnit()
        {
            // Every failing step, whether no price list, no rate rows or no row matching the
            // filters, sets MRP and PurchaseRate to 0.
            if (PriceList.Id > 0)
            {
                List<ItemRatesData> itemRatesDataList = new List<ItemRatesData>();
                itemRatesDataList = _mph.GetMstRatesDataByGivenId(Product.Id);
                if (itemRatesDataList.Count > 0)
                {
                    // The descending sort puts the latest row on or before Date first. Example: of
                    // rows effective ten days ago and five days ahead, only the first passes the
                    // date filter and is used.
                    var ItemRateData = itemRatesDataList.OrderByDescending(rd => rd.EffectiveFrom)
                        .Where(rd => rd.EffectiveFrom <= Date)
                        .Where(rd => rd.PriceList.Id.Equals(PriceList.Id))
                        .Where(rd => rd.Unit.Id.Equals(unit.Id));
                    List<ItemRatesData> ItemRateDataLists = ItemRateData.ToList();
                    if (ItemRateDataLists.Count > 0)
                    {
                        // MRP is assigned before PurchaseRate, so a SalesRate derived in the
                        // PurchaseRate branch is checked against the new MRP rather than the old
                        // one.
                        this.MRP = ItemRateDataLists[0].MRP;
                        this.PurchaseRate = ItemRateDataLists[0].Rate;
                    }
                    else { this.MRP = 0; this.PurchaseRate = 0; }
                }
                else { this.MRP = 0; this.PurchaseRate = 0; }
            }
            else { this.MRP = 0; this.PurchaseRate = 0; }
        }
    }
}
