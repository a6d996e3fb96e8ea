/*
 * Holds one article line of a point-of-sale entry and keeps its amounts consistent. Setting the
 * product, unit, quantity, rate, MRP, discount or discount rate starts a chain of recalculations
 * through OnPropertyChanged that ends in tax amounts, assessable value and net. Every setter
 * raises PropertyChanged, and setters that pass true also feed OnPropertyChanged, which assigns
 * further properties and so re-enters itself; the chain runs only while something is subscribed to
 * PropertyChanged. Product details, units, conversion factors, stock balance, rates and tax
 * entries come from MasterPropertiesHelper, while the date, price list, tax class, branch,
 * location, storage bin and inclusive flag are read from the owning view model.
 */
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using TalleTor.Constants;
using TalleTor.DataModel;
using System.Windows;

namespace PrivoLia
{
    /// <summary>
    /// Each instance carries one line's master selections and amounts; the private fields are the
    /// backing state that both the setters and the calculation helpers read directly.
    /// </summary>
    public class AccPOSNewArticlesData : System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Supplies header data (date, price list, tax class, branch, location, storage bin) and
        /// the summary's inclusive flag, and decides whether a unit change reloads rates.
        /// </summary>
        private AccPOSNewViewModel _viewModel;
        /// <summary>
        /// Used only to turn a sales unit id into a CommonMstData object when a product is chosen.
        /// </summary>
        private ListHelper lh;
        /// <summary>
        /// Source of every master lookup made here: base unit, photo, sales unit and its conversion
        /// factor, stock balances, rates and taxes.
        /// </summary>
        private MasterPropertiesHelper _mph;
        
        public AccPOSNewArticlesData(AccPOSNewViewModel viewModel)
        {
            _viewModel = viewModel;
            lh = new ListHelper();
            _mph = new MasterPropertiesHelper();
        }

        /// <summary>
        /// Master-data fields start as empty CommonMstData objects, and most of their setters swap
        /// null for a new empty object, so reads of .Id on them do not meet null.
        /// </summary>
        private CommonMstData executive = new CommonMstData();
        private CommonMstData article = new CommonMstData();
        private CommonMstData product = new CommonMstData();
        private string barcode = string.Empty;
        private string productGroup = string.Empty;
        private CommonMstData color = new CommonMstData();
        private CommonMstData size = new CommonMstData();
        private CommonMstData productBrand = new CommonMstData();
        private CommonMstData productCategory = new CommonMstData();
        private CommonMstData productSubCategory = new CommonMstData();
        private CommonMstData productType = new CommonMstData();
        private CommonMstData productSubType = new CommonMstData();
        private CommonMstData productStyle = new CommonMstData();
        private CommonMstData productVariant = new CommonMstData();
        private string description = string.Empty;
        private bool isNonInventory = false;
        private decimal balance = 0.0m;
        /// <summary>
        /// Quantity starts at 1, so once a rate is loaded the gross equals that rate without the
        /// user entering a quantity.
        /// </summary>
        private decimal qty = 1.0m;
        private decimal rate = 0.0m;
        private decimal gross = 0.0m;
        private decimal discRate = 0.0m;
        private decimal disc = 0.0m;
        private decimal gmd = 0.0m;
        private decimal assVal = 0.0m;
        private decimal vatRate = 0.0m;
        private decimal vat = 0.0m;
        private decimal cstRate = 0.0m;
        private decimal cst = 0.0m;
        private decimal net = 0.0m;
        private decimal incRate = 0.0m;
        private decimal minRate = 0.0m;
        private decimal maxRate = 0.0m;
        private decimal nLC = 0.0m;
        private decimal st = 0.0m;
        private decimal edCessRate = 0.0m;
        private decimal edCess = 0.0m;
        private decimal shEdCessRate = 0.0m;
        private decimal shEdCess = 0.0m;
        private decimal stRate = 0.0m;
        private decimal mrpAmount = 0.0m;
        private decimal grossMinusDisc = 0.0m;
        private decimal cf = 0.0m;
        private CommonMstData unit = new CommonMstData();
        private string imagePath = string.Empty;
        private decimal mrpMinusRate = 0.0m;
        private decimal mrpAmountMinusGross = 0.0m;
        private decimal mrp = 0.0m;
        private long currencyId = 0;
        private decimal exchangeRate = 0.0m;
        private string lastProduct = string.Empty;
        private decimal lastQty = 0.0m;
        private decimal calcAssVal = 0.0m;
        private decimal cessRate = 0.0m;
        private decimal cess = 0.0m;
        /// <summary>
        /// Holds the tax type id of the rates record last picked by SetProductTaxes; it is reset to
        /// 0 only when no matching rates record is found, and otherwise keeps its previous value.
        /// </summary>
        public int taxTypeId = 0;
        /// <summary>
        /// When true, the Disc branch lets a discount larger than the gross stand instead of
        /// clearing it.
        /// </summary>
        public bool IsScheInc = false;
        private CommonMstData baseUnit = new CommonMstData();
        /// <summary>
        /// Kept equal to Qty * CF by the Qty and CF branches.
        /// </summary>
        private decimal qtyInBase = 0.0m;

        /// <summary>
        /// Tax rate and tax amount setters pass false, so assigning them only notifies; SetTaxRates
        /// sets all rates first and then starts one recalculation itself.
        /// </summary>
        public decimal CessRate
        {
            get { return cessRate; }
            set
            {
                cessRate = value;
                FirePropertyChanged("CessRate", false);
            }
        }
        public decimal Cess
        {
            get { return cess; }
            set
            {
                cess = value;
                FirePropertyChanged("Cess", false);
            }
        }
        /// <summary>
        /// Passes true; its branch in OnPropertyChanged computes every tax amount, AssVal and Net.
        /// </summary>
        public decimal CalcAssVal
        {
            get { return calcAssVal; }
            set
            {
                calcAssVal = value;
                FirePropertyChanged("CalcAssVal", true);
            }
        }
        public string LastProduct
        {
            get { return lastProduct; }
            set
            {
                lastProduct = value;
                FirePropertyChanged("LastProduct", false);
            }
        }
        public decimal LastQty
        {
            get { return lastQty; }
            set
            {
                lastQty = value;
                FirePropertyChanged("LastQty", false);
            }
        }
        /// <summary>
        /// ExchangeRate, CurrencyId, MinRate, MaxRate, NLC and IncRate are plain storage: assigning
        /// them raises no event and starts no recalculation.
        /// </summary>
        public decimal ExchangeRate
        {
            get { return exchangeRate; }
            set
            {
                exchangeRate = value;
            }
        }
        public long CurrencyId
        {
            get { return currencyId; }
            set
            {
                currencyId = value;
            }
        }
        public decimal MinRate
        {
            get
            {
                return minRate;
            }
            set
            {
                minRate = value;
            }
        }
        public decimal MaxRate
        {
            get
            {
                return maxRate;
            }
            set
            {
                maxRate = value;
            }
        }
        public decimal NLC
        {
            get { return nLC; }
            set
            {
                nLC = value;
            }
        }
        public decimal IncRate
        {
            get
            {
                return incRate;
            }
            set
            {
                incRate = value;
            }
        }
        /// <summary>
        /// Setting the article starts a cascade that copies it into Product.
        /// </summary>
        public CommonMstData Article
        {
            get
            {
                return article;
            }
            set
            {
                article = value;
                FirePropertyChanged("Article", true);
            }
        }
        public CommonMstData Product
        {
            get { return product; }
            set
            {
                // Null becomes an empty object, so the Product branch of OnPropertyChanged always
                // receives a non-null product.
                product = value != null ? value : new CommonMstData();
                FirePropertyChanged("Product", true);
            }
        }
        public string Barcode
        {
            get { return barcode; }
            set
            {
                barcode = value;
                FirePropertyChanged("Barcode", false);
            }
        }
        /// <summary>
        /// Stored without notification.
        /// </summary>
        public string ProductGroup
        {
            get { return productGroup; }
            set
            {
                productGroup = value;
            }
        }
        public CommonMstData ProductBrand
        {
            get { return productBrand; }
            set
            {
                productBrand = value != null ? value : new CommonMstData();
                FirePropertyChanged("ProductBrand", false);
            }
        }
        public CommonMstData ProductCategory
        {
            get { return productCategory; }
            set
            {
                productCategory = value != null ? value : new CommonMstData();
                FirePropertyChanged("ProductCategory", false);
            }
        }
        public CommonMstData ProductSubCategory
        {
            get { return productSubCategory; }
            set
            {
                productSubCategory = value != null ? value : new CommonMstData();
                FirePropertyChanged("ProductSubCategory", false);
            }
        }
        public CommonMstData ProductType
        {
            get { return productType; }
            set
            {
                productType = value != null ? value : new CommonMstData();
                FirePropertyChanged("ProductType", false);
            }
        }
        public CommonMstData ProductSubType
        {
            get { return productSubType; }
            set
            {
                productSubType = value != null ? value : new CommonMstData();
                FirePropertyChanged("ProductSubType", false);
            }
        }
        public CommonMstData ProductStyle
        {
            get { return productStyle; }
            set
            {
                productStyle = value != null ? value : new CommonMstData();
                FirePropertyChanged("ProductStyle", false);
            }
        }
        public CommonMstData ProductVariant
        {
            get { return productVariant; }
            set
            {
                productVariant = value != null ? value : new CommonMstData();
                FirePropertyChanged("ProductVariant", false);
            }
        }
        /// <summary>
        /// Filled from the product's base-unit record and not used in any calculation here.
        /// </summary>
        public bool IsNonInventory
        {
            get { return isNonInventory; }
            set
            {
                isNonInventory = value;
            }
        }
        /// <summary>
        /// Filled from GetBalanceByBranchAndLocation whenever the product changes.
        /// </summary>
        public decimal Balance
        {
            get { return balance; }
            set
            {
                balance = value;
                FirePropertyChanged("Balance", false);
            }
        }
        public CommonMstData Executive
        {
            get { return executive; }
            set
            {
                executive = value != null ? value : new CommonMstData();
                FirePropertyChanged("Executive", false);
            }
        }
        public CommonMstData Color
        {
            get { return color; }
            set
            {
                color = value != null ? value : new CommonMstData();
                FirePropertyChanged("Color", false);
            }
        }
        public string Description
        {
            get { return description; }
            set
            {
                description = value;
                FirePropertyChanged("Description", false);
            }
        }
        public CommonMstData Size
        {
            get { return size; }
            set
            {
                size = value != null ? value : new CommonMstData();
                FirePropertyChanged("Size", false);
            }
        }
        /// <summary>
        /// A change recomputes QtyInBase, MRPAmount and Gross, and through Gross the whole discount
        /// and tax chain.
        /// </summary>
        public decimal Qty
        {
            get { return qty; }
            set
            {
                qty = value;
                FirePropertyChanged("Qty", true);
            }
        }
        /// <summary>
        /// A change recomputes Gross and everything downstream of it.
        /// </summary>
        public decimal Rate
        {
            get { return rate; }
            set
            {
                rate = value;
                FirePropertyChanged("Rate", true);
            }
        }
        /// <summary>
        /// A change recomputes MRPMinusRate, MRPAmount and MRPAmountMinusGross only; it does not
        /// touch Gross.
        /// </summary>
        public decimal MRP
        {
            get { return mrp; }
            set
            {
                mrp = value;
                FirePropertyChanged("MRP", true);
            }
        }
        /// <summary>
        /// A change reapplies a positive discount rate or updates GrossMinusDisc, then refreshes
        /// the MRP differences.
        /// </summary>
        public decimal Gross
        {
            get { return gross; }
            set
            {
                gross = value;
                FirePropertyChanged("Gross", true);
            }
        }
        /// <summary>
        /// A change recomputes Disc from the current Gross, rounded to two places.
        /// </summary>
        public decimal DiscRate
        {
            get { return discRate; }
            set
            {
                discRate = value;
                FirePropertyChanged("DiscRate", true);
            }
        }
        /// <summary>
        /// A change recomputes GrossMinusDisc and the assessable value, and can clear itself when
        /// it exceeds Gross.
        /// </summary>
        public decimal Disc
        {
            get { return disc; }
            set
            {
                disc = value;
                FirePropertyChanged("Disc", true);
            }
        }
        /// <summary>
        /// Passes true, but OnPropertyChanged has no GMD branch, so assigning it only notifies;
        /// AssVal behaves the same way.
        /// </summary>
        public decimal GMD
        {
            get { return gmd; }
            set
            {
                gmd = value;
                FirePropertyChanged("GMD", true);
            }
        }
        public decimal AssVal
        {
            get { return assVal; }
            set
            {
                assVal = value;
                FirePropertyChanged("AssVal", true);
            }
        }
        public decimal VATRate
        {
            get { return vatRate; }
            set
            {
                vatRate = value;
                FirePropertyChanged("VATRate", false);
            }
        }
        public decimal VAT
        {
            get { return vat; }
            set
            {
                vat = value;
                FirePropertyChanged("VAT", false);
            }
        }
        public decimal CSTRate
        {
            get { return cstRate; }
            set
            {
                cstRate = value;
                FirePropertyChanged("CSTRate", false);
            }
        }
        public decimal CST
        {
            get { return cst; }
            set
            {
                cst = value;
                FirePropertyChanged("CST", false);
            }
        }
        public decimal Net
        {
            get { return net; }
            set
            {
                net = value;
                FirePropertyChanged("Net", false);
            }
        }
        /// <summary>
        /// MRPAmountMinusGross and MRPMinusRate are derived in the Gross and MRP branches and raise
        /// no event.
        /// </summary>
        public decimal MRPAmountMinusGross
        {
            get { return mrpAmountMinusGross; }
            set
            {
                mrpAmountMinusGross = value;
            }
        }
        public decimal MRPMinusRate
        {
            get { return mrpMinusRate; }
            set
            {
                mrpMinusRate = value;
            }
        }
        public string ImagePath
        {
            get { return imagePath; }
            set
            {
                imagePath = value;
                FirePropertyChanged("ImagePath", false);
            }
        }
        /// <summary>
        /// Null becomes an empty object; a change resets CF and may reload rates for the new unit.
        /// </summary>
        public CommonMstData Unit
        {
            get { return unit; }
            set
            {
                unit = value != null ? value : new CommonMstData();
                FirePropertyChanged("Unit", true);
            }
        }
        /// <summary>
        /// Unlike Unit, a null value is stored as is, and the Unit branch reads BaseUnit.Id.
        /// </summary>
        public CommonMstData BaseUnit
        {
            get { return baseUnit; }
            set
            {
                baseUnit = value;
                FirePropertyChanged("BaseUnit", false);
            }
        }
        /// <summary>
        /// A change recomputes QtyInBase only; Gross is not affected by the conversion factor.
        /// </summary>
        public decimal CF
        {
            get { return cf; }
            set
            {
                cf = value;
                FirePropertyChanged("CF", true);
            }
        }
        public decimal QtyInBase
        {
            get { return qtyInBase; }
            set
            {
                qtyInBase = value;
            }
        }
        /// <summary>
        /// A change looks up the tax rates again, since SetProductTaxes passes the discounted gross
        /// to the GST helpers.
        /// </summary>
        public decimal GrossMinusDisc
        {
            get { return grossMinusDisc; }
            set
            {
                grossMinusDisc = value;
                FirePropertyChanged("GrossMinusDisc", true);
            }
        }
        /// <summary>
        /// Derived as Qty * MRP and stored without notification.
        /// </summary>
        public decimal MRPAmount
        {
            get { return mrpAmount; }
            set
            {
                mrpAmount = value;
            }
        }
        /// <summary>
        /// ST, EdCess, SHEdCess and their rates only notify; they are outputs of the CalcAssVal
        /// branch or inputs set by SetProductTaxes.
        /// </summary>
        public decimal ST
        {
            get { return st; }
            set
            {
                st = value;
                FirePropertyChanged("ST", false);
            }
        }
        public decimal EdCessRate
        {
            get { return edCessRate; }
            set
            {
                edCessRate = value;
                FirePropertyChanged("EdCessRate", false);
            }
        }
        public decimal EdCess
        {
            get { return edCess; }
            set
            {
                edCess = value;
                FirePropertyChanged("EdCess", false);
            }
        }
        public decimal SHEdCessRate
        {
            get { return shEdCessRate; }
            set
            {
                shEdCessRate = value;
                FirePropertyChanged("SHEdCessRate", false);
            }
        }
        public decimal SHEdCess
        {
            get { return shEdCess; }
            set
            {
                shEdCess = value;
                FirePropertyChanged("SHEdCess", false);
            }
        }
        public decimal STRate
        {
            get { return stRate; }
            set
            {
                stRate = value;
                FirePropertyChanged("STRate", false);
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises PropertyChanged for the name and, when isProp is true, runs the recalculation for
        /// it; with no subscriber neither happens.
        /// </summary>
        private void FirePropertyChanged(string propertyName, bool isProp)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
                    // The event is raised before recalculating, so listeners see this value before
                    // any properties that depend on it change.
                    if (isProp)
                        OnPropertyChanged(propertyName);
                }
            }
        }

        /// <summary>
        /// Maps a changed property to the properties derived from it; each assignment made here
        /// goes back through FirePropertyChanged, so one edit can run through several branches
        /// before returning.
        /// </summary>
        public void OnPropertyChanged(string propertyName)
        {
            // Assessable value for this pass, recomputed from the gross, discount and rate fields
            // each time it is needed.
            decimal ass = 0.0m;
            if (propertyName.Equals("Article"))
            {
                if (Article == null)
                {
                    Article = new CommonMstData();
                }
                // Copying the article into Product runs the Product branch below.
                Product = article;
            }
            else if(propertyName.Equals("Product"))
            {
                if (Product != null)
                {
                    // The base-unit record supplies BaseUnit and the non-inventory flag; the sales
                    // unit id, when positive, overrides which unit the line starts with.
                    MstBaseUnitData mstB = _mph.GetMstBaseUnitDataByGivenId(Product.Id);
                    ImagePath = _mph.GetMstPhotoDataByGivenId(Product.Id);
                    Description = product.Description;
                    long baseSalesUnitId = _mph.GetMstSalesUnitDataByGivenId(Product.Id);
                    if (baseSalesUnitId > 0)
                    {
                        CommonMstData comdata = new CommonMstData();
                        comdata = lh.GetCommonMstData(baseSalesUnitId);
                        // BaseUnit is set before Unit because the Unit cascade compares the two
                        // ids to choose CF.
                        BaseUnit = mstB.BaseUnit;
                        Unit = comdata;
                    }
                    else
                    {
                        BaseUnit = mstB.BaseUnit;
                        Unit = baseUnit;
                    }
                    IsNonInventory = Convert.ToBoolean(mstB.IsNonInventory);
                    // Stock is read for the header's branch, location and storage bin.
                    Balance = GetBalanceByBranchAndLocation(_viewModel._headerData.Branch.Id, _viewModel._headerData.Location.Id, _viewModel._headerData.StorageBin.Id, Product);
                }
                else
                {
                    Unit = null;
                    CF = 0.0m;
                    Qty = 0.0m;
                    MRP = 0.0m;
                    Rate = 0.0m;
                    DiscRate = 0.0m;
                    Disc = 0.0m;
                    VATRate = 0.0m;
                }
            }
            else if (propertyName.Equals("Unit"))
            {
                if (Unit != null)
                {
                    // Same unit as the base gives a factor of 1 without a lookup; any other unit
                    // reads its factor for this product from master data.
                    if (BaseUnit.Id == Unit.Id)
                        CF = 1.0m;
                    else
                        CF = _mph.GetMstSalesUnitCFData(Product.Id, Unit.Id);
                    // Rates are reloaded only when the view model agrees for this product.
                    if (_viewModel.SetRateAndMRPByChangeOfProductOrUnit(product.Id))
                        SetRateMRPAndDiscRateByChangeOfProductOrUnit();
                }
            }
            else if (propertyName.Equals("CF"))
            {
                // Example: Qty 3 with CF 12 gives QtyInBase 36.
                QtyInBase = Qty * CF;
            }
            else if (propertyName.Equals("Qty"))
            {
                // Gross is Qty * Rate, so Qty 2 at Rate 50 gives 100 whatever the unit factor.
                QtyInBase = Qty * CF;
                MRPAmount = Qty * MRP;
                Gross = GetGross();
            }
            else if (propertyName.Equals("Rate"))
            {
                Gross = GetGross();
            }
            else if (propertyName.Equals("Gross"))
            {
                // With a positive discount rate the Disc cascade updates GrossMinusDisc; otherwise
                // the fixed Disc is subtracted here, for example 100 - 5 = 95. This branch does
                // not round Disc, while the DiscRate branch rounds to two places.
                if (DiscRate > 0.0m)
                {
                    Disc = (Gross * DiscRate) / 100;
                }
                else
                {
                    GrossMinusDisc = Gross - Disc;
                }
                // Both differences use the new Gross and the current MRP and Rate.
                MRPMinusRate = MRP - Rate;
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
                // Example: Gross 100 with DiscRate 12.5 gives Disc 12.50; a rate of zero clears
                // the discount.
                if (DiscRate != 0.0m)
                {
                    Disc = Math.Round((Gross * DiscRate) / 100, 2);
                }
                else
                {
                    Disc = 0.0m;
                }
            }
            else if (propertyName.Equals("Disc"))
            {
                // Setting GrossMinusDisc first runs SetTaxRates, so the rates are current when the
                // assessable value is taken next.
                GrossMinusDisc = Gross - Disc;
                ass = GetAssessableValue();
                CalcAssVal = Math.Round(ass, 2);
                // The check runs after the recalculation, so clearing Disc starts the chain again
                // with zero discount.
                if (Disc > Gross && !IsScheInc)
                    Disc = 0.0m;
            }
            else if (propertyName.Equals("GrossMinusDisc"))
            {
                // SetTaxRates ends by running the TaxRates branch below.
                SetTaxRates();
            }
            else if (propertyName.Equals("TaxRates"))
            {
                // Setting CalcAssVal runs its branch, which turns the new rates into tax amounts
                // and Net.
                ass = GetAssessableValue();
                CalcAssVal = Math.Round(ass, 2);
            }
            else if (propertyName.Equals("CalcAssVal"))
            {
                // Rates apply to the assessable value, except EdCess and SHEdCess, which are
                // percentages of ST. Exclusive example: GrossMinusDisc 90, VATRate 5 gives VAT
                // 4.50 and Net 94.50.
                ass = GetAssessableValue();
                VAT = Math.Round((ass * VATRate) / 100.0m, 2);
                CST = Math.Round((ass * CSTRate) / 100.0m, 2);
                ST = Math.Round((ass * STRate) / 100.0m, 2);
                EdCess = Math.Round((ST * EdCessRate) / 100, 2);
                SHEdCess = Math.Round((ST * SHEdCessRate) / 100, 2);
                Cess = Math.Round((ass * CessRate) / 100.0m, 2);
                // In inclusive mode the taxes are inside GrossMinusDisc, and incDiff absorbs
                // rounding so AssVal plus taxes equals it.
                if (_viewModel._summaryData.Inclusive)
                {
                    // Example: GrossMinusDisc 100, VATRate 5 gives ass 95.238095…, VAT 4.76,
                    // incDiff 0.001905…, AssVal 95.24 and Net 100.00.
                    decimal incDiff = GrossMinusDisc - (ass + ST + EdCess + SHEdCess + VAT + CST+Cess);
                    AssVal = Math.Round(ass + incDiff, 2);
                    Net = Math.Round(AssVal + ST + EdCess + SHEdCess + VAT + CST + Cess, 2);
                }
                else
                {
                    // In exclusive mode the assessable value is the discounted gross and Net adds
                    // each tax on top.
                    AssVal = Math.Round(ass, 2);
                    Net = Math.Round(ass + ST + EdCess + SHEdCess + VAT + CST + Cess, 2);
                }
            }
        }

        /// <summary>
        /// Returns the balance of the first entry matching branch, location and storage bin; it
        /// returns 0 when the product or storage bin id is not positive, when the product has no
        /// balance entries, or when none match.
        /// </summary>
        public decimal GetBalanceByBranchAndLocation(long branchId, long locationId, long storageBinId, CommonMstData givenProduct)
        {
            if (givenProduct.Id > 0 && storageBinId > 0)
            {
                List<ItemBalanceData> itemBaLst = _mph.GetProductMstBalanceDataByGivenId(givenProduct.Id);
                if (itemBaLst != null && itemBaLst.Count > 0)
                {
                    // Only the branch, location and storage bin passed in are compared; their ids
                    // are not checked for being positive.
                    List<ItemBalanceData> B = itemBaLst.Where(x => x.BranchId.Equals(branchId) && x.LocationId.Equals(locationId) && x.StorageBinId.Equals(storageBinId)).ToList();
                    if (B != null && B.Count > 0)
                    {
                        return B[0].Balance;
                    }
                }
                else
                    return 0.0m;
            }
            return 0.0m;
        }

        /// <summary>
        /// With inclusive sales enabled for the user, IncRate is the per-unit price with taxes
        /// removed; otherwise it is the plain Rate. When quantity is not positive in inclusive
        /// mode, IncRate keeps its old value.
        /// </summary>
        public void SetIncRate()
        {
            if (LoginUserOptions.InclusiveInSales)
            {
                if (qty > 0.00m)
                {
                    // Example: gross 210, qty 2, VAT rate 5 and the other rates 0 gives 210 * 100
                    // / 105 / 2 = 100. The discount is not subtracted here.
                    IncRate = (gross * 100.0m) / (100.0m + stRate + (stRate * (edCessRate + shEdCessRate) / 100.0m) + vatRate + cstRate + cessRate) / qty;
                }
            }
            else
            {
                IncRate = Rate;
            }
        }

        /// <summary>
        /// Reads the backing fields directly, so it uses whatever gross, discount and rates are
        /// stored at the moment of the call.
        /// </summary>
        private decimal GetAssessableValue()
        {
            if (_viewModel._summaryData.Inclusive)
            {
                // The divisor is 100 plus every rate, with the education cesses counted as a share
                // of the ST rate; for example 105 with VAT 5 turns 105 into 100.
                return (gross - disc) * 100.0m / (100.0m + stRate + (stRate * (edCessRate + shEdCessRate) / 100.0m) + vatRate + cstRate + cessRate);
            }
            else
                return gross - disc;
        }
        /// <summary>
        /// Uses the backing fields, so the result is the quantity and rate already stored.
        /// </summary>
        private decimal GetGross()
        {
            return qty * rate;
        }

        /// <summary>
        /// Loads MRP, rate limits, NLC and discount rate for the current product and unit from the
        /// header's price list, or zeroes them all when there is no price list, no rates or no
        /// match.
        /// </summary>
        public void SetRateMRPAndDiscRateByChangeOfProductOrUnit()
        {
            var headerDate = _viewModel._headerData.Date;
            var headerPriceListId = _viewModel._headerData.PriceList.Id;

            if (headerPriceListId > 0)
            {
                List<ItemRatesData> rateResult = new List<ItemRatesData>();
                //The rate with the latest effective date on or before the header date,
                //for the header's price list and the selected unit, is used.

                rateResult = _mph.GetMstRatesDataByGivenId(Product.Id);
                if (rateResult.Count > 0)
                {
                    // Sorting newest first makes the first remaining entry the latest rate in
                    // effect on the header date.
                    var prdRate = rateResult.OrderByDescending(rd => rd.EffectiveFrom).Where(rd => rd.EffectiveFrom <= headerDate)
                    .Where(rd => rd.PriceList.Id.Equals(headerPriceListId))
                    .Where(rd => rd.Unit.Id.Equals(unit.Id));
                    List<ItemRatesData> prdList = prdRate.ToList();
                    if (prdList.Count > 0)
                    {
                        // MRP is set before Rate, and DiscRate last, so the discount is computed
                        // on the gross from the new rate; MinRate, MaxRate and NLC raise no
                        // events.
                        MRP = prdList[0].MRP;
                        MinRate = prdList[0].MinRate;
                        Rate = prdList[0].Rate;
                        MaxRate = prdList[0].MaxRate;
                        NLC = prdList[0].NLC;
                        DiscRate = prdList[0].DiscRate;
                    }
                    else
                    {
                        MRP = 0.0m;
                        MinRate = 0.0m;
                        Rate = 0.0m;
                        MaxRate = 0.0m;
                        NLC = 0.0m;
                        DiscRate = 0.0m;
                    }
                }
                else
                {
                    MRP = 0.0m;
                    MinRate = 0.0m;
                    Rate = 0.0m;
                    MaxRate = 0.0m;
                    NLC = 0.0m;
                    DiscRate = 0.0m;
                }
            }
            else
            {
                MRP = 0.0m;
                MinRate = 0.0m;
                Rate = 0.0m;
                MaxRate = 0.0m;
                NLC = 0.0m;
                DiscRate = 0.0m;
            }
        }

        /// <summary>
        /// Picks the product's tax rates for the header's tax class and date, or zeroes VAT, CST,
        /// ST and cess rates when there is no tax class or no tax entries, then recalculates once.
        /// </summary>
        public void SetTaxRates()
        {
            var headerDate = _viewModel._headerData.Date;
            var headerTaxclass = _viewModel._headerData.TaxClass;

            if (headerTaxclass.Id > 0)
            {
                List<ItemTaxesData> taxesDataSource = _mph.GetMstTaxesDataByGivenId(Product.Id);
                if (taxesDataSource != null && taxesDataSource.Count > 0)
                {
                    SetProductTaxes(headerDate, headerTaxclass, taxesDataSource);
                }
                else
                {
                    // Education cess rates are not reset here and keep their earlier values.
                    VATRate = decimal.Zero;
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
                CessRate = decimal.Zero;
            }
            // Called directly because the rate setters do not start a recalculation; this also
            // runs without a PropertyChanged subscriber.
            OnPropertyChanged("TaxRates");
        }

        /// <summary>
        /// Takes the latest tax entry for the tax class on or before the header date, finds its
        /// rates record in the session list, and splits the rate into VAT, CST, ST and cess fields
        /// by tax type.
        /// </summary>
        private void SetProductTaxes(DateTime headerDate, CommonMstData taxClass, List<ItemTaxesData> taxesDataSource)
        {
            // Sorting newest first makes taxList[0] the entry in effect on the header date.
            var taxes = taxesDataSource.OrderByDescending(vd => vd.EffectiveFrom).Where(vd => vd.EffectiveFrom <= headerDate).Where(vd => vd.TaxClass.Id.Equals(taxClass.Id));
            List<ItemTaxesData> taxList = taxes.ToList();
            if (taxList != null && taxList.Count > 0 && LoginUserSession._taxRatesDataList.Count>0)
            {
                // The matching rates record is the first one in the session list whose base id
                // equals the entry's tax rates id.
                List<TalleTor.DataModel.TaxRatesData> taxResult = LoginUserSession._taxRatesDataList.Where(x => x.BaseData.Id.Equals(taxList[0].TaxRates.Id)).ToList();
                if (taxResult.Count > 0)
                {
                    TalleTor.DataModel.TaxRatesData item = taxResult[0];
                    // Recorded before branching so later code can tell which tax type set the
                    // rates.
                    taxTypeId = item.TaxTypeId;
                    TalleTor.Helpers.GSTHelper hp = new TalleTor.Helpers.GSTHelper();
                    // For the GST type the helper returns the VAT-field rate and passes the
                    // ST-field rate back through stRt; it is given the discounted gross and
                    // quantity.
                    if (hp.IsGSTTaxTypeId(item))
                    {
                        decimal stRt = decimal.Zero;
                        VATRate = hp.SetProductGSTTaxes(item, grossMinusDisc,qty,out stRt);
                        STRate = stRt;
                        CSTRate = decimal.Zero;
                        // The cess rate for both GST and IGST is taken from the record's
                        // EdCessRate field.
                        CessRate = item.EdCessRate;
                    }
                    else if (hp.IsIGSTTaxType(item))
                    {
                        // For IGST the whole rate goes into CSTRate and the VAT and ST rates are
                        // zeroed.
                        CSTRate = hp.SetProductIGSTTaxes(item, grossMinusDisc,qty);
                        VATRate = decimal.Zero;
                        STRate = decimal.Zero;
                        CessRate = item.EdCessRate;
                    }
                    else
                    {
                        // Any other tax type uses the record's own VAT and CST rates, with no ST
                        // or cess.
                        VATRate = item.VATRate;
                        CSTRate = item.CSTRate;
                        STRate = decimal.Zero;
                        CessRate = decimal.Zero;
                    }
                }
                else
                {
                    VATRate = decimal.Zero;
                    CSTRate = decimal.Zero;
                    STRate = decimal.Zero;
                    CessRate = decimal.Zero;
                    taxTypeId = 0;
                }
            }
            else
            {
                // Reached when no entry is in effect for the class and date or the session list is
                // empty; taxTypeId keeps its previous value here.
                VATRate = decimal.Zero;
                CSTRate = decimal.Zero;
                STRate = decimal.Zero;
                CessRate = decimal.Zero;
            }
        }

    }
}
