/*
 * Holds one body line for ApproveSTRequestViewModel as a bindable object and recomputes the line's
 * quantities, amounts and taxes whenever one of its properties is set. Each setter except RNo's
 * stores its value and calls FirePropertyChanged, which raises PropertyChanged and then, for
 * certain property names, assigns further properties, so one edit cascades. Qty or Rate updates
 * Gross and the discount totals; GrossMinusDisc reloads tax rates; every rate change recomputes
 * CalcAssVal; and CalcAssVal produces VAT, CST, ST, Cess, AssVal and Net and asks the view model
 * to refresh its footer. Product and Unit changes pull master data, a conversion factor and a
 * price-list rate through MasterPropertiesHelper. The view model's header data (inclusive flag,
 * date, price list, tax class, exchange rate) steers every calculation, so it must be in place
 * before values are set.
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
    /// Implements INotifyPropertyChanged for grid binding, but its notify method also drives all
    /// derived-value recalculation. Setting a property from code therefore has the same side
    /// effects as an edit in the grid.
    /// </summary>
    public class ApproveSTRequestBodyData : INotifyPropertyChanged
    {
        #region Fields

        /// <summary>
        /// Owner view model. Its _headerData supplies ExchangeRate, Inclusive, Date, PriceList and
        /// TaxClass, and UpdateFooterData is called on it after each CalcAssVal recalculation. The
        /// Qty, Rate, Disc and tax-rate branches dereference it, so it must not be null.
        /// </summary>
        private ApproveSTRequestViewModel _viewModel;

        /// <summary>
        /// Master-data lookups for preferences, base unit, alternative units, attributes, rates and
        /// taxes, each keyed by Product.Id.
        /// </summary>
        private MasterPropertiesHelper _mph;

        /// <summary>
        /// Product, base unit and unit start as empty objects, so Product.Id and Unit.Id can be
        /// read before anything has been selected.
        /// </summary>
        private CommonMstData product = new CommonMstData();
        private CommonMstData baseUnit = new CommonMstData();
        private CommonMstData unit = new CommonMstData();
        /// <summary>
        /// Conversion factor from the selected Unit to the base unit. It starts at one, so
        /// QtyInBase equals Qty until a Unit change finds a different factor.
        /// </summary>
        private decimal cf = decimal.One;
        private decimal qty = 0;
        private decimal rejectedQty = 0;
        private decimal rate = 0;
        private decimal gross = 0;
        private decimal grossInCC = 0;
        private decimal qtyInBase = 0;
        private decimal rQtyInBase = 0;
        private decimal balance = 0;
        private CommonMstData executive = new CommonMstData();
        private string lineInfo = string.Empty;
        private string narration1 = string.Empty;
        private string narration4 = string.Empty;
        private string narration5 = string.Empty;

        private string pendingVNo = string.Empty;
        private long pendingId = 0;
        private decimal pendingQty = 0;
        /// <summary>
        /// Upper bound for splitting the line between Qty and RejectedQty. Editing either one sets
        /// the other to this value minus it, floored at zero.
        /// </summary>
        private decimal pendingBalanceQty = 0;

        private string productBrand = string.Empty;
        private string productCategory = string.Empty;
        private string productSubCategory = string.Empty;
        private string productType = string.Empty;
        private string productSubType = string.Empty;
        private string productStyle = string.Empty;
        private string productVariant = string.Empty;

        private string code = string.Empty;
        private string description = string.Empty;
        private string productGroup = string.Empty;
        private decimal vatRate = 0;
        private decimal vat = 0;
        private decimal net = 0;

        private decimal discRate = 0;
        private decimal disc = 0;
        private decimal grossMinusDisc = 0;
        private decimal assVal = 0;
        private decimal totalDisc = 0;
        private decimal addlDisc = 0;

        private decimal stRate = 0;
        private decimal edCessRate = 0;
        private decimal shEdCessRate = 0;
        private decimal cstRate = 0;

        private decimal inclGross = 0;
        private decimal inclRate = 0;
        private decimal inclTotalDisc = 0;
        private decimal inclDisc = 0;
        private decimal inclAddlDiscBase = 0;
        private decimal inclAddlDisc = 0;

        private decimal addlDiscBase = 0;

        private decimal mrp = 0;
        private decimal pendingRaisedQty = 0;
        private decimal st = 0;
        private decimal cst = 0;
        private decimal cessRate = 0;
        private decimal cess = 0;
        /// <summary>
        /// Tax type id copied from the matched tax-rates record in SetProductTaxes. It keeps its
        /// previous value when no record matches.
        /// </summary>
        public int taxTypeId = 0;
        /// <summary>
        /// Assessable value rounded to two places. Assigning it is what triggers the calculation of
        /// the individual taxes, AssVal and Net.
        /// </summary>
        private decimal calcAssVal = 0;
        private string hSN = string.Empty;
        private long bodyPendingId = 0;
        private CommonMstData costCentre = new CommonMstData();

        private long strPendingTransId = 0;
        private decimal salesQty = 0;
        private decimal balanceQty = 0;
        #endregion

        #region Events

        /// <summary>
        /// Initialised with an empty handler, so the event can be invoked while no subscriber is
        /// attached.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };

        #endregion

        #region Methods

        /// <summary>
        /// Stores the owner and creates the lookup helper. Every other field keeps its declared
        /// default of zero, an empty string or an empty CommonMstData.
        /// </summary>
        public ApproveSTRequestBodyData(ApproveSTRequestViewModel viewModel)
        {
            _viewModel = viewModel;
            _mph = new MasterPropertiesHelper();
        }

        #endregion

        #region Properties

        public decimal SalesQty
        {
            get
            {
                return salesQty;
            }
            set
            {
                salesQty = value;
                FirePropertyChanged("SalesQty");
            }
        }

        /// <summary>
        /// Balance Qunatity in STR
        /// </summary>
        public decimal BalanceQty
        {
            get
            {
                return balanceQty;
            }
            set
            {
                balanceQty = value;
                FirePropertyChanged("BalanceQty");
            }
        }

        public long StrPendingTransId
        {
            get { return strPendingTransId; }
            set
            {
                strPendingTransId = value;
                FirePropertyChanged("StrPendingTransId");
            }
        }

        public CommonMstData CostCentre
        {
            get
            {
                return costCentre;
            }
            set
            {
                costCentre = value;
                FirePropertyChanged("CostCentre");
            }
        }

        public string HSN
        {
            get { return hSN; }
            set
            {
                hSN = value;
                FirePropertyChanged("HSN");
            }
        }

        public decimal CalcAssVal
        {
            get
            {
                return calcAssVal;
            }
            set
            {
                calcAssVal = value;
                FirePropertyChanged("CalcAssVal");
            }
        }

        public decimal CessRate
        {
            get
            {
                return cessRate;
            }
            set
            {
                cessRate = value;
                FirePropertyChanged("CessRate");
            }
        }

        public decimal Cess
        {
            get
            {
                return cess;
            }
            set
            {
                cess = value;
                FirePropertyChanged("Cess");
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

        public decimal PendingRaisedQty
        {
            get
            {
                return pendingRaisedQty;
            }
            set
            {
                pendingRaisedQty = value;
                FirePropertyChanged("PendingRaisedQty");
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

        public decimal AddlDiscBase
        {
            get
            {
                return addlDiscBase;
            }
            set
            {
                addlDiscBase = value;
                FirePropertyChanged("AddlDiscBase");
            }
        }

        public decimal InclAddlDisc
        {
            get
            {
                return inclAddlDisc;
            }
            set
            {
                inclAddlDisc = value;
                FirePropertyChanged("InclAddlDisc");
            }
        }

        public decimal InclAddlDiscBase
        {
            get
            {
                return inclAddlDiscBase;
            }
            set
            {
                inclAddlDiscBase = value;
                FirePropertyChanged("InclAddlDiscBase");
            }
        }

        public decimal InclDisc
        {
            get
            {
                return inclDisc;
            }
            set
            {
                inclDisc = value;
                FirePropertyChanged("InclDisc");
            }
        }

        public decimal InclTotalDisc
        {
            get
            {
                return inclTotalDisc;
            }
            set
            {
                inclTotalDisc = value;
                FirePropertyChanged("InclTotalDisc");
            }
        }

        public decimal InclRate
        {
            get
            {
                return inclRate;
            }
            set
            {
                inclRate = value;
                FirePropertyChanged("InclRate");
            }
        }

        public decimal InclGross
        {
            get
            {
                return inclGross;
            }
            set
            {
                inclGross = value;
                FirePropertyChanged("InclGross");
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

        public decimal AddlDisc
        {
            get
            {
                return addlDisc;
            }
            set
            {
                addlDisc = value;
                FirePropertyChanged("AddlDisc");
            }
        }

        public decimal TotalDisc
        {
            get
            {
                return totalDisc;
            }
            set
            {
                totalDisc = value;
                FirePropertyChanged("TotalDisc");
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

        public string ProductGroup
        {
            get
            {
                return productGroup;
            }
            set
            {
                productGroup = value;
                FirePropertyChanged("ProductGroup");
            }
        }

        public string Description
        {
            get
            {
                return description;
            }
            set
            {
                description = value;
                FirePropertyChanged("Description");
            }
        }

        public string Code
        {
            get
            {
                return code;
            }
            set
            {
                code = value;
                FirePropertyChanged("Code");
            }
        }

        public string ProductBrand
        {
            get
            {
                return productBrand;
            }
            set
            {
                productBrand = value;
                FirePropertyChanged("ProductBrand");
            }
        }

        public string ProductCategory
        {
            get
            {
                return productCategory;
            }
            set
            {
                productCategory = value;
                FirePropertyChanged("ProductCategory");
            }
        }

        public string ProductSubCategory
        {
            get
            {
                return productSubCategory;
            }
            set
            {
                productSubCategory = value;
                FirePropertyChanged("ProductSubCategory");
            }
        }

        public string ProductType
        {
            get
            {
                return productType;
            }
            set
            {
                productType = value;
                FirePropertyChanged("ProductType");
            }
        }

        public string ProductSubType
        {
            get
            {
                return productSubType;
            }
            set
            {
                productSubType = value;
                FirePropertyChanged("ProductSubType");
            }
        }

        public string ProductStyle
        {
            get
            {
                return productStyle;
            }
            set
            {
                productStyle = value;
                FirePropertyChanged("ProductStyle");
            }
        }

        public string ProductVariant
        {
            get
            {
                return productVariant;
            }
            set
            {
                productVariant = value;
                FirePropertyChanged("ProductVariant");
            }
        }

        public decimal Balance
        {
            get
            {
                return balance;
            }
            set
            {
                balance = value;
                FirePropertyChanged("Balance");
            }
        }

        public decimal GrossInCC
        {
            get
            {
                return grossInCC;
            }
            set
            {
                grossInCC = value;
                FirePropertyChanged("GrossInCC");
            }
        }

        public string PendingVNo
        {
            get
            {
                return pendingVNo;
            }
            set
            {
                pendingVNo = value;
                FirePropertyChanged("PendingVNo");
            }
        }

        public long PendingId
        {
            get
            {
                return pendingId;
            }
            set
            {
                pendingId = value;
                FirePropertyChanged("PendingId");
            }
        }

        public decimal PendingQty
        {
            get
            {
                return pendingQty;
            }
            set
            {
                pendingQty = value;
                FirePropertyChanged("PendingQty");
            }
        }

        public decimal PendingBalanceQty
        {
            get
            {
                return pendingBalanceQty;
            }
            set
            {
                pendingBalanceQty = value;
                FirePropertyChanged("PendingBalanceQty");
            }
        }

        /// <summary>
        /// Auto-property, so changing RNo raises no notification and triggers no recalculation.
        /// </summary>
        public int RNo
        {
            get;
            set;
        }

        public CommonMstData Product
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

        public string Narration1
        {
            get
            {
                return narration1;
            }
            set
            {
                narration1 = value;
                FirePropertyChanged("Narration1");
            }
        }

        public string Narration4
        {
            get
            {
                return narration4;
            }
            set
            {
                narration4 = value;
                FirePropertyChanged("Narration4");
            }
        }

        public string Narration5
        {
            get
            {
                return narration5;
            }
            set
            {
                narration5 = value;
                FirePropertyChanged("Narration5");
            }
        }

        /// <summary>
        /// Like every notifying setter here, this one fires even when the value is unchanged.
        /// Reassigning the same Qty therefore reruns the whole recalculation chain.
        /// </summary>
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

        public decimal RejectedQty
        {
            get
            {
                return rejectedQty;
            }
            set
            {
                rejectedQty = value;
                FirePropertyChanged("RejectedQty");
            }
        }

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

        public decimal RQtyInBase
        {
            get
            {
                return rQtyInBase;
            }
            set
            {
                rQtyInBase = value;
                FirePropertyChanged("RQtyInBase");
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

        public CommonMstData Executive
        {
            get
            {
                return executive;
            }
            set
            {
                executive = value;
                FirePropertyChanged("Executive");
            }
        }

        public CommonMstData BaseUnit
        {
            get
            {
                return baseUnit;
            }
            set
            {
                baseUnit = value;
                FirePropertyChanged("BaseUnit");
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

        public long BodyPendingId
        {
            get
            {
                return bodyPendingId;
            }
            set
            {
                bodyPendingId = value;
                FirePropertyChanged("BodyPendingId");
            }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Raises PropertyChanged for the name and then runs the recalculation branch for that
        /// name. Names without a branch, such as Gross, VAT, Net or SalesQty, only notify. A null
        /// or empty name does nothing, not even notify. Assignments inside the branches go through
        /// property setters that call back into this method, so branches nest, and the statement
        /// order within a branch decides which fields are current when a nested branch reads them.
        /// </summary>
        public void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // Subscribers are notified before dependent fields are recomputed, so a
                    // handler that reads other properties here still sees their old values.
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    // Holds the unrounded assessable value from GetAssessableValue for the
                    // branches that need it.
                    decimal rb = 0;
                    if (propertyName.Equals("Qty"))
                    {
                        // isFirstHit is true while this branch adjusts RejectedQty. The
                        // RejectedQty branch, reached through its setter, therefore skips writing
                        // Qty back, and the two branches do not recurse into each other. Example:
                        // pendingBalanceQty 10 and Qty set to 7. RejectedQty becomes 3, its branch
                        // only sets RQtyInBase to 3 × cf, the flag is cleared, and QtyInBase,
                        // Gross and the rest follow for 7.
                        if (!isFirstHit)
                        {
                            isFirstHit = true;
                            // Qty 12 against a pending balance of 10 gives a negative difference,
                            // so RejectedQty becomes zero rather than -2.
                            if ((pendingBalanceQty - qty) > decimal.Zero)
                                RejectedQty = pendingBalanceQty - qty;
                            else
                                RejectedQty = decimal.Zero;
                            isFirstHit = false;
                        }
                        // With cf 12 and Qty 3, QtyInBase is 36.
                        QtyInBase = qty * cf;
                        // Gross has no branch of its own, so the dependent amounts are recomputed
                        // by the following lines.
                        Gross = qty * rate;
                        // Converted at the header exchange rate; for example, gross 100 at
                        // exchange rate 1.5 gives GrossInCC 150.
                        GrossInCC = gross * _viewModel._headerData.ExchangeRate;
                        // CalcAssVal here still reads the previous totalDisc. The GrossMinusDisc
                        // assignment below calls SetTaxRates, which assigns VATRate on every path,
                        // and that setter recomputes CalcAssVal with the updated discount totals.
                        rb = GetAssessableValue();
                        CalcAssVal = Math.Round(rb, 2);
                        TotalDisc = disc + addlDisc;
                        GrossMinusDisc = gross - totalDisc;
                        // Runs after the GrossMinusDisc cascade, so SetInclFields reads the assVal
                        // it has just produced.
                        SetInclFields();
                    }
                    else if (propertyName.Equals("Rate"))
                    {
                        // Same recalculation as the Qty branch, without touching the
                        // Qty/RejectedQty split or the base quantities.
                        Gross = qty * rate;
                        GrossInCC = gross * _viewModel._headerData.ExchangeRate;
                        rb = GetAssessableValue();
                        CalcAssVal = Math.Round(rb, 2);
                        TotalDisc = disc + addlDisc;
                        GrossMinusDisc = gross - totalDisc;
                        SetInclFields();
                    }
                    else if (propertyName.Equals("RejectedQty"))
                    {
                        // Mirror of the Qty adjustment. RejectedQty 4 with a pending balance of 10
                        // sets Qty to 6. The flag keeps the Qty branch from writing RejectedQty
                        // back, while that branch still recomputes Gross, taxes and Net for 6.
                        if (!isFirstHit)
                        {
                            isFirstHit = true;
                            if ((pendingBalanceQty - RejectedQty) > decimal.Zero)
                                Qty = pendingBalanceQty - RejectedQty;
                            else
                                Qty = decimal.Zero;
                            isFirstHit = false;
                        }
                        // Reached on both the outer call and any nested one, so RQtyInBase always
                        // follows the latest rejectedQty.
                        RQtyInBase = rejectedQty * cf;
                    }
                    else if (propertyName.Equals("CF"))
                    {
                        // Only the base quantities are rescaled. Gross stays Qty × Rate in the
                        // selected unit.
                        QtyInBase = qty * cf;
                        RQtyInBase = rejectedQty * cf;
                    }
                    else if (propertyName == "BaseUnit")
                    {
                        // Assigning a new empty object runs this branch again through the setter,
                        // which now finds a non-null value. The same pattern keeps Executive,
                        // Product, Unit and CostCentre from ever holding null.
                        if (BaseUnit == null)
                        {
                            BaseUnit = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Executive")
                    {
                        if (Executive == null)
                        {
                            Executive = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Product")
                    {
                        if (Product == null)
                        {
                            Product = new CommonMstData();
                        }

                        // Both lookups are keyed by the product id. For a freshly created empty
                        // product that is the id of a new CommonMstData.
                        ItemPreferencesData pfData = _mph.GetMstPreferencesDataByGivenId(Product.Id);
                        MstBaseUnitData buData = _mph.GetMstBaseUnitDataByGivenId(Product.Id);

                        if (Product != null)
                        {
                            // Code and Description come from the product object itself, while HSN
                            // comes from the base-unit master data.
                            Code = product.Code;
                            Description = product.Description;
                            HSN = buData.HSN;
                            ProductGroup = product.Group.Name;
                            SetProductAttributes();
                            // A sales unit with a positive id in the product preferences takes
                            // priority; otherwise the base unit is used. Assigning Unit runs the
                            // Unit branch, which sets CF and looks up Rate for that unit before
                            // the explicit rate lookup below.
                            if (pfData.SalesUnit.Id > 0)
                            {
                                Unit = pfData.SalesUnit;
                            }
                            else
                            {
                                Unit = buData.BaseUnit;
                            }
                            SetRateMRPAndDiscRateByChangeOfProductOrUnit();
                        }
                        else
                        {
                            Unit = new CommonMstData();
                            CF = decimal.Zero;
                            Qty = decimal.Zero;
                            Rate = decimal.Zero;
                            DiscRate = decimal.Zero;
                            Disc = decimal.Zero;
                            VATRate = decimal.Zero;
                        }
                        // BaseUnit is assigned after Unit. SetTaxRates then loads the product's
                        // rates for the header tax class, which cascades into CalcAssVal, the tax
                        // amounts and Net.
                        BaseUnit = buData.BaseUnit;
                        SetTaxRates();
                    }
                    else if (propertyName == "Unit")
                    {
                        if (Unit == null)
                        {
                            Unit = new CommonMstData();
                        }
                        // Base-unit master data decides the factor-one case.
                        MstBaseUnitData buData = _mph.GetMstBaseUnitDataByGivenId(Product.Id);
                        if (buData.BaseUnit.Id == Unit.Id)
                        {
                            CF = decimal.One;
                        }
                        else
                        {
                            // For any other unit, the first alternative unit with the same id
                            // supplies CF; if none matches, CF keeps its previous value. Example:
                            // an alternative unit with conversion factor 12 sets CF to 12, and the
                            // CF branch then rescales QtyInBase and RQtyInBase.
                            List<ItemAlternativeUnitsData> auList = _mph.GetMstAlternativeUnitsDataListByGivenId(Product.Id);

                            foreach (ItemAlternativeUnitsData auData in auList)
                            {
                                if (auData.AlternativeUnit.Id == Unit.Id)
                                {
                                    CF = auData.ConversionFactor;
                                    break;
                                }
                            }
                        }
                        // Rate is looked up again because price-list rates are stored per unit.
                        SetRateMRPAndDiscRateByChangeOfProductOrUnit();
                    }
                    else if (propertyName.Equals("VATRate"))
                    {
                        // Each of the four rate branches recomputes CalcAssVal, which in turn
                        // recomputes the tax amounts and Net. EdCessRate and SHEdCessRate have no
                        // branch, so changing only those triggers nothing.
                        rb = GetAssessableValue();
                        CalcAssVal = Math.Round(rb, 2);
                    }
                    else if (propertyName.Equals("STRate"))
                    {
                        rb = GetAssessableValue();
                        CalcAssVal = Math.Round(rb, 2);
                    }
                    else if (propertyName.Equals("CSTRate"))
                    {
                        rb = GetAssessableValue();
                        CalcAssVal = Math.Round(rb, 2);
                    }
                    else if (propertyName.Equals("CessRate"))
                    {
                        rb = GetAssessableValue();
                        CalcAssVal = Math.Round(rb, 2);
                    }
                    else if (propertyName.Equals("CalcAssVal"))
                    {
                        // Taxes are taken on the unrounded rb, not on the rounded CalcAssVal, and
                        // each is rounded to two places. Exclusive example: gross minus discount
                        // 1000 with VATRate 18 gives VAT 180, AssVal 1000 and Net 1180.
                        rb = GetAssessableValue();
                        VAT = Math.Round((rb * vatRate) / 100, 2);
                        CST = Math.Round((rb * cstRate) / 100, 2);
                        ST = Math.Round((rb * stRate) / 100, 2);
                        Cess = Math.Round((rb * cessRate) / 100, 2);

                        // In inclusive mode grossMinusDisc already contains the taxes. rem is the
                        // rounding gap, and adding it to the assessable value makes Net add back
                        // up to grossMinusDisc. Example: grossMinusDisc 100 with VATRate 18 gives
                        // rb 84.7457…, VAT 15.25, rem 0.0042…, AssVal 84.75 and Net 100.00.
                        if (_viewModel._headerData.Inclusive)
                        {
                            decimal rem = grossMinusDisc - (rb + st + vat + cst + cess);
                            AssVal = Math.Round(rb + rem, 2);
                            Net = Math.Round(assVal + st + vat + cst + cess, 2);
                        }
                        else
                        {
                            AssVal = Math.Round(rb, 2);
                            Net = Math.Round(rb + st + vat + cst + cess, 2);
                        }
                        // Called after every line-level recalculation, so the view model's totals
                        // include this line's latest amounts.
                        _viewModel.UpdateFooterData();
                    }
                    else if (propertyName.Equals("GrossMinusDisc"))
                    {
                        // The taxable amount changed, so rates are reloaded. SetProductTaxes
                        // passes grossMinusDisc and qty to the GST helper when choosing the rate.
                        SetTaxRates();
                    }
                    else if (propertyName.Equals("Disc"))
                    {
                        // SetInclFields uses AddlDiscBase as the base for scaling AddlDisc; for
                        // example, gross 500 and disc 50 give 450.
                        AddlDiscBase = gross - disc;
                        TotalDisc = disc + addlDisc;
                        GrossMinusDisc = gross - totalDisc;
                        SetInclFields();
                        // Recomputed after GrossMinusDisc, so the final CalcAssVal uses the new
                        // total discount.
                        rb = GetAssessableValue();

                        CalcAssVal = Math.Round(rb, 2);
                    }
                    else if (propertyName == "CostCentre")
                    {
                        if (CostCentre == null)
                        {
                            CostCentre = new CommonMstData();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Copies the group name and seven attribute names from the attribute master data. Each
        /// Name read dereferences the looked-up objects without a check.
        /// </summary>
        private void SetProductAttributes()
        {
            ItemAttributesData atData = _mph.GetMstAttributesDataByGivenId(Product.Id);
            ProductGroup = product.Group.Name;
            ProductBrand = atData.Brand.Name;
            ProductCategory = atData.Category.Name;
            ProductSubCategory = atData.SubCategory.Name;
            ProductType = atData.Type.Name;
            ProductSubType = atData.SubType.Name;
            ProductStyle = atData.Style.Name;
            ProductVariant = atData.Variant.Name;
        }

        /// <summary>
        /// Assigns Rate only; MRP and DiscRate are not touched. Rate is zero unless the header has
        /// a price list with a positive id and the product has a rate for that price list and the
        /// current unit, effective on or before the header date. Assigning Rate runs the Rate
        /// branch of FirePropertyChanged.
        /// </summary>
        public void SetRateMRPAndDiscRateByChangeOfProductOrUnit()
        {
            DateTime headerDate = _viewModel._headerData.Date;
            long headerPriceListId = _viewModel._headerData.PriceList.Id;
            if (headerPriceListId > 0)
            {
                List<ItemRatesData> rdList = new List<ItemRatesData>();

                rdList = _mph.GetMstRatesDataByGivenId(Product.Id);

                if (rdList.Count > 0)
                {
                    // Sorted newest first, so the first element is the rate in force on the header
                    // date. Example: rates of 50 and 55 effective on two earlier days give 55, and
                    // a rate effective after the header date is ignored.
                    var filterList = from rd in rdList
                                     orderby rd.EffectiveFrom descending
                                     where rd.EffectiveFrom <= headerDate
                                     && rd.PriceList.Id.Equals(headerPriceListId)
                                     && rd.Unit.Id.Equals(unit.Id)
                                     select rd;
                    List<ItemRatesData> filteredLst = filterList.ToList();
                    //if in case of same product, same pricelist, same effective date and same unit there is more than one rates.. then it takes the first one only. so, give only one.
                    if (filteredLst.Count > 0)//if in case rate not set. assigning zero
                    {
                        Rate = filteredLst[0].Rate;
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
            else
            {
                Rate = decimal.Zero;
            }
        }

        /// <summary>
        /// Exclusive mode returns gross minus total discount. Inclusive mode removes the taxes by
        /// dividing by 100 plus the summed rate percentages, with ST's two cess rates counted as
        /// percentages of STRate. Example: 1180 with VATRate 18 gives 1000. STRate 10 with
        /// EdCessRate 2 and SHEdCessRate 1 makes the divisor 100 + 10 + 0.3 = 110.3.
        /// </summary>
        private decimal GetAssessableValue()
        {
            if (_viewModel._headerData.Inclusive)
            {
                return (((gross - totalDisc) * 100) / (100 + stRate + (stRate * (edCessRate + shEdCessRate) / 100) + vatRate + cstRate + cessRate));
            }
            else
                return gross - totalDisc;
        }

        /// <summary>
        /// Fills the Incl* fields with tax-free equivalents of gross, rate and the discounts. In
        /// inclusive mode with Qty at or below zero, no field is changed, so the previous values
        /// remain. In exclusive mode the values are copied unchanged.
        /// </summary>
        public void SetInclFields()
        {
            if (_viewModel._headerData.Inclusive)
            {
                if (qty > decimal.Zero)
                {
                    // Uses the same divisor as GetAssessableValue, applied to gross before
                    // discounts. Gross 1180 at VATRate 18 gives InclGross 1000, and Qty 4 then
                    // gives InclRate 250.
                    InclGross = (gross * 100) / (100 + stRate + (stRate * (edCessRate + shEdCessRate) / 100) + vatRate + cstRate + cessRate);
                    if (qty > decimal.Zero)
                    {
                        InclRate = inclGross / qty;
                    }
                    else
                    {
                        InclRate = rate;
                    }
                    // The difference between tax-free gross and assVal. It depends on assVal
                    // having been refreshed by the cascade before this call.
                    InclTotalDisc = inclGross - assVal;
                    if (gross > decimal.Zero)
                    {
                        // The discount is scaled by the same ratio as gross; gross 1180, disc 118
                        // and InclGross 1000 give InclDisc 100. A zero gross takes Disc unchanged
                        // and avoids dividing by zero.
                        InclDisc = (inclGross * disc) / gross;
                    }
                    else
                    {
                        InclDisc = disc;
                    }
                    InclAddlDiscBase = inclGross - inclDisc;
                    if (addlDiscBase > decimal.Zero)
                    {
                        // The additional discount is scaled proportionally in the same way. A zero
                        // or negative AddlDiscBase falls back to AddlDisc unchanged.
                        InclAddlDisc = (inclAddlDiscBase * addlDisc) / addlDiscBase;
                    }
                    else
                    {
                        InclAddlDisc = addlDisc;
                    }
                }
            }
            else
            {
                InclGross = gross;
                InclRate = rate;
                InclTotalDisc = totalDisc;
                InclDisc = disc;
                InclAddlDiscBase = addlDiscBase;
                InclAddlDisc = addlDisc;
            }
        }

        /// <summary>
        /// Loads rates for the header tax class from the product's own tax list. If that list is
        /// empty, it falls back to the product group's list (Product.ParentId) when the
        /// CalculateProductGroupWiseTaxes login option is on. All six rates are zeroed when the tax
        /// class id is not positive or no source applies. Every path assigns VATRate, so
        /// CalcAssVal, the taxes and Net are always recomputed afterwards.
        /// </summary>
        public void SetTaxRates()
        {
            DateTime headerDate = _viewModel._headerData.Date;
            CommonMstData taxClass = _viewModel._headerData.TaxClass;
            if (taxClass.Id > 0)
            {
                List<ItemTaxesData> taxesList = _mph.GetMstTaxesDataByGivenId(Product.Id);
                if (taxesList != null && taxesList.Count > 0)
                {
                    SetProductTaxes(headerDate, taxClass, taxesList);
                }
                else
                {
                    if (LoginUserOptions.CalculateProductGroupWiseTaxes)
                    {
                        ItemMstData itemMstData = new ListHelper().GetProductMstItemMstDataById(Product.ParentId);//product group id
                        // The group entry is used only when it exists with a positive base id and
                        // has at least one tax row.
                        if (itemMstData != null && itemMstData.BaseData.Id > 0)
                        {
                            if (itemMstData.TaxesDataSource.Count > 0)
                            {
                                SetProductTaxes(headerDate, taxClass, itemMstData.TaxesDataSource);
                            }
                            else
                            {
                                VATRate = decimal.Zero;
                                CSTRate = decimal.Zero;
                                STRate = decimal.Zero;
                                EdCessRate = decimal.Zero;
                                SHEdCessRate = decimal.Zero;
                                CessRate = decimal.Zero;
                            }
                        }
                        else
                        {
                            VATRate = decimal.Zero;
                            CSTRate = decimal.Zero;
                            STRate = decimal.Zero;
                            EdCessRate = decimal.Zero;
                            SHEdCessRate = decimal.Zero;
                            CessRate = decimal.Zero;
                        }
                    }
                    else
                    {
                        VATRate = decimal.Zero;
                        CSTRate = decimal.Zero;
                        STRate = decimal.Zero;
                        EdCessRate = decimal.Zero;
                        SHEdCessRate = decimal.Zero;
                        CessRate = decimal.Zero;
                    }
                }
            }
            else
            {
                VATRate = decimal.Zero;
                CSTRate = decimal.Zero;
                STRate = decimal.Zero;
                EdCessRate = decimal.Zero;
                SHEdCessRate = decimal.Zero;
                CessRate = decimal.Zero;
            }
        }

        /// <summary>
        /// Takes the newest tax row effective on or before the header date for the header's tax
        /// class and resolves its TaxRates id against the session's tax-rates list. It then sets
        /// rates according to the tax type. With no qualifying row, an empty session list or no
        /// matching record, all six rates become zero.
        /// </summary>
        private void SetProductTaxes(DateTime headerDate, CommonMstData taxClass, List<ItemTaxesData> taxesDataSource)
        {
            var tLst = from vd in taxesDataSource
                       orderby vd.EffectiveFrom descending
                       where vd.EffectiveFrom <= headerDate
                       && vd.TaxClass.Id.Equals(taxClass.Id)
                       select vd;

            List<ItemTaxesData> taxList = tLst.ToList();
            if (taxList != null && taxList.Count > 0 && LoginUserSession._taxRatesDataList.Count > 0)
            {
                // Only the first matching record is used.
                List<TalleTor.DataModel.TaxRatesData> trList = LoginUserSession._taxRatesDataList.Where(x => x.BaseData.Id.Equals(taxList[0].TaxRates.Id)).ToList();
                if (trList.Count > 0)
                {
                    TalleTor.DataModel.TaxRatesData trData = trList[0];
                    taxTypeId = trData.TaxTypeId;
                    TalleTor.Helpers.GSTHelper gstHelper = new TalleTor.Helpers.GSTHelper();
                    // GST type: VATRate comes from the helper's return value, STRate from its out
                    // value, CSTRate is zero and CessRate is the record's EdCessRate. IGST type:
                    // the helper's value goes to CSTRate instead. In these three branches
                    // EdCessRate and SHEdCessRate are not assigned and keep their prior values,
                    // which still enter the inclusive divisor.
                    if (gstHelper.IsGSTTaxTypeId(trData))
                    {
                        // This local shadows the cessRate field; its value is assigned to STRate,
                        // not to CessRate.
                        decimal cessRate;
                        VATRate = gstHelper.SetProductGSTTaxes(trData, grossMinusDisc, qty, out cessRate);
                        STRate = cessRate;
                        CSTRate = decimal.Zero;
                        CessRate = trData.EdCessRate;
                    }
                    else if (gstHelper.IsIGSTTaxType(trData))
                    {
                        CSTRate = gstHelper.SetProductIGSTTaxes(trData, grossMinusDisc, qty);
                        VATRate = decimal.Zero;
                        STRate = decimal.Zero;
                        CessRate = trData.EdCessRate;
                    }
                    else
                    {
                        VATRate = gstHelper.SetProductGSTTaxes(trData, grossMinusDisc, qty);
                        CSTRate = decimal.Zero;
                        STRate = decimal.Zero;
                        CessRate = decimal.Zero;
                    }
                }
                else
                {
                    VATRate = decimal.Zero;
                    CSTRate = decimal.Zero;
                    STRate = decimal.Zero;
                    EdCessRate = decimal.Zero;
                    SHEdCessRate = decimal.Zero;
                    CessRate = decimal.Zero;
                }
            }
            else
            {
                VATRate = decimal.Zero;
                CSTRate = decimal.Zero;
                STRate = decimal.Zero;
                EdCessRate = decimal.Zero;
                SHEdCessRate = decimal.Zero;
                CessRate = decimal.Zero;
            }
        }

        /// <summary>
        /// Re-entrancy flag shared by the Qty and RejectedQty branches. It is true only while one
        /// of them is setting the other.
        /// </summary>
        private bool isFirstHit = false;
        #endregion Public Methods
    }
}
