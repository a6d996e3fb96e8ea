/*
 * Holds one line of a retail purchase voucher and recomputes the line's dependent amounts whenever
 * a property is assigned. Every setter calls FirePropertyChanged, which raises PropertyChanged and
 * then, by property name, assigns further properties, so one edit cascades through the setters.
 * Changing the product sets the unit, conversion factor, rates and tax rates; changing quantity or
 * rate updates gross, discount, assessable value, taxes and net; and sales rate, margin, add and
 * less feed the net margin figures. Date, price list, tax class, totals, header Add and Less and
 * the inclusive flag are read from the owning view model's header data, and totals go back through
 * its UpdateSummaryData. Tax percentages come from the product's or its parent's tax entries,
 * matched against the session's tax rate list.
 */
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;

namespace PrivoLia
{
    /// <summary>
    /// No setter compares the old and new values, so assigning an unchanged value still raises the
    /// event and reruns the matching recalculation.
    /// </summary>
    public class RPVDetailsDataForSuppliersBarcode : INotifyPropertyChanged
    {
        /// <summary>
        /// Branches in FirePropertyChanged test this for null before UpdateSummaryData and
        /// BillMargin. The rate, tax, account and assessable-value code reads its header data
        /// without that test, so those paths need an instance.
        /// </summary>
        RetailPurchaseVouchersMBViewModel _viewModel;
        private string barcode = string.Empty;
        private ObservableCollection<RPVDetailsDataForSuppliersBarcode> sample;
        public SizeSetMstDataNew _sizeSet;
        private int referenceRNo;
        private int sizeOrderNo;
        private ItemMstData product;
        private CommonMstData color;
        private SizeSetSizesData size = new SizeSetSizesData();
        private decimal qty = decimal.Zero;
        /// <summary>
        /// Rate drives Gross and the cost used for the net margin. PurchaseRate is read only by the
        /// Margin branch to derive SalesRate.
        /// </summary>
        private decimal rate = decimal.Zero;
        private decimal purchaseRate = decimal.Zero;
        private decimal margin = decimal.Zero;
        private decimal salesRate = decimal.Zero;
        private decimal gross = decimal.Zero;
        private string lineInfo = string.Empty;
        private decimal discRate = decimal.Zero;
        private decimal disc = decimal.Zero;
        private decimal grossMinusDisc = decimal.Zero;
        private decimal assVal = decimal.Zero;
        private decimal vatRate = decimal.Zero;
        private decimal vat = decimal.Zero;
        private decimal net = decimal.Zero;
        private CommonMstData unit;
        private CommonMstData brand;
        private CommonMstData category;
        private CommonMstData sizeCommonMstData;
        private string barcodeNumber = string.Empty;
        private decimal incrementBy = decimal.Zero;
        private decimal decrementBy = decimal.Zero;
        private decimal mrp = decimal.Zero;
        private decimal stRate = decimal.Zero;
        private decimal st = decimal.Zero;
        private decimal edCessRate = decimal.Zero;
        private decimal edCess = decimal.Zero;
        private decimal shEdCessRate = decimal.Zero;
        private decimal shEdCess = decimal.Zero;
        private decimal totalST = decimal.Zero;
        private decimal cstRate = decimal.Zero;
        private decimal cst = decimal.Zero;
        private SizeSetSizesData baseSize;
        /// <summary>
        /// The five tax account ids start at zero and are written only by SetProductTaxes.
        /// </summary>
        public long VATAccountId = 0;
        public long CSTAccountId = 0;
        public long STAccountId = 0;
        public long EdCessAccountId = 0;
        public long SHEdCessAccountId = 0;
        private PartyMstData contraAccount = new PartyMstData();
        private CommonMstData subCategory = new CommonMstData();
        private CommonMstData type = new CommonMstData();
        private CommonMstData subType = new CommonMstData();
        private CommonMstData style = new CommonMstData();
        private CommonMstData variant = new CommonMstData();
        private string styleNo = string.Empty;
        private decimal netMargin = decimal.Zero;
        private decimal netSalesRate = decimal.Zero;
        /// <summary>
        /// Add and Less hold this line's share of the header Add and Less. They are prorated in the
        /// GrossMinusDisc branch and enter the cost in CalculatingNetMargin.
        /// </summary>
        private decimal add = decimal.Zero;
        private decimal less = decimal.Zero;
        private decimal marginAmount = decimal.Zero;
        private decimal netMarginAmount = decimal.Zero;
        private string purchaseRateText = string.Empty;
        private decimal sDiscRate = decimal.Zero;
        /// <summary>
        /// Conversion factor from the line unit to the product's base unit. QtyInBase is Qty
        /// multiplied by this value.
        /// </summary>
        private decimal cf = decimal.Zero;
        private decimal qtyInBase = 0;
        private decimal availableQty = 0;

        public decimal SDiscRate
        {
            get
            {
                return sDiscRate;
            }

            set
            {
                sDiscRate = value;
                FirePropertyChanged("SDiscRate");
            }
        }

        public decimal NetSalesRate
        {
            get
            {
                return netSalesRate;
            }

            set
            {
                netSalesRate = value;
                FirePropertyChanged("NetSalesRate");
            }
        }

        public decimal NetMargin
        {
            get
            {
                return netMargin;
            }

            set
            {
                netMargin = value;
                FirePropertyChanged("NetMargin");
            }
        }

        public decimal Add
        {
            get
            {
                return add;
            }

            set
            {
                add = value;
                FirePropertyChanged("Add");
            }
        }

        public decimal Less
        {
            get
            {
                return less;
            }

            set
            {
                less = value;
                FirePropertyChanged("Less");
            }
        }

        public decimal MarginAmount
        {
            get
            {
                return marginAmount;
            }

            set
            {
                marginAmount = value;
                FirePropertyChanged("MarginAmount");
            }
        }

        public decimal NetMarginAmount
        {
            get
            {
                return netMarginAmount;
            }

            set
            {
                netMarginAmount = value;
                FirePropertyChanged("NetMarginAmount");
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
                subCategory = value;
                FirePropertyChanged("SubCategory");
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
                type = value;
                FirePropertyChanged("Type");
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
                subType = value;
                FirePropertyChanged("SubType");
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
                style = value;
                FirePropertyChanged("Style");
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
                variant = value;
                FirePropertyChanged("Variant");
            }
        }

        public decimal CF
        {
            get
            {
                return cf;
            }

            set
            {
                cf = value;
                FirePropertyChanged("CF");
            }
        }

        public string Barcode
        {
            get
            {
                return barcode;
            }

            set
            {
                barcode = value;
                FirePropertyChanged("Barcode");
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
                referenceRNo = value;
                FirePropertyChanged("ReferenceRNo");
            }
        }

        public int SizeOrderNo
        {
            get
            {
                return sizeOrderNo;
            }

            set
            {
                sizeOrderNo = value;
                FirePropertyChanged("SizeOrderNo");
            }
        }

        public ItemMstData Product
        {
            get
            {
                return product;
            }

            set
            {
                product = value;
                FirePropertyChanged("Product");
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
                brand = value;
                FirePropertyChanged("Brand");
            }
        }

        public CommonMstData SizeCommonMstData
        {
            get
            {
                return sizeCommonMstData;
            }

            set
            {
                sizeCommonMstData = value;
                FirePropertyChanged("SizeCommonMstData");
            }
        }

        /// <summary>
        /// Reads Code straight from SizeCommonMstData. The constructor supplies an empty instance,
        /// and the Size branch of FirePropertyChanged restores one if it is null.
        /// </summary>
        public string SizeCode
        {
            get
            {
                return sizeCommonMstData.Code;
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
                category = value;
                FirePropertyChanged("Category");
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
                color = value;
                FirePropertyChanged("Color");
            }
        }

        public CommonMstData Unit
        {
            get
            {
                return unit;
            }

            set
            {
                unit = value;
                FirePropertyChanged("Unit");
            }
        }

        public SizeSetSizesData Size
        {
            get
            {
                return size;
            }

            set
            {
                size = value;
                FirePropertyChanged("Size");
            }
        }

        public SizeSetSizesData BaseSize
        {
            get
            {
                return baseSize;
            }

            set
            {
                baseSize = value;
                FirePropertyChanged("BaseSize");
            }
        }

        public decimal IncrementBy
        {
            get
            {
                return incrementBy;
            }

            set
            {
                incrementBy = value;
                FirePropertyChanged("IncrementBy");
            }
        }

        public decimal DecrementBy
        {
            get
            {
                return decrementBy;
            }

            set
            {
                decrementBy = value;
                FirePropertyChanged("DecrementBy");
            }
        }

        public decimal Qty
        {
            get
            {
                return qty;
            }

            set
            {
                qty = value;
                FirePropertyChanged("Qty");
            }
        }

        /// <summary>
        /// Rate shares the Qty branch, so any rate lookup that assigns it also recalculates gross,
        /// discount, taxes and net for the current quantity.
        /// </summary>
        public decimal Rate
        {
            get
            {
                return rate;
            }

            set
            {
                rate = value;
                FirePropertyChanged("Rate");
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
                salesRate = value;
                FirePropertyChanged("SalesRate");
            }
        }

        /// <summary>
        /// Has no recalculation branch of its own. A new value affects SalesRate only when Margin
        /// is next assigned.
        /// </summary>
        public decimal PurchaseRate
        {
            get
            {
                return purchaseRate;
            }

            set
            {
                purchaseRate = value;
                FirePropertyChanged("PurchaseRate");
            }
        }

        public decimal Margin
        {
            get
            {
                return margin;
            }

            set
            {
                margin = value;
                FirePropertyChanged("Margin");
            }
        }

        public decimal Gross
        {
            get
            {
                return gross;
            }

            set
            {
                gross = value;
                FirePropertyChanged("Gross");
            }
        }

        public decimal DiscRate
        {
            get
            {
                return discRate;
            }

            set
            {
                discRate = value;
                FirePropertyChanged("DiscRate");
            }
        }

        public decimal Disc
        {
            get
            {
                return disc;
            }

            set
            {
                disc = value;
                FirePropertyChanged("Disc");
            }
        }

        public decimal AssVal
        {
            get
            {
                return assVal;
            }

            set
            {
                assVal = value;
                FirePropertyChanged("AssVal");
            }
        }

        public decimal GrossMinusDisc
        {
            get
            {
                return grossMinusDisc;
            }

            set
            {
                grossMinusDisc = value;
                FirePropertyChanged("GrossMinusDisc");
            }
        }

        public decimal VATRate
        {
            get
            {
                return vatRate;
            }

            set
            {
                vatRate = value;
                FirePropertyChanged("VATRate");
            }
        }

        public decimal VAT
        {
            get
            {
                return vat;
            }

            set
            {
                vat = value;
                FirePropertyChanged("VAT");
            }
        }

        public decimal Net
        {
            get
            {
                return net;
            }

            set
            {
                net = value;
                FirePropertyChanged("Net");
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
                lineInfo = value;
                FirePropertyChanged("LineInfo");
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
                barcodeNumber = value;
                FirePropertyChanged("BarcodeNumber");
            }
        }

        public decimal CSTRate
        {
            get
            {
                return cstRate;
            }

            set
            {
                cstRate = value;
                FirePropertyChanged("CSTRate");
            }
        }

        public decimal CST
        {
            get
            {
                return cst;
            }

            set
            {
                cst = value;
                FirePropertyChanged("CST");
            }
        }

        public decimal STRate
        {
            get
            {
                return stRate;
            }

            set
            {
                stRate = value;
                FirePropertyChanged("STRate");
            }
        }

        public decimal ST
        {
            get
            {
                return st;
            }

            set
            {
                st = value;
                FirePropertyChanged("ST");
            }
        }

        public decimal EdCessRate
        {
            get
            {
                return edCessRate;
            }

            set
            {
                edCessRate = value;
                FirePropertyChanged("EdCessRate");
            }
        }

        public decimal EdCess
        {
            get
            {
                return edCess;
            }

            set
            {
                edCess = value;
                FirePropertyChanged("EdCess");
            }
        }

        public decimal SHEdCessRate
        {
            get
            {
                return shEdCessRate;
            }

            set
            {
                shEdCessRate = value;
                FirePropertyChanged("SHEdCessRate");
            }
        }

        public decimal SHEdCess
        {
            get
            {
                return shEdCess;
            }

            set
            {
                shEdCess = value;
                FirePropertyChanged("SHEdCess");
            }
        }

        public decimal TotalST
        {
            get
            {
                return totalST;
            }

            set
            {
                totalST = value;
                FirePropertyChanged("TotalST");
            }
        }

        public PartyMstData ContraAccount
        {
            get
            {
                return contraAccount;
            }

            set
            {
                contraAccount = value;
                FirePropertyChanged("ContraAccount");
            }
        }

        public decimal MRP
        {
            get
            {
                return mrp;
            }

            set
            {
                mrp = value;
                FirePropertyChanged("MRP");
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
                styleNo = value;
                FirePropertyChanged("StyleNo");
            }
        }

        public decimal QtyInBase
        {
            get
            {
                return qtyInBase;
            }

            set
            {
                qtyInBase = value;
                FirePropertyChanged("QtyInBase");
            }
        }

        public string PurchaseRateText
        {
            get
            {
                return purchaseRateText;
            }

            set
            {
                purchaseRateText = value;
                FirePropertyChanged("PurchaseRateText");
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
                availableQty = value;
                FirePropertyChanged("AvailableQty");
            }
        }

        /// <summary>
        /// Starts with an empty handler, so the null test in FirePropertyChanged passes and the
        /// recalculation cascade runs even when nothing is bound to the line.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };
        /// <summary>
        /// Gives every reference property an empty instance, so the recalculation code can read
        /// nested members such as Product.BaseUnit, Unit.Id and SizeCommonMstData.Code before real
        /// data arrives. Fields are written directly here, so no notifications or recalculations
        /// run during construction.
        /// </summary>
        public RPVDetailsDataForSuppliersBarcode(RetailPurchaseVouchersMBViewModel viewModel)
        {
            _viewModel = viewModel;

            sample = new ObservableCollection<RPVDetailsDataForSuppliersBarcode>();
            product = new ItemMstData();
            color = new CommonMstData();
            size = new SizeSetSizesData();
            baseSize = new SizeSetSizesData();
            unit = new CommonMstData();
            brand = new CommonMstData();
            category = new CommonMstData();
            sizeCommonMstData = new CommonMstData();
        }

        /// <summary>
        /// Raises the event first, then runs the recalculation for the named property. The
        /// assignments inside go through setters again, so this method re-enters itself, and the
        /// order of the assignments decides which values a later step sees. A null or empty name
        /// raises nothing and recalculates nothing.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    // Holds the unrounded assessable value. The AssVal branch recomputes it
                    // instead of reading the rounded property, so the taxes use full precision.
                    decimal assVal = 0;
                    if (propertyName.Equals("Product"))
                    {
                        // A null product is replaced with an empty one. The nested call runs the
                        // whole product flow for that empty item, and then the outer call runs it
                        // again with the same instance.
                        if (Product == null)
                        {
                            Product = new ItemMstData();
                        }
                        if (Product != null)
                        {
                            // With product-wise sales accounts enabled, the contra account is
                            // picked before tax rates are read, because SetProductTaxes may copy
                            // the contra account id into the tax account ids.
                            if (LoginUserOptions.EnableProductWiseSalesAccounts)
                                SetSalesAccountWhenProductChanged();
                            if (LoginUserOptions.CopyProductNameToLineInfoInSales)
                            {
                                LineInfo = product.BaseData.Name;
                            }
                            // The sales unit is used when its id is positive, otherwise the base
                            // unit. Assigning Unit runs the Unit branch, which sets CF and looks
                            // up rates for that unit.
                            if (Product.PreferencesData.SalesUnit.Id > 0)
                            {
                                Unit = product.PreferencesData.SalesUnit;
                            }
                            else
                            {
                                Unit = product.BaseUnit;
                            }

                            // Rates are looked up for the new product and unit, then tax rates,
                            // whose assignment reruns the assessable value, taxes and net.
                            SetRateMRPAndDiscRateByChangeOfProductOrUnit();
                            SetTaxRates();
                        }
                        else
                        {
                            Unit = new CommonMstData();
                            CF = decimal.Zero;
                            Qty = decimal.Zero;
                            MRP = decimal.Zero;
                            Rate = decimal.Zero;
                            DiscRate = decimal.Zero;
                            Disc = decimal.Zero;
                            VATRate = decimal.Zero;
                        }
                    }
                    else if (propertyName.Equals("Color"))
                    {
                        // Replacing null with an empty instance keeps later reads of Color members
                        // working. The replacement re-enters this branch once with a non-null
                        // value.
                        if (Color == null)
                        {
                            Color = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("Size"))
                    {
                        // Assigning Size only makes sure SizeCommonMstData is not null, since
                        // SizeCode reads it.
                        if (SizeCommonMstData == null)
                        {
                            SizeCommonMstData = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("ContraAccount"))
                    {
                        // A new contra account reloads tax rates, because SetProductTaxes may copy
                        // this account's id into the five tax account ids.
                        if (ContraAccount == null)
                        {
                            ContraAccount = new PartyMstData();
                        }
                        if (ContraAccount != null)
                        {
                            SetTaxRates();
                        }
                    }
                    else if (propertyName.Equals("Unit"))
                    {
                        // CF is 1 when the unit is the product's base unit; otherwise it comes
                        // from the first alternative unit with the same id. If no alternative unit
                        // matches, CF keeps its previous value. Example: a unit with conversion
                        // factor 12 gives CF 12, so Qty 3 yields QtyInBase 36.
                        if (Unit == null)
                        {
                            Unit = new CommonMstData();
                        }
                        if (Product.BaseUnit.Id == Unit.Id)
                        {
                            CF = Decimal.One;
                        }
                        else
                        {
                            foreach (ItemAlternativeUnitsData aUnit in product.AlternativeUnitsDataSource)
                            {
                                if (aUnit.AlternativeUnit.Id == Unit.Id)
                                {
                                    CF = aUnit.ConversionFactor;
                                    break;
                                }
                            }
                        }
                        // Rate, MRP and DiscRate depend on the unit, because rate entries are
                        // filtered by unit id.
                        SetRateMRPAndDiscRateByChangeOfProductOrUnit();
                    }
                    else if (propertyName.Equals("CF"))
                    {
                        // QtyInBase is recomputed whenever either factor changes. This branch
                        // covers CF, and the Qty branch covers quantity.
                        QtyInBase = qty * cf;
                    }
                    else if (propertyName.Equals("Qty") || propertyName.Equals("Rate"))
                    {
                        // Example: Qty 2, Rate 150 and DiscRate 10 give Gross 300, Disc 30,
                        // GrossMinusDisc 270 and, for an exclusive header, AssVal 270. Disc is
                        // rounded to two places but GrossMinusDisc is not. Assigning Disc already
                        // runs the Disc branch, so AssVal and the net margin are computed there
                        // and once more here.
                        QtyInBase = qty * cf;
                        Gross = GetGross();
                        Disc = Math.Round(gross * discRate / 100, 2);
                        GrossMinusDisc = gross - (gross * discRate / 100);
                        assVal = GetAssessableValue();
                        AssVal = Math.Round(assVal, 2);
                        // Header totals are refreshed before the net margin is recalculated. The
                        // AssVal branch also refreshes them when taxes change.
                        if(_viewModel != null)
                            _viewModel.UpdateSummaryData();
                        CalculatingNetMargin();
                    }
                    else if (propertyName.Equals("GrossMinusDisc"))
                    {
                        // Only a positive discounted gross is prorated; a zero or negative line
                        // leaves Add and Less unchanged.
                        if (GrossMinusDisc > decimal.Zero)
                        {
                            // Proration runs when header gross, and header gross after discount,
                            // are positive. Otherwise the line keeps its previous Add and
                            // Less. This branch dereferences _viewModel without a null check.
                            if (_viewModel._headerData.TotalGross > decimal.Zero &&
                                _viewModel._headerData.TotalGross - _viewModel._headerData.TotalDisc > decimal.Zero)
                            {
                                if (_viewModel._headerData.Add >= decimal.Zero &&
                                    _viewModel._headerData.Less >= decimal.Zero)
                                {
                                    // Header Add and Less are spread in proportion to the line's
                                    // share of the header's discounted gross, and both must be
                                    // non-negative. Example: GrossMinusDisc 270, TotalGross 1000,
                                    // TotalDisc 100 and header Add 45 give Add 270 * 45 / 900 =
                                    // 13.5. Each assignment then reruns CalculatingNetMargin.
                                    Add = grossMinusDisc * _viewModel._headerData.Add / (_viewModel._headerData.TotalGross - _viewModel._headerData.TotalDisc);
                                    Less = grossMinusDisc * _viewModel._headerData.Less / (_viewModel._headerData.TotalGross - _viewModel._headerData.TotalDisc);
                                }
                            }
                        }
                    }
                    else if (propertyName.Equals("DiscRate"))
                    {
                        // A zero rate clears Disc without multiplying. Either way, assigning Disc
                        // runs the Disc branch, which updates GrossMinusDisc, AssVal and the net
                        // margin. Gross is read here, not recomputed, so it must already be
                        // current.
                        if (DiscRate != decimal.Zero)
                        {
                            Disc = Math.Round(gross * discRate / 100, 2);
                        }
                        else
                        {
                            Disc = decimal.Zero;
                        }
                    }
                    else if (propertyName == "Margin")
                    {
                        // Markup on the purchase rate, not on Rate. Example: PurchaseRate 200 and
                        // Margin 25 give SalesRate 250.
                        SalesRate = (purchaseRate * margin) / 100 + purchaseRate;
                    }
                    else if (propertyName == "SalesRate")
                    {
                        // Example: SalesRate 250, Rate 200 and VATRate 5 give MarginAmount 50 and
                        // NetSalesRate 237.5. A zero or negative sales rate leaves both as they
                        // were.
                        if (SalesRate > decimal.Zero)
                        {
                            MarginAmount = salesRate - rate;
                            NetSalesRate = salesRate - ((salesRate * vatRate) / 100);
                        }
                    }
                    else if (propertyName == "MarginAmount")
                    {
                        if (MarginAmount > decimal.Zero)
                        {
                            // Here NetMarginAmount is the margin amount minus line VAT.
                            // CalculatingNetMargin assigns the same property by a different
                            // formula, so the stored value depends on which path ran last.
                            NetMarginAmount = marginAmount - vat;
                        }
                    }
                    else if (propertyName == "NetMarginAmount")
                    {
                        if (NetMarginAmount == decimal.Zero)
                        {
                            // A zero net margin amount resets the header's bill margin when a view
                            // model is present.
                            if (_viewModel != null)
                                _viewModel._headerData.BillMargin = decimal.Zero;
                        }
                    }
                    else if (propertyName == "NetSalesRate")
                    {
                    }
                    else if (propertyName == "Add")
                    {
                        // Add and Less are part of the cost, so each change recalculates the net
                        // margin.
                        CalculatingNetMargin();
                    }
                    else if (propertyName == "Less")
                    {
                        CalculatingNetMargin();
                    }
                    else if (propertyName.Equals("Disc"))
                    {
                        // GrossMinusDisc is derived from Gross and DiscRate, not from the Disc
                        // just set. For an exclusive header, AssVal is Gross minus Disc, so there
                        // a directly entered Disc does reach the taxes.
                        GrossMinusDisc = gross - (gross * discRate / 100);
                        assVal = GetAssessableValue();
                        AssVal = Math.Round(assVal, 2);
                        CalculatingNetMargin();
                    }
                    else if (propertyName.Equals("VATRate"))
                    {
                        // Tax rates matter only in the inclusive formula, but AssVal is reassigned
                        // regardless, and that assignment recomputes every tax and Net with the
                        // new rate.
                        assVal = GetAssessableValue();
                        AssVal = Math.Round(assVal, 2);
                    }
                    else if (propertyName.Equals("CSTRate"))
                    {
                        assVal = GetAssessableValue();
                        AssVal = Math.Round(assVal, 2);
                    }
                    else if (propertyName.Equals("STRate"))
                    {
                        assVal = GetAssessableValue();
                        AssVal = Math.Round(assVal, 2);
                    }
                    else if (propertyName.Equals("EdCessRate"))
                    {
                        assVal = GetAssessableValue();
                        AssVal = Math.Round(assVal, 2);
                    }
                    else if (propertyName.Equals("SHEdCessRate"))
                    {
                        assVal = GetAssessableValue();
                        AssVal = Math.Round(assVal, 2);
                    }
                    else if (propertyName.Equals("AssVal"))
                    {
                        // Taxes use the unrounded assessable value, while EdCess and SHEdCess are
                        // percentages of the rounded ST. Example: assessable 270, VATRate 5,
                        // STRate 10, EdCessRate 2, SHEdCessRate 1 and CSTRate 0 give VAT 13.5, ST
                        // 27, EdCess 0.54, SHEdCess 0.27 and Net 311.31.
                        assVal = GetAssessableValue();
                        VAT = Math.Round(assVal * vatRate / 100, 2);
                        CST = Math.Round(assVal * cstRate / 100, 2);
                        ST = Math.Round(assVal * stRate / 100, 2);
                        EdCess = Math.Round(ST * edCessRate / 100, 2);
                        SHEdCess = Math.Round(ST * shEdCessRate / 100, 2);
                        Net = Math.Round(assVal + st + edCess + shEdCess + vat + cst, 2);
                        if (_viewModel != null)
                            _viewModel.UpdateSummaryData();
                    }
                    else if (propertyName.Equals("ST") || propertyName.Equals("EdCess") || propertyName.Equals("SHEdCess"))
                    {
                        // TotalST follows each of its three parts. The AssVal branch sets all
                        // three in turn, so the sum is rebuilt three times and ends with the final
                        // values.
                        TotalST = st + edCess + shEdCess;
                    }
                }
            }
        }

        /// <summary>
        /// Cost is Rate plus Add, minus Disc and Less. With positive cost, NetMarginAmount is
        /// SalesRate minus cost minus VAT, and NetMargin is either a markdown on the sales rate or
        /// a markup on cost, depending on the login option. Example: Rate 200, Add, Disc and Less
        /// 0, SalesRate 250: markdown gives 20, markup gives 25.
        /// </summary>
        private void CalculatingNetMargin()
        {
            decimal cost = rate + add - disc - less;
            if (cost > decimal.Zero)
            {
                NetMarginAmount = salesRate - cost - vat;
                if (LoginUserOptions.EnableMarkDownMarginCalculation)
                {
                    // Markdown divides by SalesRate, so a zero sales rate leaves NetMargin
                    // unchanged instead of dividing by zero.
                    if (SalesRate > decimal.Zero)
                        NetMargin = (salesRate - cost) / salesRate * 100;
                }
                else
                {
                    NetMargin = (salesRate - cost) / cost * 100;
                }
            }
            else
            {
                // Order matters here. Margin = 0 re-enters the Margin branch, which sets SalesRate
                // to PurchaseRate, so SalesRate ends at zero only when PurchaseRate is zero. The
                // MarginAmount and NetMarginAmount assignments that follow overwrite what that
                // SalesRate change set, and the zero net margin amount resets the header bill
                // margin.
                SalesRate = decimal.Zero;
                NetMargin = decimal.Zero;
                Margin = decimal.Zero;
                MarginAmount = decimal.Zero;
                NetMarginAmount = decimal.Zero;
            }
        }

        /// <summary>
        /// Inclusive headers treat the discounted gross as tax-inclusive and divide out the
        /// combined rate, with the cesses taken as a percentage of ST. Example: Gross 300, DiscRate
        /// 10, VATRate 8 and no other tax give 270 * 100 / 108 = 250. Exclusive headers use Gross
        /// minus the already rounded Disc.
        /// </summary>
        private decimal GetAssessableValue()
        {
            if (_viewModel._headerData.Inclusive)
            {
                return (gross - (gross * discRate / 100)) * 100 / (100 + stRate + (stRate * (edCessRate + shEdCessRate) / 100) + vatRate + cstRate);
            }
            else
                return gross - disc;
        }

        /// <summary>
        /// Looks up the product's preferred sales account in the view model's contra account list.
        /// A match with a positive id becomes the line's contra account. Otherwise the header's
        /// contra account is used if its id is positive, or else an empty account. Each
        /// ContraAccount assignment reloads tax rates.
        /// </summary>
        public void SetSalesAccountWhenProductChanged()
        {
            List<PartyMstData> pt = (from pts in _viewModel.ContraAccountList
                                     where pts.BaseData.Id.Equals(product.PreferencesData.SalesAccount.BaseData.Id)
                                     select pts).ToList();
            if (pt != null && pt.Count > 0)
            {
                foreach (PartyMstData pDt in pt)
                {
                    // The test reads the current element but the assignment takes the first match.
                    // All matches share the filtered id, so every pass reaches the same result.
                    if (pDt.BaseData.Id > 0)
                        ContraAccount = pt[0];
                    else
                    {
                        if (_viewModel._headerData.ContraAccount.BaseData.Id > 0)
                        {
                            ContraAccount = _viewModel._headerData.ContraAccount;
                        }
                        else
                        {
                            // Assigning null first runs the ContraAccount branch, which swaps in
                            // an empty account and reloads tax rates, before this line sets
                            // another empty account.
                            ContraAccount = null;
                            ContraAccount = new PartyMstData();
                        }
                    }
                }
            }
            else
            {
                if (_viewModel._headerData.ContraAccount.BaseData.Id > 0)
                {
                    ContraAccount = _viewModel._headerData.ContraAccount;
                }
                else
                {
                    ContraAccount = null;
                    ContraAccount = new PartyMstData();
                }
            }
        }

        /// <summary>
        /// Takes the newest rate entry effective on or before the header date for the header's
        /// price list and assigns its Rate, or zero when none qualifies. Sorting EffectiveFrom in
        /// descending order puts the latest applicable entry first.
        /// </summary>
        public void SetRateByChangeOfHeaderDateOrHeaderOutputPriceListOrOutputProduct()
        {
            DateTime headerDate = _viewModel._headerData.Date;
            long headerPriceListId = _viewModel._headerData.PriceList.Id;

            if (Product.RatesDataSource.Count > 0)
            {
                // This lookup uses the line unit and leaves MRP and DiscRate as they are.
                IEnumerable<ItemRatesData> rDt = (from rd in product.RatesDataSource
                                                  orderby rd.EffectiveFrom descending
                                                  where rd.EffectiveFrom <= headerDate && rd.PriceList.Id.Equals(headerPriceListId) && rd.Unit.Id.Equals(unit.Id)
                                                  select rd).ToList<ItemRatesData>();
                List<ItemRatesData> resultRDt = rDt.ToList();
                if (resultRDt.Count > 0)
                {
                    // Assigning Rate reruns the Qty and Rate branch, updating everything from
                    // Gross through Net for the current Qty.
                    Rate = resultRDt[0].Rate;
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

        private decimal GetGross()
        {
            return qty * rate;
        }

        /// <summary>
        /// Same lookup as the rate-only method, but copies MRP, Rate and DiscRate from the newest
        /// qualifying entry, or zero for all three. Rate is assigned before DiscRate, so the Rate
        /// branch first computes Disc with the old discount rate and the DiscRate assignment then
        /// recomputes it. Of two entries effective before the header date, the later one wins;
        /// entries after that date are ignored.
        /// </summary>
        public void SetRateMRPAndDiscRateByChangeOfProductOrUnit()
        {
            DateTime headerDate = _viewModel._headerData.Date;
            long headerPriceListId = _viewModel._headerData.PriceList.Id;

            if (Product.RatesDataSource.Count > 0)
            {
                IEnumerable<ItemRatesData> rDt = (from rd in Product.RatesDataSource
                                                  orderby rd.EffectiveFrom descending
                                                  where rd.EffectiveFrom <= headerDate && rd.PriceList.Id.Equals(headerPriceListId) && rd.Unit.Id.Equals(unit.Id)
                                                  select rd).ToList();
                List<ItemRatesData> resultRDt = rDt.ToList();
                if (resultRDt.Count > 0)
                {
                    MRP = resultRDt[0].MRP;
                    Rate = resultRDt[0].Rate;
                    DiscRate = resultRDt[0].DiscRate;
                }
                else
                {
                    MRP = decimal.Zero;
                    Rate = decimal.Zero;
                    DiscRate = decimal.Zero;
                }
            }
            else
            {
                MRP = decimal.Zero;
                Rate = decimal.Zero;
                DiscRate = decimal.Zero;
            }
        }

        /// <summary>
        /// Tax entries come from the product itself. Only when it has none and group-wise taxes are
        /// enabled are the entries of the item fetched by the product's ParentId used. Each path
        /// that finds nothing applicable sets all five rates to zero, and each rate assignment
        /// recomputes AssVal, the taxes and Net.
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
                    ItemMstData parentItemMstData = new ListHelper().GetProductMstItemMstDataById(Product.BaseData.ParentId);
                    // A missing parent, or one without a positive id, is treated the same as a
                    // parent without tax entries.
                    if (parentItemMstData != null && parentItemMstData.BaseData.Id > 0)
                    {
                        if (parentItemMstData.TaxesDataSource.Count > 0)
                        {
                            SetProductTaxes(headerDate, taxClass, parentItemMstData.TaxesDataSource);
                        }
                        else
                        {
                            VATRate = decimal.Zero;
                            CSTRate = decimal.Zero;
                            STRate = decimal.Zero;
                            EdCessRate = decimal.Zero;
                            SHEdCessRate = decimal.Zero;
                        }
                    }
                    else
                    {
                        VATRate = decimal.Zero;
                        CSTRate = decimal.Zero;
                        STRate = decimal.Zero;
                        EdCessRate = decimal.Zero;
                        SHEdCessRate = decimal.Zero;
                    }
                }
                else
                {
                    VATRate = decimal.Zero;
                    CSTRate = decimal.Zero;
                    STRate = decimal.Zero;
                    EdCessRate = decimal.Zero;
                    SHEdCessRate = decimal.Zero;
                }
            }
        }

        private void SetProductTaxes(DateTime headerDate, CommonMstData taxClass, List<ItemTaxesData> taxesDataSource)
        {
            // Keeps entries effective on or before the header date, newest first, then only those
            // for the header's tax class. The first remaining entry is the one in force.
            IEnumerable<ItemTaxesData> vDt = (from vd in (from vd in taxesDataSource orderby vd.EffectiveFrom descending where vd.EffectiveFrom <= headerDate select vd).ToList() where vd.TaxClass.Id.Equals(taxClass.Id) select vd).ToList();
            List<ItemTaxesData> taxList = vDt.ToList();

            if (taxList != null && taxList.Count > 0)
            {
                // The entry only names a tax rate id; the percentages and account ids come from
                // the matching record in the session's tax rate list.
                if (LoginUserSession._taxRatesDataList.Count > 0)
                {
                    List<TalleTor.DataModel.TaxRatesData> trdt = (from trds in LoginUserSession._taxRatesDataList where trds.BaseData.Id.Equals(taxList[0].TaxRates.Id) select trds).ToList();
                    if (trdt.Count > 0)
                    {
                        TalleTor.DataModel.TaxRatesData trd = trdt[0];
                        // Rates are assigned one at a time, and each assignment reassigns AssVal
                        // and recomputes the taxes. Intermediate Net values therefore mix old and
                        // new rates until SHEdCessRate is set.
                        VATRate = trd.VATRate;
                        CSTRate = trd.CSTRate;
                        STRate = trd.STRate;
                        EdCessRate = trd.EdCessRate;
                        SHEdCessRate = trd.SHEdCessRate;
                        // Records flagged as not posting to the purchase account supply their own
                        // sales-side account ids. Otherwise every tax posts to the line's contra
                        // account, so ContraAccount must be set before this runs.
                        if (trd.DoesNotPostToPurchaseAccount)
                        {
                            STAccountId = trd.ServiceTaxAccountIdForSales;
                            EdCessAccountId = trd.EdCessAccountIdForSales;
                            SHEdCessAccountId = trd.SHEdCessAccountIdForSales;
                            VATAccountId = trd.VATAccountIdForSales;
                            CSTAccountId = trd.CSTAccountIdForSales;
                        }
                        else
                        {
                            STAccountId = contraAccount.BaseData.Id;
                            EdCessAccountId = contraAccount.BaseData.Id;
                            SHEdCessAccountId = contraAccount.BaseData.Id;
                            VATAccountId = contraAccount.BaseData.Id;
                            CSTAccountId = contraAccount.BaseData.Id;
                        }
                    }
                    else
                    {
                        // When no rate record matches, the rates drop to zero but the five account
                        // ids keep whatever they held before.
                        VATRate = decimal.Zero;
                        CSTRate = decimal.Zero;
                        STRate = decimal.Zero;
                        EdCessRate = decimal.Zero;
                        SHEdCessRate = decimal.Zero;
                    }
                }
                else
                {
                    VATRate = decimal.Zero;
                    CSTRate = decimal.Zero;
                    STRate = decimal.Zero;
                    EdCessRate = decimal.Zero;
                    SHEdCessRate = decimal.Zero;
                }
            }
            else
            {
                VATRate = decimal.Zero;
                CSTRate = decimal.Zero;
                STRate = decimal.Zero;
                EdCessRate = decimal.Zero;
                SHEdCessRate = decimal.Zero;
            }
        }
    }
}
