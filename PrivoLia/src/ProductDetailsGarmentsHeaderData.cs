/*
 * Holds one garment product-detail entry as a bindable object: product lookups, quantities,
 * purchase rate, sales rate, margin, MRP and price-list adjustments, each raising PropertyChanged
 * through a shared FirePropertyChanged. That method announces the change first and then reacts to
 * it. Many lookups set to null are replaced by an empty CommonMstData. Rate and Margin derive
 * SalesRate, SalesRate derives MarginAmount and Margin, and MRP caps SalesRate. A new Product
 * pulls its base unit from MasterPropertiesHelper and its MRP and Rate from the selected price
 * list. Because the reactions assign through setters, one assignment can change several other
 * properties in a chain.
 */
using System;
using System.ComponentModel;
using System.Linq;
using BrivaVio;
using System.Collections.Generic;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;

namespace PrivoLia
{
    public class ProductDetailsGarmentsHeaderData : INotifyPropertyChanged
    {
        /// <summary>
        /// Created in the constructor; the Product reaction and
        /// SetRateMRPAndDiscRateByChangeOfProductOrUnit use it to fetch a product's base-unit data
        /// and its rate rows by Product.Id.
        /// </summary>
        private readonly MasterPropertiesHelper _mph;
        /// <summary>
        /// Starts with an empty handler and the class never clears it, so the null check in
        /// FirePropertyChanged passes with no outside subscriber and the derived-value reactions
        /// run whether or not a view is bound.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = (c, g) => { };
        private DateTime date;
        private decimal qty, rate, margin, salesRate;
        private string barcodeNumber;
        private decimal mrp;
        private CommonMstData contraAccount;
        private CommonMstData party;
        private CommonMstData branch;
        private string partyCode;
        private decimal netMargin;
        private decimal marginAmount;
        private decimal netMarginAmount;
        private string styleNo;
        private string partNo2;
        private decimal totalQty;
        private decimal sizeQty;
        private string purchaseRateText;
        private DateTime refBillDate;
        private string refBillNo;
        private string remarks;
        private decimal sDiscRate;
        private bool barcodeType;
        /// <summary>
        /// Overwritten from the base-unit lookup whenever Product changes and that lookup returns a
        /// record.
        /// </summary>
        private long isSerialNoProduct;
        private long batchId;
        private CommonMstData priceList;
        private CommonMstData fromSize;
        private CommonMstData toSize;
        private decimal pRateIncBy, pRateDecBy, sRateIncBy, sRateDecBy;
        private int uniqueKey;
        private decimal pDiscRate;
        /// <summary>
        /// When true, a SalesRate above a positive MRP is kept; when false, the SalesRate and MRP
        /// branches of FirePropertyChanged reset such a rate to zero.
        /// </summary>
        private bool amltsr;
        /// <summary>
        /// Chooses the margin formula: when true, SalesRate = Rate × 100 / (100 − Margin) and
        /// Margin is not derived back from SalesRate; when false, SalesRate = Rate + Rate × Margin
        /// / 100 and Margin = (SalesRate − Rate) / Rate × 100.
        /// </summary>
        private bool sMarkUp;
        private decimal mRPIncBy;
        private decimal mRPDecBy;
        /// <summary>
        /// Changing this flag does not recompute SalesRate or Margin; the other formula takes
        /// effect at the next Rate, Margin or SalesRate assignment.
        /// </summary>
        public bool SMarkUp
        {
            get { return sMarkUp; }
            set
            {
                sMarkUp = value;
                FirePropertyChanged("SMarkUp");
            }
        }

        /// <summary>
        /// Toggling this does not re-check the current SalesRate against MRP; the cap is applied
        /// only when SalesRate or MRP is next set.
        /// </summary>
        public bool AMLTSR
        {
            get { return amltsr; }
            set
            {
                amltsr = value;
                FirePropertyChanged("AMLTSR");
            }
        }

        public decimal PDiscRate
        {
            get { return pDiscRate; }
            set
            {
                pDiscRate = value;
                FirePropertyChanged("PDiscRate");
            }
        }

        public int UniqueKey
        {
            get { return uniqueKey; }
            set
            {
                uniqueKey = value;
                FirePropertyChanged("UniqueKey");
            }
        }

        public decimal PRateIncBy
        {
            get { return pRateIncBy; }
            set
            {
                pRateIncBy = value;
                FirePropertyChanged("PRateIncBy");
            }
        }
        public decimal PRateDecBy
        {
            get { return pRateDecBy; }
            set
            {
                pRateDecBy = value;
                FirePropertyChanged("PRateDecBy");
            }
        }
        public decimal SRateDecBy
        {
            get { return sRateDecBy; }
            set
            {
                sRateDecBy = value;
                FirePropertyChanged("SRateDecBy");
            }
        }
        public decimal SRateIncBy
        {
            get { return sRateIncBy; }
            set
            {
                sRateIncBy = value;
                FirePropertyChanged("SRateIncBy");
            }
        }
        /// <summary>
        /// FromSize, ToSize and SizeCommonmstData are guarded in FirePropertyChanged: a null
        /// assignment is announced, then replaced by an empty CommonMstData through the setter and
        /// announced again.
        /// </summary>
        public CommonMstData FromSize
        {
            get { return fromSize; }
            set
            {
                fromSize = value;
                FirePropertyChanged("FromSize");
            }
        }
        public CommonMstData ToSize
        {
            get { return toSize; }
            set
            {

                toSize = value;
                FirePropertyChanged("ToSize");
            }
        }
        /// <summary>
        /// Its Id selects which rate rows SetRateMRPAndDiscRateByChangeOfProductOrUnit uses, and an
        /// Id of zero or below makes that method set MRP and Rate to zero; changing PriceList by
        /// itself does not reprice.
        /// </summary>
        public CommonMstData PriceList
        {
            get { return priceList; }
            set
            {
                priceList = value;
                FirePropertyChanged("PriceList");
            }
        }
        public long BatchId
        {
            get { return batchId; }
            set
            {
                batchId = value;
                FirePropertyChanged("BatchId");
            }
        }
        public long IsSerialNoProduct
        {
            get { return isSerialNoProduct; }
            set
            {
                isSerialNoProduct = value;
                FirePropertyChanged("IsSerialNoProduct");
            }
        }
        public string PartNo2
        {
            get { return partNo2; }
            set
            {
                partNo2 = value;
                FirePropertyChanged("PartNo2");
            }
        }
        public bool BarcodeType
        {
            get { return barcodeType; }
            set
            {
                barcodeType = value;
                FirePropertyChanged("BarcodeType");
            }
        }

        private CommonMstData executive;
        public CommonMstData Executive
        {
            get { return executive; }
            set
            {
                executive = value;
                FirePropertyChanged("Executive");
            }
        }

        public decimal SizeQty
        {
            get { return sizeQty; }
            set
            {
                sizeQty = value;
                FirePropertyChanged("SizeQty");
            }
        }

        public decimal TotalQty
        {
            get { return totalQty; }
            set
            {
                totalQty = value;
                FirePropertyChanged("TotalQty");
            }
        }

        public string StyleNo
        {
            get { return styleNo; }
            set
            {
                styleNo = value;
                FirePropertyChanged("StyleNo");
            }
        }

        public DateTime Date
        {
            get { return date; }
            set
            {
                date = value;
                FirePropertyChanged("Date");
            }
        }

        /// <summary>
        /// Two-digit month, a slash, then the last two digits of the year; day and time are
        /// dropped. It raises no change event when Date changes, because the Date setter announces
        /// only "Date".
        /// </summary>
        public string DateAsString
        {
            get { return date.ToString("MM") + "/" + date.ToString("yy"); }
        }

        /// <summary>
        /// Plain auto-property: setting it raises no PropertyChanged and runs no reaction.
        /// </summary>
        public int RNo { get; set; }

        private CommonMstData product;

        /// <summary>
        /// Setting Product triggers the base-unit lookup and a reprice from the price list, which
        /// can overwrite Unit, IsSerialNoProduct, MRP, Rate and, through Rate, SalesRate and
        /// Margin.
        /// </summary>
        public CommonMstData Product
        {
            get { return product; }
            set
            {
                product = value;
                FirePropertyChanged("Product");
            }
        }

        private CommonMstData brand;
        public CommonMstData Brand
        {
            get { return brand; }
            set
            {
                brand = value;
                FirePropertyChanged("Brand");
            }
        }

        private CommonMstData category;
        public CommonMstData Category
        {
            get { return category; }
            set
            {
                category = value;
                FirePropertyChanged("Category");
            }
        }

        private decimal invQty, returnQty;

        public decimal InvQty
        {
            get { return invQty; }
            set
            {
                invQty = value;
                FirePropertyChanged("InvQty");
            }
        }

        public decimal ReturnQty
        {
            get { return returnQty; }
            set
            {
                returnQty = value;
                FirePropertyChanged("ReturnQty");
            }
        }

        private CommonMstData color;

        public CommonMstData Color
        {
            get { return color; }
            set
            {
                color = value;
                FirePropertyChanged("Color");
            }
        }

        private CommonMstData unit;

        /// <summary>
        /// Unit has no reaction in FirePropertyChanged, so changing it alone does not refresh MRP
        /// or Rate; the Product reaction sets it before repricing, and repricing matches rate rows
        /// on Unit's Id.
        /// </summary>
        public CommonMstData Unit
        {
            get { return unit; }
            set
            {
                unit = value;
                FirePropertyChanged("Unit");
            }
        }

        private CommonMstData size;

        public CommonMstData Size
        {
            get { return size; }
            set
            {
                size = value;
                FirePropertyChanged("Size");
            }
        }

        private CommonMstData baseSize;

        public CommonMstData BaseSize
        {
            get { return baseSize; }
            set
            {
                baseSize = value;
                FirePropertyChanged("BaseSize");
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

        /// <summary>
        /// A positive Rate recomputes SalesRate when Margin is positive, otherwise recomputes
        /// Margin from an existing positive SalesRate when SMarkUp is false; see the Rate branch of
        /// FirePropertyChanged.
        /// </summary>
        public decimal Rate
        {
            get { return rate; }
            set
            {
                rate = value;
                FirePropertyChanged("Rate");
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

        public decimal Margin
        {
            get { return margin; }
            set
            {
                margin = value;
                FirePropertyChanged("Margin");
            }
        }

        public string BarcodeNumber
        {
            get { return barcodeNumber; }
            set
            {
                barcodeNumber = value;
                FirePropertyChanged("BarcodeNumber");
            }
        }

        public CommonMstData ContraAccount
        {
            get { return contraAccount; }
            set
            {
                contraAccount = value;
                FirePropertyChanged("ContraAccount");
            }
        }

        /// <summary>
        /// Upper bound for SalesRate unless AMLTSR is true; zero means no cap, because both cap
        /// checks require MRP above zero.
        /// </summary>
        public decimal MRP
        {
            get { return mrp; }
            set
            {
                mrp = value;
                FirePropertyChanged("MRP");
            }
        }

        private CommonMstData type;

        public CommonMstData Type
        {
            get { return type; }
            set
            {
                type = value;
                FirePropertyChanged("Type");
            }
        }

        private CommonMstData style;

        public CommonMstData Style
        {
            get { return style; }
            set
            {
                style = value;
                FirePropertyChanged("Style");
            }
        }

        private CommonMstData variant;

        public CommonMstData Variant
        {
            get { return variant; }
            set
            {
                variant = value;
                FirePropertyChanged("Variant");
            }
        }

        private CommonMstData subCategory;

        public CommonMstData SubCategory
        {
            get { return subCategory; }
            set
            {
                subCategory = value;
                FirePropertyChanged("SubCategory");
            }
        }

        private CommonMstData subType;

        public CommonMstData SubType
        {
            get { return subType; }
            set
            {
                subType = value;
                FirePropertyChanged("SubType");
            }
        }

        public CommonMstData Party
        {
            get { return party; }
            set
            {
                party = value;
                FirePropertyChanged("Party");
            }
        }

        public CommonMstData Branch
        {
            get { return branch; }
            set
            {
                branch = value;
                FirePropertyChanged("Branch");
            }
        }

        /// <summary>
        /// Reads Party.Code on each call; it has no setter and raises no change event of its own
        /// when Party changes.
        /// </summary>
        public string PartyCode
        {
            get { return Party.Code; }
        }

        public decimal NetMargin
        {
            get { return netMargin; }
            set
            {
                netMargin = value;
                FirePropertyChanged("NetMargin");
            }
        }

        public decimal MarginAmount
        {
            get { return marginAmount; }
            set
            {
                marginAmount = value;
                FirePropertyChanged("MarginAmount");
            }
        }

        public decimal NetMarginAmount
        {
            get { return netMarginAmount; }
            set
            {
                netMarginAmount = value;
                FirePropertyChanged("NetMarginAmount");
            }
        }

        public decimal MRPDecBy
        {
            get { return mRPDecBy; }
            set
            {
                mRPDecBy = value;
                FirePropertyChanged("MRPDecBy");
            }
        }

        public decimal MRPIncBy
        {
            get { return mRPIncBy; }
            set
            {
                mRPIncBy = value;
                FirePropertyChanged("MRPIncBy");
            }
        }

        /// <summary>
        /// Each lookup that these Code and Description getters read is one FirePropertyChanged
        /// replaces with an empty record when set to null, so after such an assignment they read an
        /// empty record rather than null. None of them raises a change event when its lookup
        /// changes.
        /// </summary>
        public string ProductCode
        {
            get { return product.Code; }
        }

        public string ProductDescription
        {
            get { return product.Description; }
        }

        public string BrandCode
        {
            get { return brand.Code; }
        }

        public string BrandDescription
        {
            get { return brand.Description; }
        }

        public string CategoryCode
        {
            get { return category.Code; }
        }

        public string CategoryDescription
        {
            get { return category.Description; }
        }

        /// <summary>
        /// subCategory is set to an empty record by the constructor, like the other lookups.
        /// </summary>
        public string SubCategoryCode
        {
            get { return subCategory.Code; }
        }

        public string SubCategoryDescription
        {
            get { return subCategory.Description; }
        }

        public string TypeCode
        {
            get { return type.Code; }
        }

        public string TypeDescription
        {
            get { return type.Description; }
        }

        /// <summary>
        /// subType is set to an empty record by the constructor, like the other lookups.
        /// </summary>
        public string SubTypeCode
        {
            get { return subType.Code; }
        }

        public string SubTypeDescription
        {
            get { return subType.Description; }
        }

        public string StyleCode
        {
            get { return style.Code; }
        }

        public string StyleDescription
        {
            get { return style.Description; }
        }

        public string VariantCode
        {
            get { return variant.Code; }
        }

        public string VariantDescription
        {
            get { return variant.Description; }
        }

        public string ColorCode
        {
            get { return color.Code; }
        }

        public string ColorDescription
        {
            get { return color.Description; }
        }

        public string SizeCode
        {
            get { return size.Code; }
        }

        public string SizeDescription
        {
            get { return size.Description; }
        }

        public string BranchCode
        {
            get { return branch.Code; }
        }

        public string BranchDescription
        {
            get { return branch.Description; }
        }

        /// <summary>
        /// Builds a new ListHelper on every read and looks up the record whose id is the product's
        /// ParentId, returning its Code; nothing is cached, so each read repeats the lookup, and no
        /// change event announces a new value.
        /// </summary>
        public string ProductGroupCode
        {
            get
            {
                var lHelper = new ListHelper();
                return lHelper.GetCommonMstData(product.ParentId).Code;
            }
        }

        public string PurchaseRateText
        {
            get { return purchaseRateText; }
            set
            {
                purchaseRateText = value;
                FirePropertyChanged("PurchaseRateText");
            }
        }

        public DateTime RefBillDate
        {
            get { return refBillDate; }
            set
            {
                refBillDate = value;
                FirePropertyChanged("RefBillDate");
            }
        }

        public string RefBillNo
        {
            get { return refBillNo; }
            set
            {
                refBillNo = value;
                FirePropertyChanged("RefBillNo");
            }
        }

        public string Remarks
        {
            get { return remarks; }
            set
            {
                remarks = value;
                FirePropertyChanged("Remarks");
            }
        }

        public decimal SDiscRate
        {
            get { return sDiscRate; }
            set
            {
                sDiscRate = value;
                FirePropertyChanged("SDiscRate");
            }
        }
        /// <summary>
        /// Re-entry flag for the Margin branch of FirePropertyChanged: while it is true, a Margin
        /// assignment is only announced and does not recompute SalesRate. This stops Margin and
        /// SalesRate from recalculating each other without end.
        /// </summary>
        private bool marginpercentageHit;

        private CommonMstData sizeCommonMstData;

        /// <summary>
        /// The name passed to FirePropertyChanged must match its branch there letter for letter,
        /// including the lower-case "mst".
        /// </summary>
        public CommonMstData SizeCommonmstData
        {
            get { return sizeCommonMstData; }
            set
            {
                sizeCommonMstData = value;
                FirePropertyChanged("SizeCommonmstData");
            }
        }

        /// <summary>
        /// Assigns backing fields directly rather than through setters, so no PropertyChanged is
        /// raised and no lookup or price calculation runs during construction. Every CommonMstData
        /// field starts as an empty record and both dates start at the current local time.
        /// </summary>
        public ProductDetailsGarmentsHeaderData()
        {
            contraAccount = new CommonMstData();
            product = new CommonMstData();
            color = new CommonMstData();
            size = new CommonMstData();
            baseSize = new CommonMstData();
            unit = new CommonMstData();
            brand = new CommonMstData();
            category = new CommonMstData();
            subCategory = new CommonMstData();
            type = new CommonMstData();
            subType = new CommonMstData();
            variant = new CommonMstData();
            style = new CommonMstData();
            party = new CommonMstData();
            branch = new CommonMstData();
            priceList = new CommonMstData();
            fromSize = new CommonMstData();
            toSize = new CommonMstData();
            executive = new CommonMstData();
            sizeCommonMstData = new CommonMstData();

            marginpercentageHit = false;
            date = DateTime.Now;
            qty = decimal.Zero;
            rate = decimal.Zero;
            margin = decimal.Zero;
            salesRate = decimal.Zero;
            barcodeNumber = string.Empty;
            mrp = decimal.Zero;
            partyCode = string.Empty;
            netMargin = decimal.Zero;
            marginAmount = decimal.Zero;
            netMarginAmount = decimal.Zero;
            styleNo = string.Empty;
            partNo2 = string.Empty;
            totalQty = decimal.Zero;
            sizeQty = decimal.Zero;
            purchaseRateText = string.Empty;
            refBillDate = DateTime.Now;
            refBillNo = string.Empty;
            remarks = string.Empty;
            sDiscRate = decimal.Zero;
            invQty = decimal.Zero;
            returnQty = decimal.Zero;
            barcodeType = false;
            isSerialNoProduct = 0;
            batchId = 0;
            pRateIncBy = decimal.Zero;
            pRateDecBy = decimal.Zero;
            sRateIncBy = decimal.Zero;
            sRateDecBy = decimal.Zero;
            uniqueKey = 0;
            pDiscRate = decimal.Zero;
            amltsr = false;
            sMarkUp = false;
            mRPIncBy = decimal.Zero;
            mRPDecBy = decimal.Zero;
            _mph = new MasterPropertiesHelper();
        }

        /// <summary>
        /// Raises PropertyChanged for the name first and only then runs the reaction for that name,
        /// so listeners see the raw assignment before any replacement or derived update. The
        /// reactions assign through setters, which re-enter this method and can nest several levels
        /// deep; names are matched as exact strings.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    // A null Product is replaced through the setter, which re-enters this branch
                    // with the empty record; the outer call then also continues with the non-null
                    // value. The base-unit lookup fills IsSerialNoProduct and Unit only when a
                    // record comes back, then prices are reloaded.
                    if (propertyName.Equals("Product"))
                    {
                        if (product == null)
                        {
                            Product = new CommonMstData();
                        }
                        if (product != null)
                        {
                            var mdata = _mph.GetMstBaseUnitDataByGivenId(Product.Id);
                            if (mdata != null)
                            {
                                IsSerialNoProduct = mdata.IsSerialNoProduct;
                                Unit = mdata.BaseUnit;
                            }
                            // Runs after Unit is set, so the rate rows are filtered on the
                            // product's base unit.
                            SetRateMRPAndDiscRateByChangeOfProductOrUnit();
                        }
                    }
                    else if (propertyName.Equals("SizeCommonmstData"))
                    {
                        // The lookup branches from here down to Variant only guard against null: a
                        // null assignment is announced, replaced by an empty CommonMstData through
                        // the setter, and announced a second time.
                        if (sizeCommonMstData == null)
                        {
                            SizeCommonmstData = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("FromSize"))
                    {
                        if (fromSize == null)
                        {
                            FromSize = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("ToSize"))
                    {
                        if (toSize == null)
                        {
                            ToSize = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Size")
                    {
                        if (size == null)
                        {
                            Size = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Brand")
                    {
                        if (brand == null)
                        {
                            Brand = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Branch")
                    {
                        if (branch == null)
                        {
                            Branch = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Category")
                    {
                        if (category == null)
                        {
                            Category = new CommonMstData();
                        }
                    }
                    else if (propertyName == "SubCategory")
                    {
                        if (subCategory == null)
                        {
                            SubCategory = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Type")
                    {
                        if (type == null)
                        {
                            Type = new CommonMstData();
                        }
                    }
                    else if (propertyName == "SubType")
                    {
                        if (subType == null)
                        {
                            SubType = new CommonMstData();
                        }
                    }
                    else if (propertyName == "ContraAccount")
                    {
                        if (contraAccount == null)
                        {
                            ContraAccount = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Color")
                    {
                        if (color == null)
                        {
                            Color = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Style")
                    {
                        if (style == null)
                        {
                            Style = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Variant")
                    {
                        if (variant == null)
                        {
                            Variant = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Margin")
                    {
                        // Skipped while marginpercentageHit is true, which the SalesRate branch
                        // sets before it writes Margin. A Margin of zero sets SalesRate to zero.
                        if (!marginpercentageHit)
                        {
                            marginpercentageHit = true;
                            if (margin != decimal.Zero)
                            {
                                // With SMarkUp true, Rate 60 and Margin 40 give SalesRate 6000 /
                                // 60 = 100, and a Margin of 100 or more leaves SalesRate unchanged
                                // because the divisor would not be positive. With SMarkUp false,
                                // Rate 80 and Margin 25 give 80 × 25 / 100 + 80 = 100.
                                if (sMarkUp)
                                {
                                    if ((100 - margin) > decimal.Zero)
                                        SalesRate = ((rate * 100) / (100 - margin));
                                }
                                else
                                    SalesRate = rate * margin / 100 + rate;
                                // If SalesRate is zero here, for example because the MRP cap reset
                                // it, Margin is cleared too. When a SalesRate assignment happened
                                // above, its nested reaction has already set marginpercentageHit
                                // back to false, so this assignment runs the Margin branch again
                                // with Margin zero.
                                if (salesRate == decimal.Zero)
                                    Margin = decimal.Zero;
                            }
                            else
                                SalesRate = decimal.Zero;
                            // Cleared on exit so the next Margin assignment from outside
                            // recalculates SalesRate again.
                            marginpercentageHit = false;
                        }
                    }
                    else if (propertyName == "SalesRate")
                    {
                        // MarginAmount is the plain difference, e.g. SalesRate 100 and Rate 80
                        // give 20; it keeps its old value when SalesRate is zero or negative.
                        if (salesRate > decimal.Zero)
                        {
                            MarginAmount = salesRate - rate;
                        }
                        // Caps SalesRate at MRP: with MRP 90, SalesRate 100 and AMLTSR false,
                        // SalesRate is reset to zero, and when SMarkUp is false that nested
                        // reaction sets Margin to zero. An MRP of zero disables the cap.
                        if (mrp > decimal.Zero && salesRate > mrp && !amltsr)
                            SalesRate = decimal.Zero;

                        // The flag stops the Margin write below from recomputing SalesRate. With
                        // SMarkUp false, SalesRate 100 and Rate 80 give ((100 − 80) / 80) × 100 =
                        // 25; a zero Rate or a SalesRate not above zero gives Margin zero.
                        marginpercentageHit = true;
                        if (!sMarkUp)
                        {
                            if (rate != decimal.Zero && salesRate > decimal.Zero)
                                Margin = ((salesRate - rate) / rate) * 100;
                            else
                                Margin = decimal.Zero;
                        }
                        marginpercentageHit = false;
                    }
                    else if (propertyName == "MRP")
                    {
                        // Applies the same cap when MRP changes, so lowering MRP below the current
                        // SalesRate clears SalesRate unless AMLTSR is true.
                        if (mrp > decimal.Zero && salesRate > mrp && !amltsr)
                            SalesRate = decimal.Zero;
                    }
                    else if (propertyName.Equals("Rate"))
                    {
                        // Only a positive Rate triggers recalculation; setting Rate to zero, as
                        // repricing does when no row matches, leaves SalesRate and Margin as they
                        // were. A positive Margin takes priority and yields SalesRate by the
                        // Margin-branch formulas; otherwise a positive SalesRate yields Margin
                        // when SMarkUp is false.
                        if (Rate > decimal.Zero)
                        {
                            if (rate != decimal.Zero && margin > decimal.Zero)
                            {
                                if (sMarkUp)
                                {
                                    if ((100 - margin) > decimal.Zero)
                                        SalesRate = ((rate * 100) / (100 - margin));
                                }
                                else
                                    SalesRate = margin * rate / 100 + rate;
                            }
                            else if (rate != decimal.Zero && salesRate > decimal.Zero && !sMarkUp)
                                Margin = ((salesRate - rate) / rate) * 100;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Picks the newest rate row for Product whose EffectiveFrom is on or before Date and whose
        /// price-list and unit ids match PriceList and Unit, then copies its MRP and Rate. A
        /// PriceList Id that is not positive, an empty row list or no matching row sets both to
        /// zero. With one matching row effective before Date and a newer one effective after it,
        /// the older row is used, because the newer one fails the date filter.
        /// </summary>
        public void SetRateMRPAndDiscRateByChangeOfProductOrUnit()
        {
            if (PriceList.Id > 0)
            {
                var itemratelist = new List<ItemRatesData>();
                itemratelist = _mph.GetMstRatesDataByGivenId(Product.Id);
                if (itemratelist.Count > 0)
                {
                    var query1 = from rd in itemratelist
                                 select rd;
                    var query2 = from rd in query1
                                 orderby rd.EffectiveFrom descending
                                 select rd;
                    var query3 = from rd in query2
                                 where rd.EffectiveFrom <= Date
                                 select rd;
                    var query4 = from rd in query3
                                 where rd.PriceList.Id.Equals(PriceList.Id)
                                 select rd;
                    var query = from rd in query4
                                where rd.Unit.Id.Equals(unit.Id)
                                select rd;
                    var resultdata = query.ToList();
                    if (resultdata.Count > 0)
                    {
                        // MRP is set before Rate, so the MRP cap first checks the current
                        // SalesRate, and the Rate reaction then recomputes SalesRate from Margin
                        // against the new MRP.
                        MRP = resultdata[0].MRP;
                        Rate = resultdata[0].Rate;
                    }
                    else
                    {
                        MRP = decimal.Zero;
                        Rate = decimal.Zero;
                    }
                }
                else
                {
                    MRP = decimal.Zero;
                    Rate = decimal.Zero;
                }
            }
            else
            {
                MRP = decimal.Zero;
                Rate = decimal.Zero;
            }
        }
    }
}
