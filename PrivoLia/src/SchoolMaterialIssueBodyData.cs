/*
 * Holds one item line of a document whose header and footer live in the view model, and keeps the
 * line's derived figures in step with each other. Every property setter stores its value and
 * passes the property name to FirePropertyChanged, which notifies listeners first and then
 * recalculates whatever depends on that property. Choosing a product pulls in its description,
 * stock balance, attributes, unit, prices and tax rates. Changes to quantity, rate and discount
 * flow through gross, discount, assessable value, tax amounts and net, and each assessable-value
 * change asks the view model to refresh its footer. The cascade works by setters calling setters,
 * so the order of assignments in each branch decides which values later steps read.
 */
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;

namespace PrivoLia
{
    /// <summary>
    /// Row objects are meant for data binding through INotifyPropertyChanged. The reference-typed
    /// properties start as empty master objects rather than null, and the cascade swaps any null
    /// assignment for a fresh empty object, so the lookups below dereference them without checks.
    /// </summary>
    public class SchoolMaterialIssueBodyData : INotifyPropertyChanged
    {
        /// <summary>
        /// Owning view model, which the constructor must receive as a non-null instance. Product,
        /// unit, location, tax and assessable-value changes read its header and footer data, and
        /// the assessable-value branch calls back into it.
        /// </summary>
        private EducationManagementViewModel _viewModel = null;
        
        public SchoolMaterialIssueBodyData(EducationManagementViewModel viewModel)
        {
            _viewModel = viewModel;
        }

        #region Row Number
        /// <summary>
        /// Plain auto-property, so changing the row number raises no notification and starts no
        /// recalculation.
        /// </summary>
        public int RNo { get; set; }
        #endregion

        #region Service
        /// <summary>
        /// Service and Amount are only stored and announced; no branch of the cascade reads or
        /// writes them.
        /// </summary>
        private string service = string.Empty;
        public string Service
        {
            get { return service; }
            set
            {
                service = value;
                FirePropertyChanged("Service");
            }
        }
        #endregion

        #region Amount
        private decimal amount = 0.0M;
        public decimal Amount
        {
            get { return amount; }
            set
            {
                amount = value;
                FirePropertyChanged("Amount");
            }
        }
        #endregion

        #region Decimal Line Info
        /// <summary>
        /// Overwritten with the product's name whenever a product is chosen and
        /// CopyProductNameToLineInfoInSales is on; otherwise only outside code sets it.
        /// </summary>
        private string lineInfo = string.Empty;
        public string LineInfo
        {
            get { return lineInfo; }
            set
            {
                lineInfo = value;
                FirePropertyChanged("LineInfo");
            }
        }
        #endregion

        #region MRP Amount Minus Gross
        /// <summary>
        /// Derived in the Qty, Rate and MRP branches as MRPAmount minus Gross. For example,
        /// MRPAmount 120.00 and Gross 100.00 give 20.00.
        /// </summary>
        private decimal mrpAmountMinusGross = 0.0M;
        public decimal MRPAmountMinusGross
        {
            get { return mrpAmountMinusGross; }
            set
            {
                mrpAmountMinusGross = value;
                FirePropertyChanged("MRPAmountMinusGross");
            }
        }
        #endregion

        #region Product
        /// <summary>
        /// Starts as an empty item. Assigning a product starts the largest branch of the cascade,
        /// and assigning null is replaced by a new empty item.
        /// </summary>
        private ItemMstData product = new ItemMstData();
        public ItemMstData Product
        {
            get { return product; }
            set
            {
                product = value;
                FirePropertyChanged("Product");
            }
        }
        #endregion

        #region Image Path
        /// <summary>
        /// ImagePath and Description are copied from the chosen product each time Product is set,
        /// and nothing else in the cascade changes them.
        /// </summary>
        private string imagePath = string.Empty;
        public string ImagePath
        {
            get { return imagePath; }
            set
            {
                imagePath = value;
                FirePropertyChanged("ImagePath");
            }
        }
        #endregion

        #region Description
        private string description = string.Empty;
        public string Description
        {
            get { return description; }
            set
            {
                description = value;
                FirePropertyChanged("Description");
            }
        }
        #endregion

        #region Balance
        /// <summary>
        /// Stock balance of the product at the header's branch and this line's Location. It is
        /// refreshed when either Product or Location changes and is 0 when no balance entry
        /// matches.
        /// </summary>
        private decimal balance = 0.0M;
        public decimal Balance
        {
            get { return balance; }
            set
            {
                balance = value;
                FirePropertyChanged("Balance");
            }
        }
        #endregion

        #region Color
        /// <summary>
        /// Color and Size only receive null protection in the cascade; their values drive no other
        /// figure on the line.
        /// </summary>
        private CommonMstData color = new CommonMstData();
        public CommonMstData Color
        {
            get { return color; }
            set
            {
                color = value;
                FirePropertyChanged("Color");
            }
        }
        #endregion

        #region Size
        private CommonMstData size = new CommonMstData();
        public CommonMstData Size
        {
            get { return size; }
            set
            {
                size = value;
                FirePropertyChanged("Size");
            }
        }
        #endregion

        #region ProductGroup
        /// <summary>
        /// The eight product attribute names are filled by SetProductAttributes when Product is
        /// set, and are not refreshed later if the item's own data changes.
        /// </summary>
        private string productGroup = string.Empty;
        public string ProductGroup
        {
            get { return productGroup; }
            set
            {
                productGroup = value;
                FirePropertyChanged("ProductGroup");
            }
        }
        #endregion

        #region ProductBrand
        private string productBrand = string.Empty;
        public string ProductBrand
        {
            get { return productBrand; }
            set
            {
                productBrand = value;
                FirePropertyChanged("ProductBrand");
            }
        }
        #endregion

        #region ProductCategory
        private string productCategory = string.Empty;
        public string ProductCategory
        {
            get { return productCategory; }
            set
            {
                productCategory = value;
                FirePropertyChanged("ProductCategory");
            }
        }
        #endregion

        #region ProductSubCategory
        private string productSubCategory = string.Empty;
        public string ProductSubCategory
        {
            get { return productSubCategory; }
            set
            {
                productSubCategory = value;
                FirePropertyChanged("ProductSubCategory");
            }
        }
        #endregion

        #region ProductType
        private string productType = string.Empty;
        public string ProductType
        {
            get { return productType; }
            set
            {
                productType = value;
                FirePropertyChanged("ProductType");
            }
        }
        #endregion

        #region ProductSubType
        private string productSubType = string.Empty;
        public string ProductSubType
        {
            get { return productSubType; }
            set
            {
                productSubType = value;
                FirePropertyChanged("ProductSubType");
            }
        }
        #endregion

        #region ProductStyle
        private string productStyle = string.Empty;
        public string ProductStyle
        {
            get { return productStyle; }
            set
            {
                productStyle = value;
                FirePropertyChanged("ProductStyle");
            }
        }
        #endregion

        #region ProductVariant
        private string productVariant = string.Empty;
        public string ProductVariant
        {
            get { return productVariant; }
            set
            {
                productVariant = value;
                FirePropertyChanged("ProductVariant");
            }
        }
        #endregion

        #region ContraAccount
        /// <summary>
        /// Changing the contra account reloads the tax rates. When the chosen tax rate does not
        /// keep its own sales accounts, this account's Id becomes every tax account Id.
        /// </summary>
        private PartyMstData contraAccount = new PartyMstData();
        public PartyMstData ContraAccount
        {
            get { return contraAccount; }
            set
            {
                contraAccount = value;
                FirePropertyChanged("ContraAccount");
            }
        }
        #endregion

        #region Unit
        /// <summary>
        /// Setting the unit looks up the conversion factor and reloads MRP, rate and discount rate
        /// for the new unit.
        /// </summary>
        private CommonMstData unit = new CommonMstData();
        public CommonMstData Unit
        {
            get { return unit; }
            set
            {
                unit = value;
                FirePropertyChanged("Unit");
            }
        }
        #endregion

        #region Pending Type Id
        /// <summary>
        /// PendingTypeId, PendingVNo, PendingId, PendingQty and PendingBalanceQty are only stored
        /// and announced; no branch of the cascade reads or changes them.
        /// </summary>
        private int pendingTypeId = 0;
        public int PendingTypeId
        {
            get { return pendingTypeId; }
            set
            {
                pendingTypeId = value;
                FirePropertyChanged("PendingTypeId");
            }
        }
        #endregion

        #region Pending VNo
        private string pendingVNo = string.Empty;
        public string PendingVNo
        {
            get { return pendingVNo; }
            set
            {
                pendingVNo = value;
                FirePropertyChanged("PendingVNo");
            }
        }
        #endregion

        #region Pending Id
        private long pendingId = 0;
        public long PendingId
        {
            get { return pendingId; }
            set
            {
                pendingId = value;
                FirePropertyChanged("PendingId");
            }
        }
        #endregion

        #region Pending Qty
        private decimal pendingQty = 0.0M;
        public decimal PendingQty
        {
            get { return pendingQty; }
            set
            {
                pendingQty = value;
                FirePropertyChanged("PendingQty");
            }
        }
        #endregion

        #region Pending Balance Qty
        private decimal pendingBalanceQty = 0.0M;
        public decimal PendingBalanceQty
        {
            get { return pendingBalanceQty; }
            set
            {
                pendingBalanceQty = value;
                FirePropertyChanged("PendingBalanceQty");
            }
        }
        #endregion

        #region Location
        /// <summary>
        /// Changing the location re-reads Balance for the header's branch and the new location.
        /// </summary>
        private CommonMstData location = new CommonMstData();
        public CommonMstData Location
        {
            get { return location; }
            set
            {
                location = value;
                FirePropertyChanged("Location");
            }
        }
        #endregion

        #region Executive
        /// <summary>
        /// Executive only receives null protection in the cascade.
        /// </summary>
        private CommonMstData executive = new CommonMstData();
        public CommonMstData Executive
        {
            get { return executive; }
            set
            {
                executive = value;
                FirePropertyChanged("Executive");
            }
        }
        #endregion

        #region Conversion Factor
        /// <summary>
        /// Conversion factor from Unit to the product's base unit. It is 1 for the base unit and
        /// otherwise comes from the matching alternative unit; changing it recomputes QtyInBase.
        /// </summary>
        private decimal cf = 0.0M;
        public decimal CF
        {
            get { return cf; }
            set
            {
                cf = value;
                FirePropertyChanged("CF");
            }
        }
        #endregion

        #region Qty
        /// <summary>
        /// Changing Qty runs the same recalculation as changing Rate: base quantity, gross,
        /// discount, assessable value, taxes, net and the MRP figures.
        /// </summary>
        private decimal qty = 0.0M;
        public decimal Qty
        {
            get { return qty; }
            set
            {
                qty = value;
                FirePropertyChanged("Qty");
            }
        }
        #endregion

        #region QtyInBase
        /// <summary>
        /// Qty times CF, for example 3 boxes with CF 12 give 36. GetGross uses it as the multiplier
        /// when CalculateRateOnBaseQtyInSales is on.
        /// </summary>
        private decimal qtyInBase = 0.0M;
        public decimal QtyInBase
        {
            get { return qtyInBase; }
            set
            {
                qtyInBase = value;
                FirePropertyChanged("QtyInBase");
            }
        }
        #endregion

        #region MRP
        /// <summary>
        /// Changing MRP updates only the MRP-derived figures and leaves gross, discount and taxes
        /// alone.
        /// </summary>
        private decimal mrp = 0.0M;
        public decimal MRP
        {
            get { return mrp; }
            set
            {
                mrp = value;
                FirePropertyChanged("MRP");
            }
        }
        #endregion

        #region MRP Amount
        /// <summary>
        /// Qty times MRP. Unlike Gross, it is never based on QtyInBase, even when the base-quantity
        /// option is on.
        /// </summary>
        private decimal mrpAmount = 0.0M;
        public decimal MRPAmount
        {
            get { return mrpAmount; }
            set
            {
                mrpAmount = value;
                FirePropertyChanged("MRPAmount");
            }
        }
        #endregion

        #region Rate
        private decimal rate = 0.0M;
        public decimal Rate
        {
            get { return rate; }
            set
            {
                rate = value;
                FirePropertyChanged("Rate");
            }
        }
        #endregion

        #region Gross
        /// <summary>
        /// Filled from GetGross. Setting Gross directly matches no branch, so discount, assessable
        /// value and taxes only follow it when Qty or Rate changes.
        /// </summary>
        private decimal gross = 0.0M;
        public decimal Gross
        {
            get { return gross; }
            set
            {
                gross = value;
                FirePropertyChanged("Gross");
            }
        }
        #endregion

        #region Disc Rate
        /// <summary>
        /// Discount percentage. Changing it turns gross times the rate over 100, rounded to two
        /// decimals, into Disc.
        /// </summary>
        private decimal discRate = 0.0M;
        public decimal DiscRate
        {
            get { return discRate; }
            set
            {
                discRate = value;
                FirePropertyChanged("DiscRate");
            }
        }
        #endregion

        #region Disc
        /// <summary>
        /// Discount amount, rounded to two decimals. Any assignment, even a direct one, recomputes
        /// GrossMinusDisc from the current DiscRate rather than from this amount, then recomputes
        /// AssVal.
        /// </summary>
        private decimal disc = 0.0M;
        public decimal Disc
        {
            get { return disc; }
            set
            {
                disc = value;
                FirePropertyChanged("Disc");
            }
        }
        #endregion

        #region Gross Minus Disc
        /// <summary>
        /// Computed from the unrounded percentage, so it can differ slightly from Gross minus Disc.
        /// For example, Gross 33.33 at 10 percent gives Disc 3.33 but GrossMinusDisc 29.997.
        /// </summary>
        private decimal grossMinusDisc = 0.0M;
        public decimal GrossMinusDisc
        {
            get { return grossMinusDisc; }
            set
            {
                grossMinusDisc = value;
                FirePropertyChanged("GrossMinusDisc");
            }
        }
        #endregion

        #region Assessable Value
        /// <summary>
        /// Gross minus Disc, rounded to two places. Every assignment, even of the same value,
        /// recomputes all tax amounts and Net and refreshes the footer.
        /// </summary>
        private decimal assVal = 0.0M;
        public decimal AssVal
        {
            get { return assVal; }
            set
            {
                assVal = value;
                FirePropertyChanged("AssVal");
            }
        }
        #endregion

        #region Service Tax Rate
        private decimal stRate = 0.0M;
        public decimal STRate
        {
            get { return stRate; }
            set
            {
                stRate = value;
                FirePropertyChanged("STRate");
            }
        }
        #endregion

        #region Service Tax
        /// <summary>
        /// Service tax amount. Assigning ST, EdCess or SHEdCess each refreshes TotalST.
        /// </summary>
        private decimal st = 0.0M;
        public decimal ST
        {
            get { return st; }
            set
            {
                st = value;
                FirePropertyChanged("ST");
            }
        }
        #endregion

        #region Ed Cess Rate
        /// <summary>
        /// Both cess rates are applied to the ST amount, not to the assessable value.
        /// </summary>
        private decimal edCessRate = 0.0M;
        public decimal EdCessRate
        {
            get { return edCessRate; }
            set
            {
                edCessRate = value;
                FirePropertyChanged("EdCessRate");
            }
        }
        #endregion

        #region Ed Cess
        private decimal edCess = 0.0M;
        public decimal EdCess
        {
            get { return edCess; }
            set
            {
                edCess = value;
                FirePropertyChanged("EdCess");
            }
        }
        #endregion

        #region SH Ed Cess Rate
        private decimal shEdCessRate = 0.0M;
        public decimal SHEdCessRate
        {
            get { return shEdCessRate; }
            set
            {
                shEdCessRate = value;
                FirePropertyChanged("SHEdCessRate");
            }
        }
        #endregion

        #region SH Ed Cess
        private decimal shEdCess = 0.0M;
        public decimal SHEdCess
        {
            get { return shEdCess; }
            set
            {
                shEdCess = value;
                FirePropertyChanged("SHEdCess");
            }
        }
        #endregion

        #region Total Service Tax
        /// <summary>
        /// Sum of ST, EdCess and SHEdCess, kept current by the cascade.
        /// </summary>
        private decimal totalST = 0.0M;
        public decimal TotalST
        {
            get { return totalST; }
            set
            {
                totalST = value;
                FirePropertyChanged("TotalST");
            }
        }
        #endregion

        #region VAT Rate 
        /// <summary>
        /// VAT and CST are each a percentage of the assessable value, and both add into Net
        /// whenever their rates are non-zero.
        /// </summary>
        private decimal vatRate = 0.0M;
        public decimal VATRate
        {
            get { return vatRate; }
            set
            {
                vatRate = value;
                FirePropertyChanged("VATRate");
            }
        }
        #endregion

        #region VAT
        private decimal vat = 0.0M;
        public decimal VAT
        {
            get { return vat; }
            set
            {
                vat = value;
                FirePropertyChanged("VAT");
            }
        }
        #endregion

        #region CST Rate
        private decimal cstRate = 0.0M;
        public decimal CSTRate
        {
            get { return cstRate; }
            set
            {
                cstRate = value;
                FirePropertyChanged("CSTRate");
            }
        }
        #endregion

        #region CST
        private decimal cst = 0.0M;
        public decimal CST
        {
            get { return cst; }
            set
            {
                cst = value;
                FirePropertyChanged("CST");
            }
        }
        #endregion

        #region Net
        /// <summary>
        /// Assessable value plus the five rounded tax amounts, rounded again to two places.
        /// </summary>
        private decimal net;
        public decimal Net
        {
            get { return net; }
            set
            {
                net = value;
                FirePropertyChanged("Net");
            }
        }
        #endregion

        #region LastVNo
        /// <summary>
        /// Only stored and announced; the cascade never reads it.
        /// </summary>
        private string lastVNo = string.Empty;
        public string LastVNo
        {
            get { return lastVNo; }
            set
            {
                lastVNo = value;
                FirePropertyChanged("LastVNo");
            }
        }
        #endregion

        #region Sales Tax Account Id
        /// <summary>
        /// These five account Ids are public fields, not notifying properties. SetProductTaxes
        /// writes them silently, and every path that only clears the rates leaves their previous
        /// values in place.
        /// </summary>
        public long VATAccountId = 0;
        #endregion

        #region CST Account Id
        public long CSTAccountId = 0;
        #endregion

        #region ST Account Id
        public long STAccountId = 0;
        #endregion

        #region Service Tax Education Cess Account Id
        public long EdCessAccountId = 0;
        #endregion

        #region Service Tax Secondary Education Cess Account Id
        public long SHEdCessAccountId = 0;
        #endregion

        #region MRP Amount Minus Rate
        /// <summary>
        /// Per-unit MRP minus Rate, for example MRP 12.00 and Rate 10.00 give 2.00.
        /// </summary>
        private decimal mrpMinusRate = 0.0M;
        public decimal MRPMinusRate
        {
            get { return mrpMinusRate; }
            set
            {
                mrpMinusRate = value;
                FirePropertyChanged("MRPMinusRate");
            }
        }
        #endregion

        /// <summary>
        /// The empty delegate keeps the event non-null, so the check in FirePropertyChanged passes
        /// and the recalculation runs even when nothing is bound to the row.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };

        /// <summary>
        /// Notifies listeners first, then runs the branch for the named property. Setters inside a
        /// branch call back into this method, so one change can ripple through several branches
        /// before the call returns. A name with no branch, such as Gross, Net or VAT, only
        /// notifies.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    // Scratch holder for the unrounded assessable value, used by every branch that
                    // reaches AssVal or the tax amounts.
                    Decimal val = 0.0M;

                    if (propertyName.Equals("Product"))
                    {
                        // Assigning a new empty item re-enters this method for Product and runs
                        // the rest of this branch on that item; afterwards the outer call repeats
                        // the same steps with it.
                        if (Product == null)
                        {
                            Product = new ItemMstData();
                        }

                        if (Product != null)
                        {
                            ImagePath = product.ImagePath;
                            Description = product.BaseData.Description;

                            // Uses the line's current Location, so a product chosen first gets the
                            // balance for the existing location, and a later Location change
                            // re-reads it.
                            Balance = GetBalanceByBodyWiseLocation(_viewModel._headerData.Branch.BaseData.Id, Location.Id);

                            SetProductAttributes(product);

                            // Copies the product's name into LineInfo only when the user option is
                            // on; otherwise LineInfo keeps its previous text.
                            if (LoginUserOptions.CopyProductNameToLineInfoInSales)
                            {
                                LineInfo = product.BaseData.Name;
                            }

                            // A sales unit with an Id above 0 takes precedence over the base unit.
                            // Assigning Unit runs its own branch, which sets CF and already
                            // reloads the prices.
                            if (Product.PreferencesData.SalesUnit.Id > 0)
                            {
                                Unit = product.PreferencesData.SalesUnit;
                            }
                            else
                            {
                                Unit = product.BaseUnit;
                            }

                            // Reloads prices for the chosen unit, then loads tax rates. Each rate
                            // assignment reruns the assessable-value cascade, which ends with a
                            // footer refresh.
                            SetRateMRPAndDiscRateByChangeOfProductOrUnit();
                            SetTaxRates();
                        }
                        else
                        {
                            Unit = new CommonMstData();
                            CF = 0.0M;
                            Qty = 0.0M;
                            MRP = 0.0M;
                            Rate = 0.0M;
                            DiscRate = 0.0M;
                            Disc = 0.0M;
                            VATRate = 0.0M;
                        }
                    }
                    else if (propertyName.Equals("Color"))
                    {
                        // Color, Size and Executive only guard against null. The replacement
                        // re-enters this method and takes the same branch again, this time with a
                        // non-null value.
                        if (Color == null)
                        {
                            Color = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("Size"))
                    {
                        if (Size == null)
                        {
                            Size = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("ContraAccount"))
                    {
                        if (ContraAccount == null)
                        {
                            ContraAccount = new PartyMstData();
                        }

                        // Tax account Ids may come from the contra account, so a new contra
                        // account reloads the tax rates and the account Ids with them.
                        if (ContraAccount != null)
                        {
                            SetTaxRates();
                        }
                    }
                    else if (propertyName.Equals("Unit"))
                    {
                        if (Unit == null)
                        {
                            Unit = new CommonMstData();
                        }

                        // The base unit gives CF 1; otherwise the first alternative unit with the
                        // same Id supplies the factor. When no alternative unit matches, CF keeps
                        // its previous value.
                        if (Product.BaseUnit.Id == Unit.Id)
                        {
                            CF = 1;
                        }
                        else
                        {
                            foreach (var pdr in product.AlternativeUnitsDataSource)
                            {
                                if (pdr.AlternativeUnit.Id == Unit.Id)
                                {
                                    CF = pdr.ConversionFactor;
                                    break;
                                }
                            }
                        }

                        SetRateMRPAndDiscRateByChangeOfProductOrUnit();
                    }
                    else if (propertyName.Equals("CF"))
                    {
                        // Only QtyInBase follows a change of CF. For example, Qty 2.5 with CF 4
                        // gives 10.
                        QtyInBase = qty * cf;
                    }
                    else if (propertyName.Equals("Qty") || propertyName.Equals("Rate"))
                    {
                        // QtyInBase must be updated before GetGross runs, because GetGross reads
                        // it when the base-quantity option is on.
                        QtyInBase = qty * cf;

                        // Example: Qty 4, Rate 25.00 and DiscRate 10 give Gross 100.00 and Disc
                        // 10.00. The Disc setter itself reruns GrossMinusDisc and AssVal, and the
                        // lines below then set GrossMinusDisc 90.00 and AssVal 90.00 again.
                        Gross = GetGross();
                        Disc = Math.Round((gross * discRate) / 100.0M, 2);
                        GrossMinusDisc = gross - ((gross * discRate) / 100.0M);
                        val = GetAssessableValue();
                        AssVal = Math.Round(val, 2);

                        // Runs after Gross so that MRPAmountMinusGross subtracts the new gross.
                        // For example, Qty 4, MRP 30.00 and Rate 25.00 give MRPMinusRate 5.00,
                        // MRPAmount 120.00 and MRPAmountMinusGross 20.00.
                        MRPMinusRate = mrp - rate;
                        MRPAmount = qty * mrp;
                        MRPAmountMinusGross = MRPAmount - Gross;
                    }
                    else if (propertyName.Equals("MRP"))
                    {
                        // Gross is not recomputed here, so the difference uses the gross already
                        // on the line.
                        MRPMinusRate = mrp - rate;
                        MRPAmount = qty * mrp;
                        MRPAmountMinusGross = MRPAmount - Gross;
                    }
                    else if (propertyName.Equals("DiscRate"))
                    {
                        // A zero rate clears Disc outright. Either way, assigning Disc runs the
                        // Disc branch, which refreshes GrossMinusDisc and AssVal.
                        if (DiscRate != 0.0M)
                        {
                            Disc = Math.Round((gross * discRate) / 100.0M, 2);
                        }
                        else
                        {
                            Disc = 0.0M;
                        }
                    }
                    else if (propertyName.Equals("Disc"))
                    {
                        GrossMinusDisc = gross - ((gross * discRate) / 100.0M);
                        // Reassigning AssVal, even when the rounded value is unchanged, is what
                        // pushes the discount change on to the tax amounts and the footer.
                        val = GetAssessableValue();
                        AssVal = Math.Round(val, 2);
                    }
                    else if (propertyName.Equals("VATRate"))
                    {
                        // A rate change leaves the assessable value as it is but reassigns AssVal,
                        // whose branch then recomputes every tax amount with the new rate. The
                        // four rate branches below work the same way.
                        val = GetAssessableValue();
                        AssVal = Math.Round(val, 2);
                    }
                    else if (propertyName.Equals("CSTRate"))
                    {
                        val = GetAssessableValue();
                        AssVal = Math.Round(val, 2);
                    }
                    else if (propertyName.Equals("STRate"))
                    {
                        val = GetAssessableValue();
                        AssVal = Math.Round(val, 2);
                    }
                    else if (propertyName.Equals("EdCessRate"))
                    {
                        val = GetAssessableValue();
                        AssVal = Math.Round(val, 2);
                    }
                    else if (propertyName.Equals("SHEdCessRate"))
                    {
                        val = GetAssessableValue();
                        AssVal = Math.Round(val, 2);
                    }
                    else if (propertyName.Equals("AssVal"))
                    {
                        // Taxes are based on Gross minus Disc taken fresh, not on the rounded
                        // AssVal. ST is assigned before the cess amounts because they read the st
                        // field. Example: value 1000.00, STRate 12, EdCessRate 2, SHEdCessRate 1,
                        // and no VAT or CST give ST 120.00, EdCess 2.40, SHEdCess 1.20 and Net
                        // 1123.60.
                        val = GetAssessableValue();
                        VAT = Math.Round(val * vatRate / 100.0M, 2);
                        CST = Math.Round(val * cstRate / 100.0M, 2);
                        ST = Math.Round(val * stRate / 100.0M, 2);
                        EdCess = Math.Round(((st * edCessRate) / 100.0M), 2);
                        SHEdCess = Math.Round(((st * shEdCessRate) / 100.0M), 2);
                        Net = Math.Round(val + st + edCess + shEdCess + vat + cst, 2);

                        // Every assessable-value change pushes the new line totals into the footer
                        // through the view model.
                        _viewModel.UpdateFooterDataForBooksIssue();
                    }
                    else if (propertyName.Equals("ST") || propertyName.Equals("EdCess") || propertyName.Equals("SHEdCess"))
                    {
                        // Runs once for each of the three amounts set in the AssVal branch, so
                        // TotalST is complete once SHEdCess has been assigned.
                        TotalST = st + edCess + shEdCess;
                    }
                    else if (propertyName.Equals("Location"))
                    {
                        if (Location == null)
                        {
                            Location = new CommonMstData();
                        }

                        if (Location != null)
                        {
                            Balance = GetBalanceByBodyWiseLocation(_viewModel._headerData.Branch.BaseData.Id, Location.Id);
                        }
                    }
                    else if (propertyName.Equals("Executive"))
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
        /// Returns the balance of the first entry in the product's balance data that matches both
        /// the branch and the location. It returns 0 when that data is null, empty or has no match,
        /// and ignores any later duplicates.
        /// </summary>
        public decimal GetBalanceByBodyWiseLocation(long branchId, long locationId)
        {
            if (Product.BalanceData != null && Product.BalanceData.Count > 0)
            {
                var filteredList = Product.BalanceData.Where(x => x.BranchId.Equals(branchId) && x.LocationId.Equals(locationId)).ToList();

                if (filteredList != null && filteredList.Count > 0)
                {
                    return filteredList[0].Balance;
                }
            }

            return 0.0M;
        }

        /// <summary>
        /// Decides where the tax rates come from. The product's own tax entries are used when it
        /// has any; otherwise, with CalculateProductGroupWiseTaxes on, the entries of the item
        /// found by the product's ParentId are used. Every other path sets all five rates to 0.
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
                    #region Get Group Wise Taxes
                    // Loads the parent item by Id through ListHelper. A null result or one with Id
                    // 0 counts as having no parent, and the rates are cleared.
                    var product = new ListHelper().GetProductMstItemMstDataById(Product.BaseData.ParentId);

                    if (product != null && product.BaseData.Id > 0)
                    {
                        if (product.TaxesDataSource.Count > 0)
                        {
                            SetProductTaxes(headerDate, taxClass, product.TaxesDataSource);
                        }
                        else
                        {
                            VATRate = 0.0M;
                            CSTRate = 0.0M;
                            STRate = 0.0M;
                            EdCessRate = 0.0M;
                            SHEdCessRate = 0.0M;
                        }
                    }
                    else
                    {
                        VATRate = 0.0M;
                        CSTRate = 0.0M;
                        STRate = 0.0M;
                        EdCessRate = 0.0M;
                        SHEdCessRate = 0.0M;
                    }
                    #endregion
                }
                else
                {
                    VATRate = 0.0M;
                    CSTRate = 0.0M;
                    STRate = 0.0M;
                    EdCessRate = 0.0M;
                    SHEdCessRate = 0.0M;
                }
            }
        }

        /// <summary>
        /// Keeps the entries for the header's tax class that took effect on or before the header
        /// date, newest first, and uses the first one. Of two entries effective before the header
        /// date, the later one wins, and entries taking effect after the header date are dropped.
        /// </summary>
        private void SetProductTaxes(DateTime headerDate, CommonMstData taxClass, List<ItemTaxesData> taxesDataSource)
        {
            var filtered = taxesDataSource.OrderByDescending(vd => vd.EffectiveFrom).Where(vd => vd.EffectiveFrom <= headerDate).Where(vd => vd.TaxClass.Id.Equals(taxClass.Id));
            List<ItemTaxesData> taxList = filtered.ToList();

            if (taxList != null)
            {
                if (taxList.Count > 0)
                {
                    // The chosen entry only names a tax rate by Id. The figures come from the
                    // session's loaded tax rate list, and an empty list or an unknown Id leaves
                    // all five rates at 0.
                    if (LoginUserSession._taxRatesDataList.Count > 0)
                    {
                        var filteredTax = LoginUserSession._taxRatesDataList.Where(x => x.BaseData.Id.Equals(taxList[0].TaxRates.Id)).ToList();
                        if (filteredTax.Count > 0)
                        {
                            TalleTor.DataModel.TaxRatesData taxRates = filteredTax[0];

                            // The rates are assigned one by one, and each assignment reruns the
                            // tax cascade, so only the last recomputation sees all five new rates.
                            VATRate = taxRates.VATRate;
                            CSTRate = taxRates.CSTRate;
                            STRate = taxRates.STRate;
                            EdCessRate = taxRates.EdCessRate;
                            SHEdCessRate = taxRates.SHEdCessRate;

                            // With DoesNotPostToSalesAccount set, each tax posts to the tax rate's
                            // own sales account. Otherwise all five taxes post to the line's
                            // contra account.
                            if (taxRates.DoesNotPostToSalesAccount)
                            {
                                STAccountId = taxRates.ServiceTaxAccountIdForSales;
                                EdCessAccountId = taxRates.EdCessAccountIdForSales;
                                SHEdCessAccountId = taxRates.SHEdCessAccountIdForSales;

                                VATAccountId = taxRates.VATAccountIdForSales;
                                CSTAccountId = taxRates.CSTAccountIdForSales;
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
                            VATRate = 0.0M;
                            CSTRate = 0.0M;
                            STRate = 0.0M;
                            EdCessRate = 0.0M;
                            SHEdCessRate = 0.0M;
                        }
                    }
                    else
                    {
                        VATRate = 0.0M;
                        CSTRate = 0.0M;
                        STRate = 0.0M;
                        EdCessRate = 0.0M;
                        SHEdCessRate = 0.0M;
                    }
                }
                else
                {
                    VATRate = 0.0M;
                    CSTRate = 0.0M;
                    STRate = 0.0M;
                    EdCessRate = 0.0M;
                    SHEdCessRate = 0.0M;
                }
            }
            else
            {
                VATRate = 0.0M;
                CSTRate = 0.0M;
                STRate = 0.0M;
                EdCessRate = 0.0M;
                SHEdCessRate = 0.0M;
            }
        }

        /// <summary>
        /// Finds the price row for the header's price list and this line's Unit with the latest
        /// EffectiveFrom on or before the header date. When the product has no price rows, or none
        /// match, MRP and Rate become 0.
        /// </summary>
        public void SetRateMRPAndDiscRateByChangeOfProductOrUnit()
        {
            DateTime headerDate = _viewModel._headerData.Date;
            long headerPriceListId = _viewModel._headerData.PriceList.Id;

            if (Product.RatesDataSource.Count > 0)
            {
                var filtered = product.RatesDataSource.
               OrderByDescending(rd => rd.EffectiveFrom).Where(rd => rd.EffectiveFrom <= headerDate).Where(rd => rd.PriceList.Id.Equals(headerPriceListId)).
               Where(rd => rd.Unit.Id.Equals(unit.Id));

                List<ItemRatesData> filteredData = filtered.ToList();

                if (filteredData.Count > 0)
                {
                    // MRP is set before Rate, so the Rate cascade computes MRPMinusRate and
                    // MRPAmountMinusGross with the new MRP.
                    MRP = filteredData[0].MRP;
                    Rate = filteredData[0].Rate;

                    // With CalculateRowWiseBillDiscRateInSales on, the footer's bill discount rate
                    // replaces the price row's rate on every path, even when no price is found.
                    if (LoginUserOptions.CalculateRowWiseBillDiscRateInSales)
                    {
                        DiscRate = _viewModel._footerData.BillDiscRate;
                    }
                    else
                    {
                        DiscRate = filteredData[0].DiscRate;
                    }
                }
                else
                {
                    MRP = 0.0M;
                    Rate = 0.0M;

                    if (LoginUserOptions.CalculateRowWiseBillDiscRateInSales)
                    {
                        DiscRate = _viewModel._footerData.BillDiscRate;
                    }
                    else
                    {
                        DiscRate = 0.0M;
                    }
                }
            }
            else
            {
                MRP = 0.0M;
                Rate = 0.0M;

                if (LoginUserOptions.CalculateRowWiseBillDiscRateInSales)
                {
                    DiscRate = _viewModel._footerData.BillDiscRate;
                }
                else
                {
                    DiscRate = 0.0M;
                }
            }
        }

        /// <summary>
        /// Example: Qty 2, CF 12 and Rate 5.00 give 120.00 with CalculateRateOnBaseQtyInSales on,
        /// and 10.00 with it off.
        /// </summary>
        private decimal GetGross()
        {
            if (LoginUserOptions.CalculateRateOnBaseQtyInSales)
            {
                return qtyInBase * rate;
            }
            else
                return qty * rate;
        }

        /// <summary>
        /// Subtracts the already-rounded Disc from Gross; callers round the result to two places
        /// before storing it in AssVal.
        /// </summary>
        private decimal GetAssessableValue()
        {
            return gross - disc;
        }

        /// <summary>
        /// Copies the group name and seven attribute names from the item. Each nested object is
        /// dereferenced without a null check, so the item must carry all of them.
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
