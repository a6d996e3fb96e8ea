/*
 * Holds one line of a point-of-sale bill and keeps its amounts consistent while the user edits it.
 * Each property setter stores its value and calls FirePropertyChanged. That method raises
 * PropertyChanged for binding and then, keyed on the property name, recalculates dependent values,
 * so one edit can ripple through several setters: a new Product loads its unit, rates and tax
 * rates; Qty or Rate recompute gross, discount and assessable value; AssVal computes VAT, CST and
 * Net. The row shares state with the AdvancedPOSViewModel passed to its constructor. It reads the
 * view model's header date, price list, tax class, exchange rate and inclusive flag, and writes
 * back the image path, product rate, product net, MRP total and summary updates. Rates, taxes and
 * stock balances are looked up through MasterPropertiesHelper.
 */
using System.Collections.Generic;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using System.ComponentModel;
using System.Linq;
using TalleTor.LandevelEnums;
using System;

namespace PrivoLia
{
    /// <summary>
    /// Nearly every settable property below follows one pattern: store the value, then call
    /// FirePropertyChanged with the property's own name. Setters do not compare old and new values,
    /// so assigning an unchanged value still raises the event and reruns any recalculation tied to
    /// that name.
    /// </summary>
    public class AdvancedPOSBodyData : INotifyPropertyChanged
    {
        #region Variable Definition

        /// <summary>
        /// Fields start from these defaults without going through the setters, so nothing is raised
        /// or recalculated when a row is created.
        /// </summary>
        private string barcode = string.Empty;
        /// <summary>
        /// Master references start as empty CommonMstData instances, so their Id can be read before
        /// anything has been chosen.
        /// </summary>
        private CommonMstData product = new CommonMstData();
        private string imagePath = string.Empty;
        private CommonMstData salesAccount = new CommonMstData();
        private string description = string.Empty;
        private CommonMstData unit = new CommonMstData();
        private CommonMstData party = new CommonMstData();

        /// <summary>
        /// CF starts at 0, so QtyInBase stays 0 until a Unit assignment sets the conversion factor.
        /// </summary>
        private decimal cf = default(decimal);
        /// <summary>
        /// Qty starts at 1, but Gross and the amounts after it stay 0 until Qty or Rate is assigned
        /// and triggers the calculation.
        /// </summary>
        private decimal qty = 1;
        private decimal mrp = default(decimal);
        private decimal mrpAmount = default(decimal);
        private decimal rate = default(decimal);
        private decimal gross = default(decimal);
        private decimal discRate = default(decimal);
        private decimal disc = default(decimal);
        private decimal assVal = default(decimal);

        private decimal vatRate = default(decimal);
        private decimal vat = default(decimal);
        private decimal cstRate = default(decimal);
        private decimal cst = default(decimal);
        private decimal net = default(decimal);
        public long VATAccountId = 0; // 20-Sep-2016 :: This is non editable column, that's why it has been handled in this manner
        /// <summary>
        /// These account ids are plain fields, so changing them raises no notification;
        /// SetProductTaxes fills them from the tax-rate entry or from SalesAccount.
        /// </summary>
        public long CSTAccountId = 0;
        public long STAccountId = 0;
        public long EdCessAccountId = 0;
        public long SHEdCessAccountId = 0;

        private string expiryDateString = string.Empty;
        private string address1 = string.Empty;
        private string address2 = string.Empty;
        private string address3 = string.Empty;
        private string email = string.Empty;
        private string customer = string.Empty;
        private string mobileNo = string.Empty;

        private decimal availableQty = default(decimal);
        private string narration1 = string.Empty;
        private string lineInfo = string.Empty;
        private decimal salesRate = default(decimal);
        private decimal grossMinusDisc = default(decimal);
        private decimal qtyInBase = default(decimal);

        private bool isNonInventory = false;
        private long isSerialNoProduct = 0L;

        private DateTime date = DateTime.Now;
        /// <summary>
        /// ExpiryDate defaults to the session's default date, not to today.
        /// </summary>
        private DateTime expiryDate = LoginUserSession._defaultDate;
        private decimal minRate = default(decimal);
        private decimal maxRate = default(decimal);
        private decimal balance = default(decimal);
        private decimal pRate = default(decimal);
        private decimal pendingRaisedQty = default(decimal);
        private string errorLabel = string.Empty;
        private string toolTip = string.Empty;

        private decimal marginPercentage = default(decimal);
        private decimal saleDiscPercentage = default(decimal);
        private CommonMstData color = new CommonMstData();
        private CommonMstData size = new CommonMstData();
        private CommonMstData type = new CommonMstData();
        private CommonMstData subType = new CommonMstData();
        private CommonMstData style = new CommonMstData();
        private CommonMstData variant = new CommonMstData();

        private CommonMstData brand = new CommonMstData();
        private CommonMstData category = new CommonMstData();
        private CommonMstData subCategory = new CommonMstData();

        private string partNo2 = string.Empty;
        private string consignmentNo = string.Empty;

        private decimal nlc = default(decimal);
        private decimal billDiscAfterNet = default(decimal);
        private decimal addlCommissionRate = default(decimal);

        private CommonMstData scheme = new CommonMstData();
        private MstType schemeType = new MstType();
        private CommonMstData executive = new CommonMstData();

        private int refProductRNo = 0;
        private decimal addlDiscRate = default(decimal);
        private decimal addlDisc = default(decimal);
        private decimal billDisc = default(decimal);

        private long currencyId = 0;
        private decimal exchangeRate = default(decimal);

        private decimal ratioWithVAT = default(decimal);
        private decimal ratioWithoutVAT = default(decimal);
        private decimal billDiscAfterNetPerQty = default(decimal);

        /// <summary>
        /// The CC amounts are filled by the FirePropertyChanged cascade. Gross, discount and
        /// gross-minus-discount are multiplied by the header's ExchangeRate. Assessable value, VAT,
        /// CST and net are copied unchanged, except AssValInCC after an AddlDisc change.
        /// </summary>
        private decimal grossInCC = default(decimal);
        private decimal discInCC = default(decimal);
        private decimal vatInCC = default(decimal);
        private decimal cstInCC = default(decimal);
        private decimal netInCC = default(decimal);
        private decimal gmdInCC = default(decimal);
        private decimal assValInCC = default(decimal);

        #endregion

        #region Public Members

        #region Addl Properties for Splitup

        public decimal BillDiscAfterNetPerQty
        {
            get { return billDiscAfterNetPerQty; }
            set
            {
                billDiscAfterNetPerQty = value;
                FirePropertyChanged("BillDiscAfterNetPerQty");
            }
        }

        public decimal RatioWithoutVAT
        {
            get { return ratioWithoutVAT; }
            set
            {
                ratioWithoutVAT = value;
                FirePropertyChanged("RatioWithoutVAT");
            }
        }

        public decimal RatioWithVAT
        {
            get { return ratioWithVAT; }
            set
            {
                ratioWithVAT = value;
                FirePropertyChanged("RatioWithVAT");
            }
        }

        #endregion

        #region Currency Property

        public long CurrencyId
        {
            get { return currencyId; }
            set
            {
                currencyId = value;
                FirePropertyChanged("CurrencyId");
            }
        }

        /// <summary>
        /// The row's own currency fields are only stored and raised; the calculations in
        /// FirePropertyChanged use the header's ExchangeRate instead.
        /// </summary>
        public decimal ExchangeRate
        {
            get { return exchangeRate; }
            set
            {
                exchangeRate = value;
                FirePropertyChanged("ExchangeRate");
            }
        }

        #endregion

        #region Discount Property

        public decimal BillDisc
        {
            get { return billDisc; }
            set
            {
                billDisc = value;
                FirePropertyChanged("BillDisc");
            }
        }

        /// <summary>
        /// Setting AddlDisc runs the branch in FirePropertyChanged that recomputes GrossMinusDisc
        /// and AssVal.
        /// </summary>
        public decimal AddlDisc
        {
            get { return addlDisc; }
            set
            {
                addlDisc = value;
                FirePropertyChanged("AddlDisc");
            }
        }

        public decimal AddlDiscRate
        {
            get { return addlDiscRate; }
            set
            {
                addlDiscRate = value;
                FirePropertyChanged("AddlDiscRate");
            }
        }

        #endregion

        #region Scheme Properties

        public MstType SchemeType
        {
            get { return schemeType; }
            set
            {
                schemeType = value;
                FirePropertyChanged("SchemeType");
            }
        }

        public CommonMstData Scheme
        {
            get { return scheme; }
            set
            {
                scheme = value;
                FirePropertyChanged("Scheme");
            }
        }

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

        #region Referential Properties
        public int RefProductRNo
        {
            get { return refProductRNo; }
            set
            {
                refProductRNo = value;
                FirePropertyChanged("RefProductRNo");
            }
        }

        #endregion

        #region Additional Properties

        public decimal NLC
        {
            get { return nlc; }
            set
            {
                nlc = value;
                FirePropertyChanged("NLC");
            }
        }

        public decimal BillDiscAfterNet
        {
            get { return billDiscAfterNet; }
            set
            {
                billDiscAfterNet = value;
                FirePropertyChanged("BillDiscAfterNet");
            }
        }

        public decimal AddlCommissionRate
        {
            get { return addlCommissionRate; }
            set
            {
                addlCommissionRate = value;
                FirePropertyChanged("AddlCommissionRate");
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

        public string ConsignmentNo
        {
            get { return consignmentNo; }
            set
            {
                consignmentNo = value;
                FirePropertyChanged("ConsignmentNo");
            }
        }

        public CommonMstData Brand
        {
            get { return brand; }
            set
            {
                brand = value;
                FirePropertyChanged("Brand");
            }
        }

        public CommonMstData Category
        {
            get { return category; }
            set
            {
                category = value;
                FirePropertyChanged("Category");
            }
        }

        public CommonMstData SubCategory
        {
            get { return subCategory; }
            set
            {
                subCategory = value;
                FirePropertyChanged("SubCategory");
            }
        }

        public CommonMstData Type
        {
            get { return type; }
            set
            {
                type = value;
                FirePropertyChanged("Type");
            }
        }

        public CommonMstData SubType
        {
            get { return subType; }
            set
            {
                subType = value;
                FirePropertyChanged("SubType");
            }
        }

        public CommonMstData Style
        {
            get { return style; }
            set
            {
                style = value;
                FirePropertyChanged("Style");
            }
        }

        public CommonMstData Variant
        {
            get { return variant; }
            set
            {
                variant = value;
                FirePropertyChanged("Variant");
            }
        }

        public CommonMstData Color
        {
            get { return color; }
            set
            {
                color = value;
                FirePropertyChanged("Color");
            }
        }

        public CommonMstData Size
        {
            get { return size; }
            set
            {
                size = value;
                FirePropertyChanged("Size");
            }
        }

        public decimal SaleDiscPercentage
        {
            get { return saleDiscPercentage; }
            set
            {
                saleDiscPercentage = value;
                FirePropertyChanged("SaleDiscPercentage");
            }
        }

        public decimal MarginPercentage
        {
            get { return marginPercentage; }
            set
            {
                marginPercentage = value;
                FirePropertyChanged("MarginPercentage");
            }
        }

        public string ErrorLabel
        {
            get { return errorLabel; }
            set
            {
                errorLabel = value;
                FirePropertyChanged("ErrorLabel");
            }
        }

        public string ToolTip
        {
            get { return toolTip; }
            set
            {
                toolTip = value;
                FirePropertyChanged("ToolTip");
            }
        }

        public decimal PendingRaisedQty
        {
            get { return pendingRaisedQty; }
            set
            {
                pendingRaisedQty = value;
                FirePropertyChanged("PendingRaisedQty");
            }
        }

        public decimal PRate
        {
            get { return pRate; }
            set
            {
                pRate = value;
                FirePropertyChanged("PRate");
            }
        }

        public decimal Balance
        {
            get { return balance; }
            set
            {
                balance = value;
                FirePropertyChanged("Balance");
            }
        }

        public decimal MaxRate
        {
            get { return maxRate; }
            set
            {
                maxRate = value;
                FirePropertyChanged("MaxRate");
            }
        }

        public decimal MinRate
        {
            get { return minRate; }
            set
            {
                minRate = value;
                FirePropertyChanged("MinRate");
            }
        }

        public DateTime ExpiryDate
        {
            get { return expiryDate; }
            set
            {
                expiryDate = value;
                FirePropertyChanged("ExpiryDate");
            }
        }

        /// <summary>
        /// ExpiryDateAsString and ExpiryDateAsyyyyMMdd return the same yyyy-MM-dd text.
        /// </summary>
        public string ExpiryDateAsString
        {
            get { return expiryDate.ToString("yyyy-MM-dd"); }
        }

        public string ExpiryDateAsddMMyyyy
        {
            get { return expiryDate.ToString("dd-MM-yyyy"); }
        }

        public string ExpiryDateAsMMddyyyy
        {
            get { return expiryDate.ToString("MM-dd-yyyy"); }
        }

        public string ExpiryDateAsyyyyMMdd
        {
            get { return expiryDate.ToString("yyyy-MM-dd"); }
        }

        /// <summary>
        /// ExpiryDateString is stored on its own and is not derived from ExpiryDate.
        /// </summary>
        public string ExpiryDateString
        {
            get { return expiryDateString; }
            set
            {
                expiryDateString = value;
                FirePropertyChanged("ExpiryDateString");
            }
        }

        public string Address1
        {
            get { return address1; }
            set
            {
                address1 = value;
                FirePropertyChanged("Address1");
            }
        }

        public string Address2
        {
            get { return address2; }
            set
            {
                address2 = value;
                FirePropertyChanged("Address2");
            }
        }

        public string Address3
        {
            get { return address3; }
            set
            {
                address3 = value;
                FirePropertyChanged("Address3");
            }
        }

        public string Email
        {
            get { return email; }
            set
            {
                email = value;
                FirePropertyChanged("Email");
            }
        }

        public string Customer
        {
            get { return customer; }
            set
            {
                customer = value;
                FirePropertyChanged("Customer");
            }

        }

        public string MobileNo
        {
            get { return mobileNo; }
            set
            {
                mobileNo = value;
                FirePropertyChanged("MobileNo");
            }

        }

        /// <summary>
        /// When the stored date falls on today, the getter returns the current date and time, so
        /// the value changes between reads; any other date comes back exactly as stored.
        /// </summary>
        public DateTime Date
        {
            get
            {
                // Show time, when date is today
                if (date.Date == DateTime.Now.Date)
                {
                    return DateTime.Now;
                }
                return date;
            }
            set
            {
                date = value;
                FirePropertyChanged("Date");
            }
        }

        /// <summary>
        /// These text forms read the stored field, not the Date getter, so they are unaffected by
        /// the current-time substitution and carry only the date part.
        /// </summary>
        public string DateAsString
        {
            get
            {
                return date.ToString("yyyy-MM-dd");
            }
        }

        public string DateAsyyyyMMdd
        {
            get
            {
                return date.ToString("yyyy-MM-dd");
            }
        }

        public string DateAsddMMyyyy
        {
            get
            {
                return date.ToString("dd-MM-yyyy");
            }
        }

        public string DateAsMMddyyyy
        {
            get
            {
                return date.ToString("MM-dd-yyyy");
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

        public bool IsNonInventory
        {
            get { return isNonInventory; }
            set
            {
                isNonInventory = value;
                FirePropertyChanged("IsNonInventory");
            }
        }

        /// <summary>
        /// IsSerialNoProduct holds a number rather than a flag;
        /// GetBarcodeProductBalanceByBranchAndLocation compares it with barcode type ids.
        /// </summary>
        public long IsSerialNoProduct
        {
            get { return isSerialNoProduct; }
            set
            {
                isSerialNoProduct = value;
                FirePropertyChanged("IsSerialNoProduct");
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

        public string LineInfo
        {
            get { return lineInfo; }
            set
            {
                lineInfo = value;
                FirePropertyChanged("LineInfo");
            }
        }

        public string Narration1
        {
            get { return narration1; }
            set
            {
                narration1 = value;
                FirePropertyChanged("Narration1");
            }
        }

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

        public decimal AvailableQty
        {
            get { return availableQty; }
            set
            {
                availableQty = value;
                FirePropertyChanged("AvailableQty");
            }
        }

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

        /// <summary>
        /// RNo is an auto-property and raises no change notification.
        /// </summary>
        public int RNo { get; set; }

        public string Barcode
        {
            get { return barcode; }
            set
            {
                barcode = value;
                FirePropertyChanged("Barcode");
            }
        }

        public CommonMstData Product
        {
            get { return product; }
            set
            {
                product = value;
                FirePropertyChanged("Product");
            }
        }

        public CommonMstData SalesAccount
        {
            get { return salesAccount; }
            set
            {
                salesAccount = value;
                FirePropertyChanged("SalesAccount");
            }
        }

        public string Description
        {
            get { return description; }
            set
            {
                description = value;
                FirePropertyChanged("Description");
            }
        }

        public CommonMstData Unit
        {
            get { return unit; }
            set
            {
                unit = value;
                FirePropertyChanged("Unit");
            }
        }

        /// <summary>
        /// CF is normally set by the "Unit" branch; setting it recomputes QtyInBase and, in
        /// base-quantity rate mode, the whole line.
        /// </summary>
        public decimal CF
        {
            get { return cf; }
            set
            {
                cf = value;
                FirePropertyChanged("CF");
            }
        }

        public string ImagePath
        {
            get { return imagePath; }
            set
            {
                imagePath = value;
                FirePropertyChanged("ImagePath");
            }
        }

        /// <summary>
        /// Setting Qty recomputes the line's amounts, and may reset Qty to 0 when it exceeds a
        /// positive AvailableQty.
        /// </summary>
        public decimal Qty
        {
            get { return qty; }
            set
            {
                qty = value;
                FirePropertyChanged("Qty");
            }
        }
        public decimal MRP
        {
            get { return mrp; }
            set
            {
                mrp = value;
                FirePropertyChanged("MRP");
            }
        }
        public decimal MRPAmount
        {
            get { return mrpAmount; }
            set
            {
                mrpAmount = value;
                FirePropertyChanged("MRPAmount");
            }
        }

        public decimal Rate
        {
            get { return rate; }
            set
            {
                rate = value;
                FirePropertyChanged("Rate");
            }
        }

        /// <summary>
        /// Gross has no branch of its own in FirePropertyChanged, so assigning it directly does not
        /// recompute Disc or AssVal.
        /// </summary>
        public decimal Gross
        {
            get { return gross; }
            set
            {
                gross = value;
                FirePropertyChanged("Gross");
            }
        }

        public decimal DiscRate
        {
            get { return discRate; }
            set
            {
                discRate = value;
                FirePropertyChanged("DiscRate");
            }
        }

        public decimal Disc
        {
            get { return disc; }
            set
            {
                disc = value;
                FirePropertyChanged("Disc");
            }
        }

        public decimal AssVal
        {
            get { return assVal; }
            set
            {
                assVal = value;
                FirePropertyChanged("AssVal");
            }
        }

        public decimal VATRate
        {
            get { return vatRate; }
            set
            {
                vatRate = value;
                FirePropertyChanged("VATRate");
            }
        }

        public decimal VAT
        {
            get { return vat; }
            set
            {
                vat = value;
                FirePropertyChanged("VAT");
            }
        }

        public decimal CSTRate
        {
            get { return cstRate; }
            set
            {
                cstRate = value;
                FirePropertyChanged("CSTRate");
            }
        }

        public decimal CST
        {
            get { return cst; }
            set
            {
                cst = value;
                FirePropertyChanged("CST");
            }
        }

        /// <summary>
        /// Net is the unrounded assessable value plus VAT and CST, rounded to two places, and is
        /// set by the "AssVal" branch.
        /// </summary>
        public decimal Net
        {
            get { return net; }
            set
            {
                net = value;
                FirePropertyChanged("Net");
            }
        }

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

        #region GMD Property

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

        #region CC Fields

        public decimal GrossInCC
        {
            get { return grossInCC; }
            set
            {
                grossInCC = value;
                FirePropertyChanged("GrossInCC");
            }
        }

        public decimal DiscInCC
        {
            get { return discInCC; }
            set
            {
                discInCC = value;
                FirePropertyChanged("DiscInCC");
            }
        }

        public decimal VATInCC
        {
            get { return vatInCC; }
            set
            {
                vatInCC = value;
                FirePropertyChanged("VATInCC");
            }
        }

        public decimal CSTInCC
        {
            get { return cstInCC; }
            set
            {
                cstInCC = value;
                FirePropertyChanged("CSTInCC");
            }
        }

        public decimal NetInCC
        {
            get { return netInCC; }
            set
            {
                netInCC = value;
                FirePropertyChanged("NetInCC");
            }
        }

        public decimal GMDInCC
        {
            get { return gmdInCC; }
            set
            {
                gmdInCC = value;
                FirePropertyChanged("GMDInCC");
            }
        }

        public decimal AssValInCC
        {
            get { return assValInCC; }
            set
            {
                assValInCC = value;
                FirePropertyChanged("AssValInCC");
            }
        }

        #endregion

        #endregion

        #region FirePropertyChanged
        /// <summary>
        /// The event starts with an empty handler, so raising it works even when nothing has
        /// subscribed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = (c, g) => { };

        /// <summary>
        /// _mph supplies master data by product id: preferences, units, photos, rates, taxes and
        /// balances.
        /// </summary>
        MasterPropertiesHelper _mph;
        /// <summary>
        /// The owning view model; the cascade reads and writes its header, summary and body
        /// collection, so it must be non-null before any property reaching those branches is set.
        /// </summary>
        AdvancedPOSViewModel _viewModel;
        ListHelper lh;
        /// <summary>
        /// The constructor only stores the view model and creates helpers; no property is set, so
        /// no recalculation happens at construction.
        /// </summary>
        public AdvancedPOSBodyData(AdvancedPOSViewModel viewModel)
        {
            _viewModel = viewModel;
            _mph = new MasterPropertiesHelper();
            lh = new ListHelper();
        }

        /// <summary>
        /// This method is public, so callers can ask for a recalculation by name, including names
        /// that no property of this class raises.
        /// </summary>
        public void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // The event is raised before the recalculation, so a handler sees the new
                    // value of the named property while its dependents still hold their old
                    // values.
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    if (propertyName.Equals("Product"))
                    {
                        // Assigning a fresh instance goes through the setter, so this method
                        // re-enters for "Product" with a non-null value and runs the lookups
                        // below; this outer call then continues below as well.
                        if (Product == null)
                        {
                            Product = new CommonMstData();
                        }

                        if (Product != null)
                        {
                            var prefs = _mph.GetMstPreferencesDataByGivenId(Product.Id);
                            Description = product.Description;
                            var baseUnit = _mph.GetMstBaseUnitDataByGivenId(Product.Id);

                            // The image path is set on the row and copied to the header, so the
                            // header shows the image of the product chosen last.
                            ImagePath = _mph.GetMstPhotoDataByGivenId(Product.Id);
                            _viewModel._headerData.ImagePath = ImagePath;

                            // Preferences and base-unit data are read by product id first. A sales
                            // unit in the preferences wins when its id is positive; otherwise the
                            // base unit is used. Assigning Unit runs the "Unit" branch, which sets
                            // CF and then QtyInBase, so the factor is in place before rates are
                            // loaded.
                            if (prefs.SalesUnit.Id > 0)
                            {
                                Unit = prefs.SalesUnit;
                            }
                            else
                            {
                                Unit = baseUnit.BaseUnit;
                            }

                            // The base-unit record's flags are copied here; IsSerialNoProduct
                            // later decides which balance lookup
                            // GetBarcodeProductBalanceByBranchAndLocation uses.
                            IsNonInventory = Convert.ToBoolean(baseUnit.IsNonInventory);
                            IsSerialNoProduct = baseUnit.IsSerialNoProduct;

                            // Rates are loaded only after Unit is assigned, because the price-list
                            // filter matches on unit.Id. Tax rates follow, and setting VATRate and
                            // CSTRate recomputes AssVal with the new rates.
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
                    else if (propertyName.Equals("Unit"))
                    {
                        if (Unit == null)
                        {
                            Unit = new CommonMstData();
                        }

                        // CF is 1 when the chosen unit is the product's base unit; otherwise it is
                        // the factor of the first alternative unit whose id matches. If no
                        // alternative matches, CF keeps its previous value. Example: base unit
                        // piece with an alternative box of factor 12; choosing box gives CF 12.
                        var baseUnit = _mph.GetMstBaseUnitDataByGivenId(Product.Id);
                        var unitConversions = _mph.GetMstAlternativeUnitsDataListByGivenId(Product.Id);
                        if (baseUnit.BaseUnit.Id == Unit.Id)
                        {
                            CF = 1;
                        }
                        else
                        {
                            foreach (var unitConversion in unitConversions)
                            {
                                if (unitConversion.AlternativeUnit.Id == Unit.Id)
                                {
                                    CF = unitConversion.ConversionFactor;
                                    break;
                                }
                            }
                        }
                    }
                    else if (propertyName.Equals("Color"))
                    {
                        // Like Product, Unit and SalesAccount, these master references are
                        // replaced with an empty CommonMstData when set to null, so reading their
                        // Id never meets a null. The replacement re-enters this method once
                        // through the setter.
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
                    else if (propertyName.Equals("Brand"))
                    {
                        if (Brand == null)
                        {
                            Brand = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("Category"))
                    {
                        if (Category == null)
                        {
                            Category = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("SubCategory"))
                    {
                        if (SubCategory == null)
                        {
                            SubCategory = new CommonMstData();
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

                    else if (propertyName.Equals("CF"))
                    {
                        // QtyInBase is the entered quantity in base units: 3 boxes with CF 12
                        // gives 36. When rates apply to base quantity, Gross depends on QtyInBase,
                        // so "Rate" is replayed to recompute the amounts with the new factor.
                        QtyInBase = qty * cf;
                        if (LoginUserOptions.CalculateRateOnBaseQtyInSales) FirePropertyChanged("Rate");
                    }
                    else if (propertyName.Equals("Qty") || propertyName.Equals("Rate"))
                    {
                        #region Entered Quantity should not exceed balance available
                        // The check applies only when AvailableQty is positive; zero means no
                        // limit. Example: 5 available and Qty 8 resets Qty to 0, which re-enters
                        // this branch and recomputes from 0. This call then continues with the
                        // zeroed field, so the row's amounts end at 0.
                        if (AvailableQty > 0)
                        {
                            if (availableQty < qty)
                            {
                                Qty = 0;
                            }
                        }
                        #endregion

                        // QtyInBase is recalculated first because GetGross reads it in
                        // base-quantity mode, and Gross must be set before Disc, which is a
                        // percentage of the gross field. Example: Qty 2, Rate 50, DiscRate 10 and
                        // CF 1 give Gross 100, Disc 10.00 and GrossMinusDisc 90.
                        QtyInBase = qty * cf;
                        Gross = GetGross();
                        // Gross is converted with the header's exchange rate, not the row's own
                        // ExchangeRate.
                        GrossInCC = gross * _viewModel._headerData.ExchangeRate;
                        // Setting Disc runs the "Disc" branch, which recomputes DiscInCC,
                        // GrossMinusDisc and AssVal and zeroes a discount larger than gross. The
                        // lines after this one set GrossMinusDisc and AssVal again from the final
                        // discount.
                        Disc = Math.Round((gross * discRate / 100), 2);
                        GrossMinusDisc = gross - Disc;
                        GMDInCC = grossMinusDisc * _viewModel._headerData.ExchangeRate;
                        var assessableValue = GetAssessableValue();
                        // AssVal is rounded to two places; its setter runs the "AssVal" branch,
                        // which computes VAT, CST and Net and refreshes the summary.
                        AssVal = Math.Round(assessableValue, 2);
                        AssValInCC = assVal * 1;
                        // MRPAmount is quantity times MRP, for example 2 at MRP 60 gives 120; its
                        // setter re-totals the bill's MRP amount.
                        MRPAmount = qty * mrp;

                        // The header receives this row's rate on every quantity or rate change, so
                        // it holds the value from the row edited last.
                        _viewModel._headerData.ProductRate = rate; // 03-May-2020 :: Added on 03-May-2020 to identify if all products are with 0 sales rate, then it should confirm
                    }
                    else if (propertyName.Equals("MRP"))
                    {
                        // A new MRP updates MRPAmount with the current quantity, which in turn
                        // refreshes the bill total.
                        MRPAmount = qty * mrp;
                    }
                    else if (propertyName.Equals("MRPAmount"))
                    {
                        // The summary total is summed over every row in the view model's body data
                        // source, so this row counts only while it is in that collection.
                        _viewModel._summaryData.MRPAmount = _viewModel._bodyDataSource.Sum(x => x.MRPAmount);
                    }
                    else if (propertyName.Equals("DiscRate"))
                    {
                        // A zero rate sets Disc to 0; otherwise Disc is that percentage of the
                        // current gross, rounded to two places. Math.Round on decimals rounds
                        // midpoints to even, so 12.375 becomes 12.38 and 12.365 becomes 12.36.
                        if (DiscRate != 0)
                        {
                            Disc = Math.Round((gross * discRate / 100), 2);
                        }
                        else
                        {
                            Disc = 0;
                        }
                    }
                    else if (propertyName.Equals("Disc"))
                    {
                        // The dependent values are recomputed before the check below, so a
                        // discount larger than gross is first applied and then reset. Disc = 0
                        // re-enters this branch and recomputes from gross alone. Example: Gross
                        // 100 and Disc 120 briefly give GrossMinusDisc -20, then 100.
                        DiscInCC = disc * _viewModel._headerData.ExchangeRate;
                        GrossMinusDisc = gross - disc;
                        GMDInCC = grossMinusDisc * _viewModel._headerData.ExchangeRate;
                        var assessableValue = GetAssessableValue();
                        AssVal = Math.Round(assessableValue, 2);
                        AssValInCC = assVal * 1;

                        if (disc > Gross)
                            Disc = 0;
                    }
                    else if (propertyName.Equals("VATRate"))
                    {
                        // A tax rate change alters AssVal only when prices include tax, where the
                        // rates form the divisor in GetAssessableValue; in every case the AssVal
                        // assignment then recomputes VAT, CST and Net.
                        var assessableValue = GetAssessableValue();
                        AssVal = Math.Round(assessableValue, 2);
                        AssValInCC = assVal * 1;
                    }
                    else if (propertyName.Equals("CSTRate"))
                    {
                        var assessableValue = GetAssessableValue();
                        AssVal = Math.Round(assessableValue, 2);
                        AssValInCC = assVal * 1;
                    }
                    else if (propertyName.Equals("STRate"))
                    {
                        // No property of this class raises "STRate", "EdCessRate" or
                        // "SHEdCessRate"; these branches run when a caller passes those names to
                        // FirePropertyChanged directly, and they recompute AssVal the same way.
                        var assessableValue = GetAssessableValue();
                        AssVal = Math.Round(assessableValue, 2);
                        AssValInCC = assVal * 1;
                    }
                    else if (propertyName.Equals("EdCessRate"))
                    {
                        var assessableValue = GetAssessableValue();
                        AssVal = Math.Round(assessableValue, 2);
                        AssValInCC = assVal * 1;
                    }
                    else if (propertyName.Equals("SHEdCessRate"))
                    {
                        var assessableValue = GetAssessableValue();
                        AssVal = Math.Round(assessableValue, 2);
                        AssValInCC = assVal * 1;
                    }
                    else if (propertyName.Equals("AssVal"))
                    {
                        // VAT and CST are taken on the unrounded assessable value, not on the
                        // rounded AssVal field. The vat and cst fields read for Net already hold
                        // the values set just above. Inclusive example: gross less discount 90
                        // with VATRate 5 and CSTRate 0 gives 85.714..., AssVal 85.71, VAT 4.29 and
                        // Net 90.00. Exclusive, the same input gives VAT 4.50 and Net 94.50.
                        var assessableValue = GetAssessableValue();
                        VAT = Math.Round(assessableValue * vatRate / 100, 2);
                        CST = Math.Round(assessableValue * cstRate / 100, 2);
                        Net = Math.Round((assessableValue + vat + cst), 2);
                        // The header receives this row's net. UpdateSummaryData is called last, so
                        // the summary sees this row's new VAT, CST and Net.
                        _viewModel._headerData.ProductNet = net;

                        // Tax and net amounts in CC are copied unchanged.
                        VATInCC = vat * 1;
                        CSTInCC = cst * 1;
                        NetInCC = net * 1;

                        _viewModel.UpdateSummaryData();
                    }

                    else if (propertyName.Equals("SalesAccount"))
                    {
                        if (SalesAccount == null)
                        {
                            SalesAccount = new CommonMstData();
                        }

                        // SalesAccount is non-null here after the replacement above. Tax rates are
                        // reloaded because SetProductTaxes uses SalesAccount.Id as the VAT and CST
                        // account when taxes post to the sales account.
                        if (SalesAccount != null)
                        {
                            SetTaxRates();
                        }
                    }

                    #region Discount for whole bill
                    else if (propertyName.Equals("AddlDisc"))
                    {
                        // GrossMinusDisc and AssVal are recomputed from gross and the line
                        // discount; on this path AssValInCC is scaled by the header exchange rate.
                        GrossMinusDisc = gross - disc;
                        GMDInCC = grossMinusDisc * _viewModel._headerData.ExchangeRate;
                        var assessableValue = GetAssessableValue();
                        AssVal = Math.Round(assessableValue, 2);
                        AssValInCC = assVal * _viewModel._headerData.ExchangeRate;
                    }
                    #endregion
                }
            }
        }

        /// <summary>
        /// Assessable value is gross less discount, with tax backed out when prices include it;
        /// either the summary's Inclusive flag or the InclusiveInSales option selects that.
        /// Example: 105 with VATRate 5 and CSTRate 0 gives 105 * 100 / 105 = 100. The result is not
        /// rounded; callers round it.
        /// </summary>
        private decimal GetAssessableValue()
        {
            if (_viewModel._summaryData.Inclusive)
            {
                return ((gross - disc) * 100) / (100 + vatRate + cstRate);
            }
            else if (LoginUserOptions.InclusiveInSales)
            {
                return ((gross - disc) * 100) / (100 + vatRate + cstRate);
            }
            else
            {
                return gross - disc;
            }
        }
        /// <summary>
        /// Gross uses QtyInBase when CalculateRateOnBaseQtyInSales is set, otherwise the entered
        /// quantity. Example: 2 boxes of 12 at rate 10 give 240 in base mode and 20 otherwise.
        /// </summary>
        private decimal GetGross()
        {
            if (LoginUserOptions.CalculateRateOnBaseQtyInSales)
            {
                return qtyInBase * rate;
            }

            return qty * rate;
        }
        /// <summary>
        /// Loads MRP, Rate and DiscRate for the current product and unit from its price-list rates,
        /// but only when the view model's SetRateAndMRPByChangeOfProductOrUnit returns true;
        /// otherwise the row's rates stay as they are. Without a price list on the header, or with
        /// no matching rate row, all three become 0.
        /// </summary>
        public void SetRateMRPAndDiscRateByChangeOfProductOrUnit()
        {
            if (_viewModel.SetRateAndMRPByChangeOfProductOrUnit(product.Id) == true)
            {
                DateTime date = _viewModel._headerData.Date;
                long priceListId = _viewModel._headerData.PriceList.Id;
                if (priceListId > 0)
                {
                    List<ItemRatesData> rateDataSource = new List<ItemRatesData>();

                    rateDataSource = _mph.GetMstRatesDataByGivenId(Product.Id);
                    if (rateDataSource.Count > 0)
                    {
                        // The newest row already effective on the header date and matching both
                        // the header's price list and this row's unit wins. Example: rows
                        // effective from day 10 and day 40 with a header date on day 25 pick the
                        // day-10 row; a row for another unit is ignored even if it is newer.
                        var filteredRate = from rd in rateDataSource.OrderByDescending(rd => rd.EffectiveFrom)
                                           where rd.EffectiveFrom <= date
                                           where rd.PriceList.Id.Equals(priceListId)
                                           where rd.Unit.Id.Equals(unit.Id)
                                           select rd;

                        var list = filteredRate.ToList();
                        if (list.Count > 0)
                        {
                            // The order of assignment matters. MRP updates MRPAmount; Rate
                            // recomputes gross and discount with the old DiscRate; then DiscRate
                            // recomputes Disc against the new gross.
                            MRP = list[0].MRP;
                            Rate = list[0].Rate;
                            DiscRate = list[0].DiscRate;
                        }
                        else
                        {
                            MRP = 0;
                            Rate = 0;
                            DiscRate = 0;
                        }
                    }
                    else
                    {
                        MRP = 0;
                        Rate = 0;
                        DiscRate = 0;
                    }
                }
                else
                {
                    MRP = 0;
                    Rate = 0;
                    DiscRate = 0;
                }
            }
        }
        /// <summary>
        /// Sets VATRate and CSTRate from the product's tax rows for the header's tax class and
        /// date. Without a tax class, or without tax rows, both rates become 0. When
        /// CalculateProductGroupWiseTaxes is set, the rows of the product's parent are tried first.
        /// Each rate assignment recomputes AssVal, and with it VAT, CST and Net.
        /// </summary>
        public void SetTaxRates()
        {
            DateTime date = _viewModel._headerData.Date;
            var taxClass = _viewModel._headerData.TaxClass;
            if (taxClass.Id > 0)
            {
                List<ItemTaxesData> Source = _mph.GetMstTaxesDataByGivenId(Product.Id);
                #region for Items Tax detail
                if (Source != null && Source.Count > 0)
                {
                    SetProductTaxes(date, taxClass, Source);
                }
                else
                {
                    if (LoginUserOptions.CalculateProductGroupWiseTaxes)
                    {
                        // 30-Sep-2016 :: To get parent's master detail
                        Source = _mph.GetMstTaxesDataByGivenId(Product.ParentId);
                        if (Source != null && Source.Count > 0)
                        {
                            SetProductTaxes(date, taxClass, Source);
                        }
                        else
                        {
                            VATRate = 0;
                            CSTRate = 0;
                        }
                    }
                    else
                    {
                        VATRate = 0;
                        CSTRate = 0;
                    }
                }
                #endregion
            }
            else
            {
                VATRate = 0;
                CSTRate = 0;
            }
        }

        /// <summary>
        ///  12-Oct-2016 :: To split up the method
        /// </summary>
        private void SetProductTaxes(DateTime headerDate, CommonMstData taxClass, List<ItemTaxesData> taxesDataSource)
        {
            // Picks the newest tax row effective on or before the header date for the given tax
            // class. It resolves that row against the session's tax-rate list by matching
            // BaseData.Id to the row's TaxRates.Id. If no row, no session entry or no match is
            // found, both rates become 0 and the account ids are left untouched.
            var filteredSource = from vd in
                                     taxesDataSource.OrderByDescending(vd => vd.EffectiveFrom)
                                 where vd.EffectiveFrom <= headerDate
                                 where vd.TaxClass.Id.Equals(taxClass.Id)
                                 select vd;
            var listTaxData = filteredSource.ToList();
            if (listTaxData != null && listTaxData.Count > 0 && LoginUserSession._taxRatesDataList.Count > 0)
            {
                var tempFilteredSource = from x in
                                             LoginUserSession._taxRatesDataList
                                         where x.BaseData.Id.Equals(listTaxData[0].TaxRates.Id)
                                         select x;

                var tempList = tempFilteredSource.ToList();
                if (tempList.Count > 0)
                {
                    // Only the first matching session entry is used.
                    var newFilteredSource = tempList[0];
                    VATRate = newFilteredSource.VATRate;
                    CSTRate = newFilteredSource.CSTRate;

                    //26-Jul-2017 :: new fields

                    if (newFilteredSource.DoesNotPostToSalesAccount) // Yes means it should post to seperate account, no means should post to sales account
                    {
                        // When taxes post to separate accounts, all five account ids are copied
                        // from the tax-rate entry.
                        STAccountId = newFilteredSource.ServiceTaxAccountIdForSales;
                        EdCessAccountId = newFilteredSource.EdCessAccountIdForSales;
                        SHEdCessAccountId = newFilteredSource.SHEdCessAccountIdForSales;
                        VATAccountId = newFilteredSource.VATAccountIdForSales;
                        CSTAccountId = newFilteredSource.CSTAccountIdForSales;
                    }
                    else
                    {
                        // Otherwise only VATAccountId and CSTAccountId are pointed at the row's
                        // sales account, and each only for a positive rate. With a zero rate, and
                        // for the other three ids, the fields keep whatever they held before.
                        if (VATRate > 0)
                            VATAccountId = SalesAccount.Id;

                        if (CSTRate > 0)
                            CSTAccountId = SalesAccount.Id;
                    }
                }
                else
                {
                    VATRate = 0;
                    CSTRate = 0;
                }
            }
            else
            {
                VATRate = 0;
                CSTRate = 0;
            }
        }
        /// <summary>
        /// Returns the stock balance for this row. With EnableRMA on and an IsSerialNoProduct equal
        /// to one of three barcode type ids, the balance is fetched per barcode using the storage
        /// bin rather than branch and location. That lookup passes the barcode, rates, MRP, expiry
        /// date as yyyy-MM-dd, margin, discount, colour and size from this row. Every other case
        /// falls back to GetBalanceByBranchAndLocation.
        /// </summary>
        public decimal GetBarcodeProductBalanceByBranchAndLocation(long branchId, long locationId, long storageBinId, CommonMstData givenProduct)
        {
            if (LoginUserOptions.EnableRMA)
            {
                if (IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.EANCode)) || IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.ColorSize)) || IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.ColorStyleSize)))
                {
                    return _mph.GetBarcodeProductMstBalanceDataByGivenId(givenProduct.Id, storageBinId, Barcode,
                        PRate, SalesRate, MRP, ExpiryDate.ToString("yyyy-MM-dd"), MarginPercentage, SaleDiscPercentage, Color.Id,
                        Size.Id, 0, string.Empty, 0);
                }
            }

            return GetBalanceByBranchAndLocation(branchId, locationId, storageBinId, givenProduct);
        }

        /// <summary>
        /// Returns 0 unless both the product id and the storage bin id are positive and the
        /// product's balance rows include one for the same branch, location and storage bin. When
        /// several rows match, the first one's Balance is returned.
        /// </summary>
        public decimal GetBalanceByBranchAndLocation(long branchId, long locationId, long storageBinId, CommonMstData givenProduct)
        {
            if (givenProduct.Id > 0 && storageBinId > 0)
            {
                var balanceDataSource = _mph.GetProductMstBalanceDataByGivenId(givenProduct.Id);
                if (balanceDataSource != null && balanceDataSource.Count > 0)
                {
                    var firstFilteredSource = (from x in balanceDataSource
                                               where x.BranchId.Equals(branchId) && x.LocationId.Equals(locationId)
                                               && x.StorageBinId.Equals(storageBinId)
                                               select x).ToList();

                    if (firstFilteredSource != null && firstFilteredSource.Count > 0)
                    {
                        return firstFilteredSource[0].Balance;
                    }
                }
            }
            return 0;
        }
        #endregion
    }
}
