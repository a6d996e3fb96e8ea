/*
 * Holds one line of a room-services bill and keeps its amounts consistent through property-change
 * notifications. Every notifying setter stores its value and calls FirePropertyChanged, which
 * raises PropertyChanged and then runs the recalculation for that property name. Those
 * recalculations set further properties, so one edit cascades: Product loads Unit, rates and
 * taxes; Unit sets CF and prices; Qty or Rate rebuilds Gross, Disc and GrossMinusDisc; tax-rate
 * changes refresh CalcAssVal; and CalcAssVal produces the taxes, AssVal and Net, then asks the
 * view model to refresh the footer. The bill date, tax class, price list, inclusive and
 * complimentary flags, branch and footer rates are all read from the shared view model at each
 * step.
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
    public class RoomServicesBodyData : INotifyPropertyChanged
    {
        /// <summary>
        /// The empty delegate keeps the event non-null, so FirePropertyChanged runs its
        /// recalculation even when no UI has subscribed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };

        /// <summary>
        /// Supplies _headerData and _footerData to almost every calculation and receives
        /// UpdateFooterData after each tax recompute, so it must be set before any notifying
        /// property is assigned.
        /// </summary>
        private RoomServicesViewModel _viewModel;

        private string service = string.Empty;
        private decimal amount = 0;
        private string lineInfo = string.Empty;
        private string imagePath = string.Empty;
        private string description = string.Empty;
        private decimal balance = 0;
        private string productGroup = string.Empty;
        private string productBrand = string.Empty;
        private string productCategory = string.Empty;
        private string productSubCategory = string.Empty;
        private string productType = string.Empty;
        private string productSubType = string.Empty;
        private string productStyle = string.Empty;
        private string productVariant = string.Empty;
        private CommonMstData color = new CommonMstData();
        private CommonMstData size = new CommonMstData();
        private CommonMstData unit = new CommonMstData();
        private ItemMstData product = new ItemMstData();
        private PartyMstData contraAccount = new PartyMstData();
        private CommonMstData location = new CommonMstData();
        private CommonMstData executive = new CommonMstData();

        private int pendingTypeId;
        private string pendingVNo = string.Empty;
        private long pendingId;
        private decimal pendingQty = 0;
        private decimal pendingBalanceQty = 0;
        private decimal cf = 0;
        private decimal qty = 0;
        private decimal qtyInBase = 0;
        private decimal mrp = 0;
        private decimal mrpAmount = 0;
        private decimal rate = 0;
        private decimal gross = 0;
        private decimal discRate = 0;
        private decimal disc = 0;
        private decimal grossMinusDisc = 0;
        private decimal assVal = 0;
        private decimal stRate = 0;
        private decimal st = 0;
        private decimal edCessRate = 0;
        private decimal edCess = 0;
        private decimal shEdCessRate = 0;
        private decimal shEdCess = 0;
        private decimal totalST = 0;
        private decimal vatRate = 0;
        private decimal vat = 0;
        private decimal cstRate = 0;
        private decimal cst = 0;
        private decimal net = 0;
        private string lastVNo = string.Empty;
        private decimal mrpMinusRate = 0;
        private decimal mrpAmountMinusGross = 0;
        private decimal serviceChargeRate = 0;
        private decimal serviceCharges = 0;
        private decimal totalTaxes = 0;
        private decimal calcAssVal = 0;
        private string hSN = string.Empty;

        /// <summary>
        /// RNo is a plain auto-property, so changing it raises no notification and starts no
        /// recalculation.
        /// </summary>
        public int RNo { get; set; }
        public string Service { get { return service; } set { service = value; FirePropertyChanged("Service"); } }
        public decimal Amount { get { return amount; } set { amount = value; FirePropertyChanged("Amount"); } }
        public string LineInfo { get { return lineInfo; } set { lineInfo = value; FirePropertyChanged("LineInfo"); } }
        public string ImagePath { get { return imagePath; } set { imagePath = value; FirePropertyChanged("ImagePath"); } }
        public string Description { get { return description; } set { description = value; FirePropertyChanged("Description"); } }
        public decimal Balance { get { return balance; } set { balance = value; FirePropertyChanged("Balance"); } }
        public string ProductGroup { get { return productGroup; } set { productGroup = value; FirePropertyChanged("ProductGroup"); } }
        public string ProductBrand { get { return productBrand; } set { productBrand = value; FirePropertyChanged("ProductBrand"); } }
        public string ProductCategory { get { return productCategory; } set { productCategory = value; FirePropertyChanged("ProductCategory"); } }
        public string ProductSubCategory { get { return productSubCategory; } set { productSubCategory = value; FirePropertyChanged("ProductSubCategory"); } }
        public string ProductType { get { return productType; } set { productType = value; FirePropertyChanged("ProductType"); } }
        public string ProductSubType { get { return productSubType; } set { productSubType = value; FirePropertyChanged("ProductSubType"); } }
        public string ProductStyle { get { return productStyle; } set { productStyle = value; FirePropertyChanged("ProductStyle"); } }
        public string ProductVariant { get { return productVariant; } set { productVariant = value; FirePropertyChanged("ProductVariant"); } }
        /// <summary>
        /// Setting Color, Size, Location or Executive to null is caught in FirePropertyChanged and
        /// replaced with an empty CommonMstData.
        /// </summary>
        public CommonMstData Color { get { return color; } set { color = value; FirePropertyChanged("Color"); } }
        public CommonMstData Size { get { return size; } set { size = value; FirePropertyChanged("Size"); } }
        public CommonMstData Unit { get { return unit; } set { unit = value; FirePropertyChanged("Unit"); } }
        /// <summary>
        /// Assigning Product starts the largest cascade, covering attributes, unit, prices and tax
        /// rates; see the Product branch in FirePropertyChanged.
        /// </summary>
        public ItemMstData Product { get { return product; } set { product = value; FirePropertyChanged("Product"); } }
        public PartyMstData ContraAccount { get { return contraAccount; } set { contraAccount = value; FirePropertyChanged("ContraAccount"); } }
        public CommonMstData Location { get { return location; } set { location = value; FirePropertyChanged("Location"); } }
        public CommonMstData Executive { get { return executive; } set { executive = value; FirePropertyChanged("Executive"); } }

        public int PendingTypeId { get { return pendingTypeId; } set { pendingTypeId = value; FirePropertyChanged("PendingTypeId"); } }
        public string PendingVNo { get { return pendingVNo; } set { pendingVNo = value; FirePropertyChanged("PendingVNo"); } }
        public long PendingId { get { return pendingId; } set { pendingId = value; FirePropertyChanged("PendingId"); } }
        public decimal PendingQty { get { return pendingQty; } set { pendingQty = value; FirePropertyChanged("PendingQty"); } }
        public decimal PendingBalanceQty { get { return pendingBalanceQty; } set { pendingBalanceQty = value; FirePropertyChanged("PendingBalanceQty"); } }
        /// <summary>
        /// CF is the factor from the selected unit to the product's base unit: 1 for the base unit,
        /// an alternative unit's ConversionFactor, or 0 if the unit is unknown.
        /// </summary>
        public decimal CF { get { return cf; } set { cf = value; FirePropertyChanged("CF"); } }
        public decimal Qty { get { return qty; } set { qty = value; FirePropertyChanged("Qty"); } }
        public decimal QtyInBase { get { return qtyInBase; } set { qtyInBase = value; FirePropertyChanged("QtyInBase"); } }
        public decimal MRP { get { return mrp; } set { mrp = value; FirePropertyChanged("MRP"); } }
        public decimal MRPAmount { get { return mrpAmount; } set { mrpAmount = value; FirePropertyChanged("MRPAmount"); } }
        public decimal Rate { get { return rate; } set { rate = value; FirePropertyChanged("Rate"); } }
        public decimal Gross { get { return gross; } set { gross = value; FirePropertyChanged("Gross"); } }
        public decimal DiscRate { get { return discRate; } set { discRate = value; FirePropertyChanged("DiscRate"); } }
        public decimal Disc { get { return disc; } set { disc = value; FirePropertyChanged("Disc"); } }
        public decimal GrossMinusDisc { get { return grossMinusDisc; } set { grossMinusDisc = value; FirePropertyChanged("GrossMinusDisc"); } }
        /// <summary>
        /// AssVal is the stored assessable value after rounding, while CalcAssVal acts as the
        /// trigger that recomputes the taxes and Net.
        /// </summary>
        public decimal AssVal { get { return assVal; } set { assVal = value; FirePropertyChanged("AssVal"); } }
        public decimal STRate { get { return stRate; } set { stRate = value; FirePropertyChanged("STRate"); } }
        public decimal ST { get { return st; } set { st = value; FirePropertyChanged("ST"); } }
        public decimal EdCessRate { get { return edCessRate; } set { edCessRate = value; FirePropertyChanged("EdCessRate"); } }
        public decimal EdCess { get { return edCess; } set { edCess = value; FirePropertyChanged("EdCess"); } }
        public decimal SHEdCessRate { get { return shEdCessRate; } set { shEdCessRate = value; FirePropertyChanged("SHEdCessRate"); } }
        public decimal SHEdCess { get { return shEdCess; } set { shEdCess = value; FirePropertyChanged("SHEdCess"); } }
        public decimal TotalST { get { return totalST; } set { totalST = value; FirePropertyChanged("TotalST"); } }
        public decimal VATRate { get { return vatRate; } set { vatRate = value; FirePropertyChanged("VATRate"); } }
        public decimal VAT { get { return vat; } set { vat = value; FirePropertyChanged("VAT"); } }
        public decimal CSTRate { get { return cstRate; } set { cstRate = value; FirePropertyChanged("CSTRate"); } }
        public decimal CST { get { return cst; } set { cst = value; FirePropertyChanged("CST"); } }
        public decimal Net { get { return net; } set { net = value; FirePropertyChanged("Net"); } }
        public string LastVNo { get { return lastVNo; } set { lastVNo = value; FirePropertyChanged("LastVNo"); } }
        public decimal MRPMinusRate { get { return mrpMinusRate; } set { mrpMinusRate = value; FirePropertyChanged("MRPMinusRate"); } }
        public decimal MRPAmountMinusGross { get { return mrpAmountMinusGross; } set { mrpAmountMinusGross = value; FirePropertyChanged("MRPAmountMinusGross"); } }
        public decimal ServiceChargeRate { get { return serviceChargeRate; } set { serviceChargeRate = value; FirePropertyChanged("ServiceChargeRate"); } }
        public decimal ServiceCharges { get { return serviceCharges; } set { serviceCharges = value; FirePropertyChanged("ServiceCharges"); } }
        public decimal TotalTaxes { get { return totalTaxes; } set { totalTaxes = value; FirePropertyChanged("TotalTaxes"); } }
        public decimal CalcAssVal { get { return calcAssVal; } set { calcAssVal = value; FirePropertyChanged("CalcAssVal"); } }
        public string HSN { get { return hSN; } set { hSN = value; FirePropertyChanged("HSN"); } }

        /// <summary>
        /// Ledger ids used when each tax is posted. SetProductTaxes assigns them only when a
        /// tax-rate record is found, so zeroed rates leave the previous ids in place.
        /// </summary>
        public long VATAccountId = 0, CSTAccountId = 0, STAccountId = 0, EdCessAccountId = 0, SHEdCessAccountId = 0;

        /// <summary>
        /// The view model is kept for the row's lifetime, and its header and footer objects are
        /// read at each recalculation rather than copied here.
        /// </summary>
        public RoomServicesBodyData(RoomServicesViewModel viewModel)
        {
            _viewModel = viewModel;
        }


        /// <summary>
        /// Setters do not compare old and new values, so assigning the same value still runs the
        /// whole dependent cascade. The chosen branch may set other properties, which re-enter this
        /// method before the current branch finishes.
        /// </summary>
        public void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // Listeners are notified before the dependent values are recomputed, so a
                    // handler that reads other properties at this moment sees values from before
                    // the cascade.
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    // Holds the unrounded assessable value from GetAssessableValue. The tax lines
                    // use this value instead of the rounded CalcAssVal.
                    decimal d = 0;

                    if (propertyName.Equals("Product"))
                    {
                        // Replacing null re-enters this method, and the Product branch runs for
                        // the new empty item. The outer call then goes on with the same empty
                        // item.
                        if (Product == null) Product = new ItemMstData();
                        if (Product != null)
                        {
                            // Reads through the backing field product, which the null check above
                            // has already filled.
                            ImagePath = product.ImagePath;
                            Description = product.BaseData.Description;
                            HSN = product.HSN;
                            SetProductAttributes(product);
                            if (LoginUserOptions.CopyProductNameToLineInfoInSales) LineInfo = product.BaseData.Name;
                            // The product's preferred sales unit wins when its Id is positive,
                            // otherwise the base unit is used. Setting Unit runs the Unit branch,
                            // which sets CF and loads prices before the explicit calls below run
                            // them again.
                            if (Product.PreferencesData.SalesUnit.Id > 0) Unit = product.PreferencesData.SalesUnit;
                            else Unit = product.BaseUnit;
                            // Prices are loaded before the tax rates, so the GST helper in
                            // SetProductTaxes sees the GrossMinusDisc that results from the new
                            // Rate and DiscRate.
                            SetRateMRPAndDiscRateByChangeOfProductOrUnit();
                            SetTaxRates();
                        }
                        else
                        {
                            Unit = new CommonMstData();
                            CF = 0;
                            Qty = 0;
                            MRP = 0;
                            Rate = 0;
                            DiscRate = 0;
                            Disc = 0;
                            VATRate = 0;
                        }
                    }
                    else if (propertyName.Equals("Color"))
                    {
                        if (Color == null) Color = new CommonMstData();
                    }
                    else if (propertyName.Equals("Size"))
                    {
                        if (Size == null) Size = new CommonMstData();
                    }
                    else if (propertyName.Equals("ContraAccount"))
                    {
                        // Tax rates depend on the contra account, because SetProductTaxes can post
                        // every tax to ContraAccount.BaseData.Id, so a change of account
                        // re-selects rates and accounts.
                        if (ContraAccount == null) ContraAccount = new PartyMstData();
                        if (ContraAccount != null)
                        {
                            SetTaxRates();
                        }
                    }
                    else if (propertyName.Equals("Unit"))
                    {
                        // The base-unit comparison below dereferences Product.BaseUnit and
                        // AlternativeUnitsDataSource, so a product must be loaded before the unit
                        // is changed.
                        if (Unit == null) Unit = new CommonMstData();
                        // CF is 1 for the base unit, otherwise the matching alternative unit's
                        // factor. If no alternative unit matches, CF stays 0.
                        if (Product.BaseUnit.Id == Unit.Id) CF = 1;
                        else
                        {
                            // CF is cleared first so that a unit with no matching alternative
                            // entry ends with CF 0, which makes QtyInBase 0 through the CF branch.
                            CF = 0;
                            foreach (ItemAlternativeUnitsData altUnit in product.AlternativeUnitsDataSource)
                            {
                                if (altUnit.AlternativeUnit.Id == Unit.Id)
                                {
                                    CF = altUnit.ConversionFactor;
                                    break;
                                }
                            }
                        }

                        // Prices are looked up per unit, so a unit change reloads MRP, Rate and
                        // DiscRate for that unit and price list.
                        SetRateMRPAndDiscRateByChangeOfProductOrUnit();
                    }
                    else if (propertyName.Equals("CF"))
                    {
                        // For example, Qty 2 in a unit with CF 12 gives QtyInBase 24.
                        QtyInBase = Qty * CF;
                    }
                    else if (propertyName.Equals("Qty") || propertyName.Equals("Rate"))
                    {
                        // The check applies only when the line is linked to a pending entry
                        // (PendingQty and PendingId both positive). A Qty above the remaining
                        // PendingBalanceQty is reset to 0; for example, balance 5 and an entry of
                        // 8 gives 0, and that reset re-enters this branch with Qty 0.
                        if (PendingQty > 0 && PendingId > 0)
                        {
                            if (PendingBalanceQty < Qty)
                                Qty = 0;
                        }
                        // Rate changes also land here, so Gross, the discount and the MRP figures
                        // are rebuilt whenever either factor of the line amount changes.
                        QtyInBase = Qty * CF;
                        Gross = GetGross();
                        // Setting Disc triggers the Disc branch, which sets GrossMinusDisc to
                        // Gross minus the rounded Disc and recomputes CalcAssVal. The next line
                        // then replaces GrossMinusDisc with the unrounded percentage result.
                        Disc = Math.Round(Gross * DiscRate / 100, 2);
                        // Worked example: Qty 2, Rate 50, CF 1 and DiscRate 10 give Gross 100,
                        // Disc 10 and GrossMinusDisc 90. Each GrossMinusDisc assignment re-runs
                        // SetTaxRates.
                        GrossMinusDisc = Gross - ((Gross * DiscRate) / 100);
                        // On a complimentary bill the discount becomes the whole Gross. The Disc
                        // branch then sets GrossMinusDisc to 0, so the assessable value and taxes
                        // fall to 0 on an exclusive bill.
                        if (_viewModel._headerData.IsComplimentary == 1) Disc = Gross;
                        d = GetAssessableValue();
                        CalcAssVal = Math.Round(d, 2);
                        // The MRP comparison figures are rebuilt here as well as in the MRP
                        // branch, because they depend on Qty, Rate and Gross.
                        MRPMinusRate = MRP - Rate;
                        MRPAmount = Qty * MRP;
                        MRPAmountMinusGross = MRPAmount - Gross;
                    }
                    else if (propertyName.Equals("MRP"))
                    {
                        MRPMinusRate = MRP - Rate;
                        MRPAmount = Qty * MRP;
                        MRPAmountMinusGross = MRPAmount - Gross;
                    }
                    else if (propertyName.Equals("DiscRate"))
                    {
                        // Only the percentage is applied here. Setting Disc runs the Disc branch,
                        // which refreshes GrossMinusDisc and the assessable value; Gross itself is
                        // not recomputed.
                        if (DiscRate != 0)
                        {
                            Disc = Math.Round(Gross * DiscRate / 100, 2);
                        }
                        else
                        {
                            Disc = 0;
                        }
                    }
                    else if (propertyName.Equals("Disc"))
                    {
                        // An amount typed straight into Disc takes effect here: GrossMinusDisc
                        // becomes Gross minus that amount and re-runs SetTaxRates before
                        // CalcAssVal is recomputed.
                        GrossMinusDisc = Gross - Disc;
                        d = GetAssessableValue();
                        CalcAssVal = Math.Round(d, 2);
                    }
                    else if (propertyName.Equals("VATRate"))
                    {
                        // Each tax rate is in the divisor of the inclusive assessable value, so
                        // every rate change recomputes CalcAssVal, which then recomputes the tax
                        // amounts.
                        d = GetAssessableValue();
                        CalcAssVal = Math.Round(d, 2);
                    }
                    else if (propertyName.Equals("CSTRate"))
                    {
                        d = GetAssessableValue();
                        CalcAssVal = Math.Round(d, 2);
                    }
                    else if (propertyName.Equals("GrossMinusDisc"))
                    {
                        // The tax rates are chosen again whenever the discounted amount changes,
                        // because the GST helper receives GrossMinusDisc and Qty and may return a
                        // different rate for a different amount.
                        SetTaxRates();
                    }
                    else if (propertyName.Equals("STRate"))
                    {
                        d = GetAssessableValue();
                        CalcAssVal = Math.Round(d, 2);
                    }
                    else if (propertyName.Equals("EdCessRate"))
                    {
                        d = GetAssessableValue();
                        CalcAssVal = Math.Round(d, 2);
                    }
                    else if (propertyName.Equals("SHEdCessRate"))
                    {
                        d = GetAssessableValue();
                        CalcAssVal = Math.Round(d, 2);
                    }
                    else if (propertyName.Equals("ServiceChargeRate"))
                    {
                        // ServiceChargeRate re-triggers the assessable-value chain, but
                        // GetAssessableValue does not read it.
                        d = GetAssessableValue();
                        CalcAssVal = Math.Round(d, 2);
                    }
                    else if (propertyName.Equals("CalcAssVal"))
                    {
                        // The unrounded value is recomputed here rather than read from CalcAssVal.
                        // Both cess amounts are percentages of ST, not of the assessable value: ST
                        // 10 with EdCessRate 2 gives EdCess 0.20.
                        d = GetAssessableValue();
                        VAT = Math.Round((d * VATRate) / 100, 2);
                        CST = Math.Round((d * CSTRate) / 100, 2);
                        ST = Math.Round((d * STRate) / 100, 2);
                        EdCess = Math.Round((ST * EdCessRate) / 100, 2);
                        SHEdCess = Math.Round((ST * SHEdCessRate) / 100, 2);
                        if (_viewModel._headerData.Inclusive)
                        {
                            // On an inclusive bill, moreAmt is the rounding difference between
                            // GrossMinusDisc and the unrounded base plus the rounded taxes. Adding
                            // it to AssVal makes Net come back to GrossMinusDisc; for example,
                            // GrossMinusDisc 118 at VAT 18 gives d 100, VAT 18, moreAmt 0 and Net
                            // 118.
                            decimal moreAmt = GrossMinusDisc - (d + ST + EdCess + SHEdCess + VAT + CST);
                            AssVal = Math.Round(d + moreAmt, 2);
                            Net = Math.Round((assVal + ST + EdCess + SHEdCess + VAT + CST), 2);
                        }
                        else
                        {
                            // On an exclusive bill, the taxes are added on top: an assessable
                            // value of 90 at VAT 5 gives VAT 4.50 and Net 94.50.
                            AssVal = Math.Round(d, 2);
                            Net = Math.Round((d + ST + EdCess + SHEdCess + VAT + CST), 2);
                        }

                        // The service charge uses the footer's ServiceChargeRate, not this row's,
                        // and is left unrounded. Net 94.50 at a footer rate of 10 gives 9.45.
                        ServiceCharges = (net * _viewModel._footerData.ServiceChargeRate)/100;
                        TotalTaxes = ST + EdCess + SHEdCess + VAT + CST;

                        // The footer totals are refreshed after every tax recompute, so they
                        // include this row's latest Net, ServiceCharges and TotalTaxes.
                        _viewModel.UpdateFooterData();
                    }
                    else if (propertyName.Equals("ST") || propertyName.Equals("EdCess") || propertyName.Equals("SHEdCess"))
                    {
                        // ST, EdCess and SHEdCess each trigger this sum, so TotalST is rebuilt
                        // three times while the CalcAssVal branch runs and ends up with all three.
                        TotalST = ST + EdCess + SHEdCess;
                    }
                    else if (propertyName.Equals("Location"))
                    {
                        if (Location == null) Location = new CommonMstData();
                        if (Location != null)
                        {
                            // The stock balance is looked up for the bill's branch and this row's
                            // location, using the product's BalanceData.
                            Balance = GetBalanceByBodyWiseLocation(_viewModel._headerData.Branch.BaseData.Id, Location.Id);
                        }
                    }
                    else if (propertyName.Equals("Executive"))
                    {
                        if (Executive == null) Executive = new CommonMstData();
                    }
                }
            }
        }

        /// <summary>
        /// Returns the Balance of the first BalanceData entry that matches both ids. It returns 0
        /// when the product has no balance data or no entry matches.
        /// </summary>
        public decimal GetBalanceByBranchAndLocation(int branchId, int locationId)
        {
            if (Product.BalanceData != null && Product.BalanceData.Count > 0)
            {
                List<ItemBalanceData> balDataList = Product.BalanceData.Where(x => x.BranchId.Equals(branchId) && x.LocationId.Equals(locationId)).ToList();
                if (balDataList != null && balDataList.Count > 0)
                {
                    return balDataList[0].Balance;
                }
            }
            return 0;
        }

        /// <summary>
        /// Works like GetBalanceByBranchAndLocation but takes long ids. This is the version the
        /// Location branch calls.
        /// </summary>
        public decimal GetBalanceByBodyWiseLocation(long branchId, long locationId)
        {
            if (Product.BalanceData != null && Product.BalanceData.Count > 0)
            {
                List<ItemBalanceData> balDataList = Product.BalanceData.Where(x => x.BranchId.Equals(branchId) && x.LocationId.Equals(locationId)).ToList();
                if (balDataList != null && balDataList.Count > 0)
                {
                    return balDataList[0].Balance;
                }
            }
            return 0;
        }

        /// <summary>
        /// The product's own tax entries come first. If it has none and group-wise taxes are turned
        /// on, the entries of the item found by the product's ParentId are used. Otherwise all five
        /// rates are set to 0.
        /// </summary>
        public void SetTaxRates()
        {
            DateTime headerDate = _viewModel._headerData.Date;
            CommonMstData taxClass = _viewModel._headerData.TaxClass;

            if (Product.TaxesDataSource.Count > 0)
            {
                SetProductTaxes(headerDate, taxClass, Product.TaxesDataSource);
            }
            else
            {
                if (LoginUserOptions.CalculateProductGroupWiseTaxes)
                {
                    // The parent item is fetched through ListHelper each time this runs, and a
                    // missing result or one with Id 0 counts as having no taxes.
                    ItemMstData itemMst = new ListHelper().GetProductMstItemMstDataById(Product.BaseData.ParentId);
                    if (itemMst != null && itemMst.BaseData.Id > 0)
                    {
                        if (itemMst.TaxesDataSource.Count > 0)
                        {
                            SetProductTaxes(headerDate, taxClass, itemMst.TaxesDataSource);
                        }
                        else
                        {
                            // Each zeroed rate re-runs the CalcAssVal chain, and the tax account
                            // ids keep their earlier values.
                            VATRate = 0;
                            CSTRate = 0;
                            STRate = 0;
                            EdCessRate = 0;
                            SHEdCessRate = 0;
                        }
                    }
                    else
                    {
                        VATRate = 0;
                        CSTRate = 0;
                        STRate = 0;
                        EdCessRate = 0;
                        SHEdCessRate = 0;
                    }
                }
                else
                {
                    VATRate = 0;
                    CSTRate = 0;
                    STRate = 0;
                    EdCessRate = 0;
                    SHEdCessRate = 0;
                }
            }
        }

        private void SetProductTaxes(DateTime headerDate, CommonMstData taxClass, List<ItemTaxesData> taxesDataSource)
        {
            // Sorting by EffectiveFrom descending before the filters means the first entry left is
            // the latest one that has started by the bill date for the header's tax class. For
            // example, entries starting on day 1 and day 10 with a bill on day 5 select the day-1
            // entry.
            var v = taxesDataSource.OrderByDescending(vd => vd.EffectiveFrom).Where(vd => vd.EffectiveFrom <= headerDate).Where(vd => vd.TaxClass.Id.Equals(taxClass.Id));
            var taxList = v.ToList();
            if (taxList != null && taxList.Count > 0)
            {
                if (LoginUserSession._taxRatesDataList.Count > 0)
                {
                    // The entry holds only a reference to a tax-rate record. The actual rates come
                    // from the session's loaded list, and if that list is empty or the id is
                    // missing, all rates are zeroed.
                    var taxRatesDataList = LoginUserSession._taxRatesDataList.Where(x => x.BaseData.Id.Equals(taxList[0].TaxRates.Id)).ToList();
                    if (taxRatesDataList.Count > 0)
                    {
                        TalleTor.DataModel.TaxRatesData trd = taxRatesDataList[0];
                        TalleTor.Helpers.GSTHelper gstHelper = new TalleTor.Helpers.GSTHelper();
                        // In the GST branch VATRate and STRate come from the GST rates, and
                        // CSTRate, EdCessRate and SHEdCessRate are set to zero.
                        if (gstHelper.IsGSTTaxTypeId(trd))
                        {
                            decimal outStRate = 0;
                            // The helper returns the VAT-slot rate and passes the service-tax-slot
                            // rate back through outStRate. It receives the current GrossMinusDisc
                            // and Qty, so the result can vary with the line amount.
                            VATRate = gstHelper.SetProductGSTTaxes(trd, GrossMinusDisc, Qty, out outStRate);
                            STRate = outStRate;
                            CSTRate = 0;
                            EdCessRate = 0;
                            SHEdCessRate = 0;
                        }
                        else
                        {
                            VATRate = trd.VATRate;
                            CSTRate = trd.CSTRate;
                            STRate = trd.STRate;
                            EdCessRate = trd.EdCessRate;
                            SHEdCessRate = trd.SHEdCessRate;
                        }
                        // Either each tax posts to its own sales account taken from the rate
                        // record, or all five taxes post to the contra account selected on this
                        // line.
                        if (trd.DoesNotPostToSalesAccount)
                        {
                            STAccountId = trd.ServiceTaxAccountIdForSales;
                            EdCessAccountId = trd.EdCessAccountIdForSales;
                            SHEdCessAccountId = trd.SHEdCessAccountIdForSales;
                            VATAccountId = trd.VATAccountIdForSales;
                            CSTAccountId = trd.CSTAccountIdForSales;
                        }
                        else
                        {
                            STAccountId = ContraAccount.BaseData.Id;
                            EdCessAccountId = ContraAccount.BaseData.Id;
                            SHEdCessAccountId = ContraAccount.BaseData.Id;
                            VATAccountId = ContraAccount.BaseData.Id;
                            CSTAccountId = ContraAccount.BaseData.Id;
                        }
                    }
                    else
                    {
                        VATRate = 0;
                        CSTRate = 0;
                        STRate = 0;
                        EdCessRate = 0;
                        SHEdCessRate = 0;
                    }
                }
                else
                {
                    VATRate = 0;
                    CSTRate = 0;
                    STRate = 0;
                    EdCessRate = 0;
                    SHEdCessRate = 0;
                }
            }
            else
            {
                VATRate = 0;
                CSTRate = 0;
                STRate = 0;
                EdCessRate = 0;
                SHEdCessRate = 0;
            }
        }

        /// <summary>
        /// Picks the latest rate entry on or before the bill date for the header's price list and
        /// this row's unit. MRP is set first, then Rate, which rebuilds Gross with the old
        /// DiscRate; DiscRate is set last and then recalculates the discount.
        /// </summary>
        public void SetRateMRPAndDiscRateByChangeOfProductOrUnit()
        {
            DateTime headerDate = _viewModel._headerData.Date;
            long headerPriceListId = _viewModel._headerData.PriceList.Id;
            if (Product.RatesDataSource.Count > 0)
            {
                // The unit filter reads the backing field unit, so the row's current Unit must be
                // set before this call, as both callers do.
                var v = product.RatesDataSource.OrderByDescending(rd => rd.EffectiveFrom).Where(rd => rd.EffectiveFrom <= headerDate).Where(rd => rd.PriceList.Id.Equals(headerPriceListId)).Where(rd => rd.Unit.Id.Equals(unit.Id));
                List<ItemRatesData> ratesList = v.ToList<ItemRatesData>();
                if (ratesList.Count > 0)
                {
                    MRP = ratesList[0].MRP;
                    Rate = ratesList[0].Rate;
                    // When row-wise bill discount is turned on, every path takes the footer's
                    // BillDiscRate, and the price entry's own DiscRate is ignored.
                    if (LoginUserOptions.CalculateRowWiseBillDiscRateInSales)
                    {
                        DiscRate = _viewModel._footerData.BillDiscRate;
                    }
                    else
                    {
                        DiscRate = ratesList[0].DiscRate;
                    }
                }
                else
                {
                    // Without a matching entry the prices fall to 0, so Gross and every amount
                    // derived from it become 0.
                    MRP = 0;
                    Rate = 0;
                    if (LoginUserOptions.CalculateRowWiseBillDiscRateInSales)
                    {
                        DiscRate = _viewModel._footerData.BillDiscRate;
                    }
                    else
                    {
                        DiscRate = 0;
                    }
                }
            }
            else
            {
                MRP = 0;
                Rate = 0;
                if (LoginUserOptions.CalculateRowWiseBillDiscRateInSales)
                {
                    DiscRate = _viewModel._footerData.BillDiscRate;
                }
                else
                {
                    DiscRate = 0;
                }
            }
        }

        /// <summary>
        /// Chooses whether Rate is applied per entered unit or per base unit. Qty 2 boxes with CF
        /// 12 and Rate 5 gives 120 on base quantity or 10 otherwise.
        /// </summary>
        private decimal GetGross()
        {
            if (LoginUserOptions.CalculateRateOnBaseQtyInSales)
            {
                return QtyInBase * Rate; // _base_qty * _rate_
            }
            else return Qty * Rate; // _qty * _rate_
        }

        /// <summary>
        /// Returns the amount that taxes are charged on. On an exclusive bill it is Gross less
        /// Disc, and on an inclusive bill it is the discounted gross with all tax rates divided
        /// out.
        /// </summary>
        private decimal GetAssessableValue()
        {
            if (_viewModel._headerData.Inclusive)
            {
                if(DiscRate != 0 && _viewModel._headerData.IsComplimentary != 1)
                {
                    // The inclusive split divides out every rate at once, with the cesses scaled
                    // by stRate. For example, Gross 118 at VAT 18 with no other tax gives 118 *
                    // 100 / 118 = 100. When DiscRate is non-zero on a non-complimentary bill, the
                    // unrounded percentage discount is used here and Disc is not.
                    return (Gross - (Gross * DiscRate / 100)) * 100 / (100 + stRate + (stRate * (edCessRate + shEdCessRate) / 100) + vatRate + cstRate);
                }
                else
                {
                    // With DiscRate zero or a complimentary bill, the discount comes from Disc.
                    // This covers a directly entered amount or the complimentary full-gross discount.
                    return (Gross - Disc) * 100 / (100 + stRate + (stRate * (edCessRate + shEdCessRate) / 100) + vatRate + cstRate);
                }
            }
            else return Gross - Disc; // _gross - _disc
        }

        /// <summary>
        /// Copies the display names of the product's group and attributes into the row. Each setter
        /// notifies listeners but starts no recalculation, and every attribute object must be
        /// non-null.
        /// </summary>
        private void SetProductAttributes(ItemMstData productMst)
        {
            ProductGroup = productMst.BaseData.Group.Name;
            ProductBrand = productMst.AttributesData.Brand.Name;
            ProductCategory = productMst.AttributesData.Category.Name;
            ProductSubCategory = productMst.AttributesData.SubCategory.Name;
            ProductType = productMst.AttributesData.Type.Name;
            ProductSubType = productMst.AttributesData.SubType.Name;
            ProductStyle = productMst.AttributesData.Style.Name;
            ProductVariant = productMst.AttributesData.Variant.Name;
        }
    }
}
