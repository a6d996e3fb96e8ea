/*
 * Holds one line item of a retail stock transfer and keeps its derived values current while a
 * bound view edits it. Each property setter stores its value and calls FirePropertyChanges, which
 * raises PropertyChanged and then runs a calculation cascade for certain property names. Setting
 * Product pulls master data through MasterPropertiesHelper, including stock balance, attributes,
 * unit and price-list rates. Setting Unit resolves the conversion factor. Setting Qty or Rate
 * recomputes base quantity, gross, weight and MRP amount, then asks the owning view model to
 * refresh its footer. Header values such as branch, location, storage bin, price list, date and
 * exchange rate are read from the view model's _headerData.
 */
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using TalleTor.LandevelEnums;

namespace PrivoLia
{
    public class RetailStockTransferBodyData:System.ComponentModel.INotifyPropertyChanged
    {

        private decimal qty = decimal.Zero;
        /// <summary>
        /// Conversion factor from the selected Unit to the base unit. It is set by the Unit branch
        /// of FirePropertyChanges: 1 when the selected unit is the base unit, otherwise the
        /// matching alternative unit's factor.
        /// </summary>
        private decimal cf = decimal.Zero;
        /// <summary>
        /// Quantity expressed in the base unit, equal to qty times cf. The CF, Qty and Rate
        /// branches recompute it; it is not meant to be typed in directly.
        /// </summary>
        private decimal qtyInBase = decimal.Zero;
        private decimal mrp = decimal.Zero;
        private decimal mrpAmount = decimal.Zero;
        private decimal rate = decimal.Zero;
        private decimal gross = decimal.Zero;

        private string lineInfo = string.Empty;
        private string imagePath = string.Empty;

        private CommonMstData product = new CommonMstData();
        private string description = string.Empty;
        private decimal balance = decimal.Zero;

        private CommonMstData color = new CommonMstData();
        private CommonMstData size = new CommonMstData();

        private CommonMstData baseUnit = new CommonMstData();
        private CommonMstData unit = new CommonMstData();

        private CommonMstData executive = new CommonMstData();

        private string productGroup = string.Empty;
        private string productBrand = string.Empty;
        private string productCategory = string.Empty;
        private string productSubCategory = string.Empty;
        private string productType = string.Empty;
        private string productSubType = string.Empty;
        private string productStyle = string.Empty;
        private string productVariant = string.Empty;

        private CommonMstData storageBin = new CommonMstData();
        private CommonMstData toStorageBin = new CommonMstData();

        private decimal unitWeight = decimal.Zero;

        private decimal totalWeight = decimal.Zero;

        /// <summary>
        /// Starts as the moment the row object was created; it is not taken from the header date
        /// used for rate lookup.
        /// </summary>
        private DateTime date = DateTime.Now;

        private DateTime refBillDate = DateTime.Now;

        private CommonMstData voucherType = new CommonMstData();

        private string lrNo = string.Empty;

        private DateTime lrDate = DateTime.Now;

        private string broker = string.Empty;

        private string waybill = string.Empty;

        private string vehicle = string.Empty;

        private string driver = string.Empty;

        private string remarks = string.Empty;

        private CommonMstData party = new CommonMstData();

        private CommonMstData agent = new CommonMstData();

        private CommonMstData transporter = new CommonMstData();

        private string refBillNo = string.Empty;

        private DateTime dueDate = DateTime.Now;

        private string narration1 = string.Empty;

        private CommonMstData brand = new CommonMstData();
        private CommonMstData category = new CommonMstData();
        private CommonMstData subCategory = new CommonMstData();

        private string consignmentNo = string.Empty;

        private string partNo2 = string.Empty;

        private decimal pRate = decimal.Zero;
        private decimal ratioWithVAT = decimal.Zero;
        private decimal ratioWithoutVAT = decimal.Zero;

        private decimal salesRate = decimal.Zero;

        private bool isNonInventory = false;
        private long isSerialNoProduct = 0L;

        private decimal exchangeRate = decimal.Zero;
        private CommonMstData currency = new CommonMstData();

        /// <summary>
        /// Defaults to the session's shared default date rather than DateTime.Now, unlike the other
        /// date fields here.
        /// </summary>
        private DateTime expiryDate = LoginUserSession._defaultDate;

        private string toolTip = string.Empty;
        /// <summary>
        /// This amount is added to Balance when a product is picked while the header storage bin
        /// equals the header's EditBinId.
        /// </summary>
        private decimal pendingRaisedQty = decimal.Zero;


        private CommonMstData type = new CommonMstData();
        private CommonMstData subType = new CommonMstData();
        private CommonMstData varient = new CommonMstData();
        private CommonMstData style = new CommonMstData();

        private string styleNo = string.Empty;
        private string hSN = string.Empty;

        private decimal discRate = decimal.Zero;
        private decimal addlCommRate = decimal.Zero;
        private decimal grossInCC = decimal.Zero;

        /// <summary>
        /// Owning view model. The Product, Qty and Rate branches read its _headerData and call its
        /// UpdateFooterData, so it must be set before those properties change.
        /// </summary>
        private RetailStockTransferViewModel _viewModel;
        /// <summary>
        /// Master-data lookup helper, created once per row and used for every product, unit, rate,
        /// attribute, photo and balance query below.
        /// </summary>
        private MasterPropertiesHelper _mph;
        /// <summary>
        /// The event starts with an empty handler, so the null check in FirePropertyChanges passes
        /// and the calculation cascade runs even when no view has subscribed.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged = (c, g) => { };
        /// <summary>
        /// Filled from the base-unit master data each time Product is set, so a manual value is
        /// overwritten on the next product change.
        /// </summary>
        public string HSN
        {
            get { return hSN; }
            set
            {

                hSN = value;

                FirePropertyChanges("HSN");

            }
        }

        public string StyleNo
        {
            get { return styleNo; }
            set
            {

                styleNo = value;

                FirePropertyChanges("StyleNo");

            }

        }

        public CommonMstData Type
        {
            get { return type; }
            set
            {

                type = value;

                FirePropertyChanges("Type");

            }

        }

        public CommonMstData Varient
        {
            get { return varient; }
            set
            {

                varient = value;

                FirePropertyChanges("Varient");

            }

        }

        public CommonMstData Style
        {
            get { return style; }
            set
            {

                style = value;

                FirePropertyChanges("Style");

            }

        }

        public CommonMstData SubType
        {
            get { return subType; }
            set
            {

                subType = value;

                FirePropertyChanges("SubType");

            }

        }

        /// <summary>
        /// Only read when a product is chosen and the header storage bin equals EditBinId; in that
        /// case it is added to the looked-up stock Balance.
        /// </summary>
        public decimal PendingRaisedQty
        {
            get { return pendingRaisedQty; }
            set
            {

                pendingRaisedQty = value;

                FirePropertyChanges("PendingRaisedQty");

            }

        }

        public string ToolTip
        {
            get { return toolTip; }
            set
            {

                toolTip = value;

                FirePropertyChanges("ToolTip");

            }

        }

        /// <summary>
        /// The string views of this date below are read-only and are not re-notified when
        /// ExpiryDate changes, because this setter raises only "ExpiryDate".
        /// </summary>
        public DateTime ExpiryDate
        {
            get { return expiryDate; }
            set
            {

                expiryDate = value;

                FirePropertyChanges("ExpiryDate");

            }

        }

        /// <summary>
        /// Produces the same yyyy-MM-dd text as ExpiryDateAsyyyyMMdd.
        /// </summary>
        public string ExpiryDateAsString
        {
            get
            {
                return this.expiryDate.ToString("yyyy-MM-dd");
            }
        }

        public string ExpiryDateAsddMMyyyy
        {
            get
            {
                return this.expiryDate.ToString("dd-MM-yyyy");
            }
        }

        public string ExpiryDateAsMMddyyyy
        {
            get
            {
                return this.expiryDate.ToString("MM-dd-yyyy");
            }
        }

        public string ExpiryDateAsyyyyMMdd
        {
            get
            {
                return this.expiryDate.ToString("yyyy-MM-dd");
            }
        }

        /// <summary>
        /// GrossInCC is computed from the header's exchange rate, not from this row-level value.
        /// </summary>
        public decimal ExchangeRate
        {
            get { return exchangeRate; }
            set
            {

                exchangeRate = value;

                FirePropertyChanges("ExchangeRate");

            }
        }

        public CommonMstData Currency
        {
            get { return currency; }
            set
            {

                currency = value;

                FirePropertyChanges("Currency");

            }
        }

        public bool IsNonInventory
        {
            get { return isNonInventory; }
            set
            {

                isNonInventory = value;

                FirePropertyChanges("IsNonInventory");

            }
        }

        /// <summary>
        /// Holds a barcode type code copied from base-unit data when Product is set.
        /// GetBarcodeProductBalanceByBranchAndLocation compares it against the BarcodeTypeId
        /// values.
        /// </summary>
        public long IsSerialNoProduct
        {
            get { return isSerialNoProduct; }
            set
            {

                isSerialNoProduct = value;

                FirePropertyChanges("IsSerialNoProduct");

            }
        }

        public CommonMstData Brand
        {
            get { return brand; }
            set
            {

                brand = value;

                FirePropertyChanges("Brand");

            }
        }

        public CommonMstData Category
        {
            get { return category; }
            set
            {

                category = value;

                FirePropertyChanges("Category");

            }
        }


        public CommonMstData SubCategory
        {
            get { return subCategory; }
            set
            {

                subCategory = value;

                FirePropertyChanges("SubCategory");

            }
        }

        public string ConsignmentNo
        {
            get { return consignmentNo; }
            set
            {

                consignmentNo = value;

                FirePropertyChanges("ConsignmentNo");

            }
        }

        public string PartNo2
        {
            get { return partNo2; }
            set
            {

                partNo2 = value;

                FirePropertyChanges("PartNo2");

            }
        }

        public decimal SalesRate
        {
            get { return salesRate; }
            set
            {

                salesRate = value;

                FirePropertyChanges("SalesRate");

            }
        }

        public decimal DiscRate
        {
            get { return discRate; }
            set
            {

                discRate = value;

                FirePropertyChanges("DiscRate");

            }
        }

        public decimal AddlCommRate
        {
            get { return addlCommRate; }
            set
            {

                addlCommRate = value;

                FirePropertyChanges("AddlCommRate");

            }
        }

        public decimal RatioWithoutVAT
        {
            get { return ratioWithoutVAT; }
            set
            {

                ratioWithoutVAT = value;

                FirePropertyChanges("RatioWithoutVAT");

            }
        }
        public decimal RatioWithVAT
        {
            get { return ratioWithVAT; }
            set
            {

                ratioWithVAT = value;

                FirePropertyChanges("RatioWithVAT");

            }
        }
        public decimal PRate
        {
            get { return pRate; }
            set
            {

                pRate = value;

                FirePropertyChanges("PRate");

            }
        }

        /// <summary>
        /// Unlike the other settable properties here, this setter raises no PropertyChanged, so a
        /// binding will not see changes made from code.
        /// </summary>
        public string Narration1
        {
            get
            {
                return narration1;
            }
            set
            {
                narration1 = value;
            }
        }


        public DateTime DueDate
        {
            get
            {
                return dueDate;
            }
            set
            {
                dueDate = value;
                FirePropertyChanges("DueDate");

            }
        }

        public string Remarks
        {
            get
            {
                return remarks;
            }
            set
            {
                remarks = value;
                FirePropertyChanges("Remarks");

            }
        }

        public string Driver
        {
            get
            {
                return driver;
            }
            set
            {
                driver = value;
                FirePropertyChanges("Driver");
            }
        }

        public string Vehicle
        {
            get
            {
                return vehicle;
            }
            set
            {
                vehicle = value;
                FirePropertyChanges("Vehicle");
            }
        }

        public string Waybill
        {
            get
            {
                return waybill;
            }
            set
            {
                waybill = value;
                FirePropertyChanges("Waybill");
            }
        }

        public string Broker
        {
            get
            {
                return broker;
            }
            set
            {

                broker = value;

                FirePropertyChanges("Broker");

            }
        }

        public DateTime LRDate
        {
            get
            {
                return lrDate;
            }
            set
            {
                lrDate = value;

                FirePropertyChanges("LRDate");

            }
        }

        public string LRNo
        {
            get
            {
                return lrNo;
            }
            set
            {
                lrNo = value;

                FirePropertyChanges("LRNo");

            }
        }

        public CommonMstData VoucherType
        {
            get
            {
                return voucherType;
            }
            set
            {
                voucherType = value;

                FirePropertyChanges("VoucherType");

            }

        }

        public DateTime Date
        {
            get
            {
                return date;
            }
            set
            {

                date = value;

                FirePropertyChanges("Date");

            }
        }

        /// <summary>
        /// Read-only projection of Date; it is not re-notified when Date changes.
        /// </summary>
        public string DateAsString
        {
            get
            {
                return this.date.ToString("yyyy-MM-dd");
            }
        }

        public DateTime RefBillDate
        {
            get
            {
                return refBillDate;
            }
            set
            {

                refBillDate = value;

                FirePropertyChanges("RefBillDate");

            }
        }

        /// <summary>
        /// Read-only projection of RefBillDate; its setter raises only "RefBillDate".
        /// </summary>
        public string RefBillDateAsString
        {
            get
            {
                return this.refBillDate.ToString("yyyy-MM-dd");
            }
        }

        public string RefBillNo
        {
            get
            {
                return refBillNo;
            }
            set
            {
                refBillNo = value;

                FirePropertyChanges("RefBillNo");

            }
        }

        public CommonMstData Party
        {
            get
            {
                return party;
            }
            set
            {
                party = value;   

                FirePropertyChanges("Party");
            }

        }

        public CommonMstData Agent
        {
            get
            {
                return agent;
            }
            set
            {
                agent = value;

                FirePropertyChanges("Agent");
            }

        }

        public CommonMstData Transporter
        {
            get
            {
                return transporter;
            }
            set
            {
                transporter = value;

                FirePropertyChanges("Transporter");
            }
        }

        public decimal UnitWeight
        {
            get
            {
                return unitWeight;
            }
            set
            {
                unitWeight = value;

                FirePropertyChanges("UnitWeight");
            }
        }

        /// <summary>
        /// Recomputed as QtyInBase times UnitWeight only in the Qty/Rate branch. A CF change alone
        /// updates QtyInBase but leaves this value stale until Qty or Rate is set again.
        /// </summary>
        public decimal TotalWeight
        {
            get
            {
                return totalWeight;
            }
            set
            {
                totalWeight = value;

                FirePropertyChanges("TotalWeight");
            }
        }

        /// <summary>
        /// Plain auto-property with no change notification.
        /// </summary>
        public int RNo { get; set; }

        public CommonMstData StorageBin
        {
            get
            {
                return storageBin;
            }
            set
            {
                storageBin = value;

                FirePropertyChanges("StorageBin");
            }
        }

        public CommonMstData ToStorageBin
        {
            get
            {
                return toStorageBin;
            }
            set
            {
                toStorageBin = value;

                FirePropertyChanges("ToStorageBin");
            }
        }

        /// <summary>
        /// Gross converted with the header's ExchangeRate. For example, gross 37.50 at an exchange
        /// rate of 2 gives 75.00.
        /// </summary>
        public decimal GrossInCC
        {
            get
            {
                return grossInCC;
            }
            set
            {
                grossInCC = value;

                FirePropertyChanges("GrossInCC");
            }
        }

        /// <summary>
        /// Assigning a product starts the largest cascade in FirePropertyChanges. That cascade sets
        /// description, HSN, weight, balance, image, attributes, unit and rates, and through Rate
        /// it also updates the footer.
        /// </summary>
        public CommonMstData Product
        {
            get
            {
                return product;
            }
            set
            {
                product = value;   

                FirePropertyChanges("Product");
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

                FirePropertyChanges("Description");
            }
        }

        /// <summary>
        /// Set from the stored stock balance when Product changes; it is not recomputed when Qty
        /// changes.
        /// </summary>
        public decimal Balance
        {
            get
            {
                return balance;
            }
            set
            {
                balance = value;

                FirePropertyChanges("Balance");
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

                FirePropertyChanges("Color");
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
                size = value;

                FirePropertyChanges("Size");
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

                FirePropertyChanges("BaseUnit");
            }
        }

        /// <summary>
        /// Setting a unit resolves CF from the product's master data and reloads MRP and Rate for
        /// that unit, so Product should be set first.
        /// </summary>
        public CommonMstData Unit
        {
            get
            {
                return unit;
            }
            set
            {
                unit = value;

                FirePropertyChanges("Unit");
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

                FirePropertyChanges("Executive");
            }
        }

        /// <summary>
        /// Setting CF only recomputes QtyInBase. Gross, TotalWeight and the footer are left
        /// unchanged.
        /// </summary>
        public decimal CF
        {
            get
            {
                return cf;
            }
            set
            {
                cf = value;

                FirePropertyChanges("CF");
            }
        }

        /// <summary>
        /// Every set, even to the same value, recomputes the whole Qty/Rate branch and calls the
        /// view model's UpdateFooterData.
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

                FirePropertyChanges("Qty");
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

                FirePropertyChanges("QtyInBase");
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

                FirePropertyChanges("MRP");
            }
        }

        public decimal MRPAmount
        {
            get
            {
                return mrpAmount;
            }
            set
            {
                mrpAmount = value;

                FirePropertyChanges("MRPAmount");
            }
        }

        /// <summary>
        /// Also set by SetRateMRPAndDiscRateByChangeOfProductOrUnit, so a product or unit change
        /// recomputes the row totals through this setter.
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

                FirePropertyChanges("Rate");
            }
        }

        /// <summary>
        /// Set from qty times rate in the Qty/Rate branch. "Gross" has no calculation branch of its
        /// own, so setting it does not recurse.
        /// </summary>
        public decimal Gross
        {
            get
            {
                return gross;
            }
            set
            {
                gross = value;

                FirePropertyChanges("Gross");           
            }
        }

        /// <summary>
        /// Passed as the per-line key to the serial-barcode balance lookup in
        /// GetBarcodeProductBalanceByBranchAndLocation.
        /// </summary>
        public string LineInfo
        {
            get
            {
                return lineInfo;
            }
            set
            {
                lineInfo = value;

                FirePropertyChanges("LineInfo");
            }
        }

        public string ImagePath
        {
            get
            {
                return imagePath;
            }
            set
            {
                imagePath = value;

                FirePropertyChanges("ImagePath");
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

                FirePropertyChanges("ProductGroup");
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

                FirePropertyChanges("ProductBrand");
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

                FirePropertyChanges("ProductCategory");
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

                FirePropertyChanges("ProductSubCategory");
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

                FirePropertyChanges("ProductType");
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

                FirePropertyChanges("ProductSubType");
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

                FirePropertyChanges("ProductStyle");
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

                FirePropertyChanges("ProductVariant");
            }
        }

        public RetailStockTransferBodyData(RetailStockTransferViewModel viewModel)
        {
            // The view model is stored, not checked. A null one only fails later, when Product,
            // Qty or Rate reaches a branch that reads _headerData.
            _viewModel = viewModel;
            _mph = new MasterPropertiesHelper();
        }
        /// <summary>
        /// Raises PropertyChanged first and then runs the matching calculation branch. Setters
        /// inside a branch call back into this method, so one assignment can cascade: Product sets
        /// Unit, Unit sets CF and then Rate, and Rate recomputes the totals. No setter compares old
        /// and new values, so each assignment re-runs its branch.
        /// </summary>
        public void FirePropertyChanges(string propertyName)
        {
            if (PropertyChanged != null)
            {
                // A null or empty name raises nothing and skips all calculations.
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));

                    #region CALCULATION

                    if (propertyName.Equals("Product"))
                    {
                        // A null product is replaced with an empty CommonMstData. That nested
                        // assignment re-enters this method and runs the whole Product branch once
                        // for the empty product before this outer call continues.
                        if (Product == null)
                        {
                            Product = new CommonMstData();
                        }
                        // Both lookups are keyed by the product Id; the base-unit record supplies
                        // HSN, weight, inventory flags and the base unit.
                        ItemPreferencesData itempref = _mph.GetMstPreferencesDataByGivenId(Product.Id);
                        MstBaseUnitData bsu = _mph.GetMstBaseUnitDataByGivenId(Product.Id);
                        if (Product != null)
                        {
                            this.Description = product.Description;
                            this.HSN = bsu.HSN;
                            this.UnitWeight = bsu.Weight;
                            // Assigns the field directly, so no IsNonInventory notification is
                            // raised here.
                            this.isNonInventory = Convert.ToBoolean(bsu.IsNonInventory);
                            this.IsSerialNoProduct = bsu.IsSerialNoProduct;
                            // The header bin is compared with EditBinId to decide whether
                            // PendingRaisedQty is added. For example, a stored balance of 40 with
                            // PendingRaisedQty 5 gives Balance 45 when the bins match, and 40
                            // otherwise.
                            if (this._viewModel._headerData.StorageBin.Id == this._viewModel._headerData.EditBinId)
                                this.Balance = GetBalanceByBranchAndLocation(this._viewModel._headerData.Branch.Id, this._viewModel._headerData.Location.Id, this._viewModel._headerData.StorageBin.Id, this.Product.Id) + this.pendingRaisedQty;
                            else
                                this.Balance = GetBalanceByBranchAndLocation(this._viewModel._headerData.Branch.Id, this._viewModel._headerData.Location.Id, this._viewModel._headerData.StorageBin.Id, this.Product.Id);
                            this.ImagePath = _mph.GetMstPhotoDataByGivenId(Product.Id);
                            // Fills the Product* text properties; none of them has a calculation
                            // branch, so this triggers no further cascade.
                            SetProductAttributes();
                            // The item's sales unit is preferred when it has a positive Id;
                            // otherwise the base unit is used. Setting Unit here runs the Unit
                            // branch, which resolves CF and loads rates for that unit.
                            if (itempref.SalesUnit.Id > 0)
                            {
                                this.Unit = itempref.SalesUnit;
                            }
                            else
                            {
                                this.Unit = bsu.BaseUnit;
                            }
                            // Rates were already loaded by the Unit branch just above; this call
                            // repeats that lookup for the same product and unit.
                            SetRateMRPAndDiscRateByChangeOfProductOrUnit();
                        }
                        // BaseUnit is set after Unit, but the CF lookup reads the base unit from
                        // master data, not from this property, so the order does not affect CF.
                        this.BaseUnit = bsu.BaseUnit;
                    }
                    else if (propertyName.Equals("Color"))
                    {
                        // Assigning null to this or any similar CommonMstData property below swaps
                        // in an empty object. The nested setter raises a second notification, so
                        // bindings end up holding a non-null value.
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
                    else if (propertyName == "VoucherType")
                    {
                        if (VoucherType == null)
                        {
                            VoucherType = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("Party"))
                    {
                        if (Party == null)
                        {
                            Party = new CommonMstData();
                        }
                    }

                    else if (propertyName == "Agent")
                    {
                        if (Agent == null)
                        {
                            Agent = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Transporter")
                    {
                        if (Transporter == null)
                        {
                            Transporter = new CommonMstData();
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
                    else if (propertyName.Equals("Varient"))
                    {
                        if (Varient == null)
                        {
                            Varient = new CommonMstData();
                        }
                    }

                    else if (propertyName.Equals("Unit"))
                    {
                        // A null unit is replaced by an empty one; the nested call resolves CF
                        // against that empty unit before this outer call loads rates.
                        if (Unit == null)
                        {
                            Unit = new CommonMstData();
                        }
                        else if (Unit != null)
                        {
                            MstBaseUnitData baseUnitDataByGivenId = _mph.GetMstBaseUnitDataByGivenId(Product.Id);
                            // The product's base unit is read again from master data. For example,
                            // if the base unit is PCS and PCS is selected, CF becomes 1.
                            if (Unit.Id == baseUnitDataByGivenId.BaseUnit.Id)
                            {
                                CF = 1;
                            }
                            else
                            {
                                // Alternative units are scanned in list order and the first one
                                // whose unit Id matches sets CF, for example BOX with factor 12.
                                // If none matches, CF keeps its previous value.
                                List<ItemAlternativeUnitsData> mstAlternativeUnitsData = _mph.GetMstAlternativeUnitsDataListByGivenId(Product.Id);
                                foreach (ItemAlternativeUnitsData data in mstAlternativeUnitsData)
                                {
                                    if (data.AlternativeUnit.Id == unit.Id)
                                    {
                                        this.CF = data.ConversionFactor;
                                        break;
                                    }
                                }
                            }
                        }
                        // Runs even when the unit was just replaced by an empty one, which usually
                        // leaves MRP and Rate at zero because no rate row matches.
                        SetRateMRPAndDiscRateByChangeOfProductOrUnit();
                    }
                    else if (propertyName.Equals("CF"))
                    {
                        // Only QtyInBase follows a CF change. For example, qty 3 with cf 12 gives
                        // 36.
                        this.QtyInBase = this.qty * this.cf;
                    }
                    else if (propertyName.Equals("Qty") || propertyName.Equals("Rate"))
                    {
                        // Order matters because each line reads fields set by the lines above it.
                        // With qty 3, cf 6, rate 12.50, exchange rate 2, unit weight 0.2 and mrp
                        // 15, this gives QtyInBase 18, Gross 37.50, GrossInCC 75.00, TotalWeight
                        // 3.6 and MRPAmount 45.
                        this.QtyInBase = this.qty * this.cf;
                        this.Gross = this.qty * this.rate;
                        // Reads the gross field just updated on the previous line, and the
                        // header's exchange rate rather than the row's own ExchangeRate.
                        this.GrossInCC = this.gross * this._viewModel._headerData.ExchangeRate;
                        // Uses qtyInBase, not qty, so weight is per base unit.
                        this.TotalWeight = this.qtyInBase * this.unitWeight;
                        this.MRPAmount = this.qty * this.mrp;
                        // Called after all row totals are updated so the footer sums see the new
                        // values.
                        this._viewModel.UpdateFooterData();
                    }
                    else if (propertyName == "MRP")
                    {
                        // MRPAmount uses the qty held at the moment MRP is set. The Qty branch
                        // recomputes it as well.
                        this.MRPAmount = this.qty * this.mrp;
                    }
                    else if (propertyName == "Executive")
                    {
                        if (Executive == null)
                        {
                            Executive = new CommonMstData();
                        }
                    }
                    else if (propertyName == "BaseUnit")
                    {
                        if (BaseUnit == null)
                        {
                            BaseUnit = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("Currency"))
                    {
                        if (Currency == null)
                        {
                            Currency = new CommonMstData();
                        }
                    }
                    #endregion
                }
            }
        }

        /// <summary>
        /// Returns the stored balance for one product in one branch, location and bin. Zero is
        /// returned when the product or bin Id is not positive, when the product has no balance
        /// rows, or when no row matches all three Ids.
        /// </summary>
        public decimal GetBalanceByBranchAndLocation( long branchId, long locationId, long storageBinId, long givenProductId)
        {
            // Only the product and bin Ids must be positive; branch and location Ids are matched
            // as given, including zero.
            if (givenProductId > 0 && storageBinId > 0 )
            {
                List<ItemBalanceData> balanceData = _mph.GetProductMstBalanceDataByGivenId(givenProductId);
                if (balanceData != null && balanceData.Count > 0)
                {
                    // Rows must match branch, location and storage bin together. For example, the
                    // same product in bin 7 of another location is ignored.
                    List<ItemBalanceData> balanceList = balanceData.Where(x => x.BranchId.Equals(branchId) && x.LocationId.Equals(locationId) && x.StorageBinId.Equals(storageBinId)).ToList();
                    if (balanceList != null && balanceList.Count > 0)
                    {
                        // When several rows match, only the first one in list order is used; the
                        // values are not summed.
                        return balanceList[0].Balance;
                    }
                }
                else
                    return decimal.Zero;
            }
            // Reached when balance rows exist but none matches the branch, location and bin.
            return 0.0m;
        }

        /// <summary>
        /// Loads MRP and Rate for the current product and unit from the header's price list, as of
        /// the header date. Zero is written to both whenever no rate applies. Because the setters
        /// are used, Rate recomputes gross, weight and footer, and MRP updates MRPAmount.
        /// </summary>
        public void SetRateMRPAndDiscRateByChangeOfProductOrUnit()
        {
            // The header date and price list come from the owning view model, so the rate follows
            // the voucher header rather than this row's own Date.
            DateTime headerDate = _viewModel._headerData.Date;
            long headerPriceListId = _viewModel._headerData.PriceList.Id;
            // A price list Id of zero or below means no price list is chosen, and both values are
            // cleared.
            if (headerPriceListId > 0)
            {
                List<ItemRatesData> itemRatesData = new List<ItemRatesData>();
                itemRatesData = _mph.GetMstRatesDataByGivenId(this.Product.Id);
                if (itemRatesData.Count > 0)
                {
                    // Sorting newest first before filtering keeps that order, so the first
                    // remaining row is the latest rate already in effect. For example, rows
                    // effective on day 10 and day 40 with a header date of day 25 leave only the
                    // day 10 row. Rows must also match the price list and the current unit.
                    var ratesDataList = itemRatesData.OrderByDescending(rd => rd.EffectiveFrom).Where(rd => rd.EffectiveFrom <= headerDate)
                    .Where(rd => rd.PriceList.Id.Equals(headerPriceListId)).Where(rd => rd.Unit.Id.Equals(this.unit.Id));
                    List<ItemRatesData> ratesData = ratesDataList.ToList();
                    if (ratesData.Count > 0)
                    {
                        // MRP is set before Rate, so the totals recomputed by the Rate setter
                        // already use the new MRP.
                        this.MRP = ratesData[0].MRP;
                        this.Rate = ratesData[0].Rate;
                    }
                    else
                    {
                        // No rate matches the date, price list and unit, so both values are
                        // cleared. The Rate setter then recomputes gross and the other totals from
                        // zero.
                        this.MRP = 0.0m;
                        this.Rate = 0.0m;
                    }
                }
                else
                {
                    this.MRP = 0.0m;
                    this.Rate = 0.0m;
                }
            }
            else
            {
                this.MRP = 0.0m;
                this.Rate = 0.0m;
            }
        }

        /// <summary>
        /// Copies display names onto the row's Product* text properties. The group name comes from
        /// the product object itself; the other names come from the attribute master record.
        /// </summary>
        private void SetProductAttributes()
        {
            ItemAttributesData itemAttributes = _mph.GetMstAttributesDataByGivenId(this.Product.Id);
            this.ProductGroup = this.product.Group.Name;
            this.ProductBrand = itemAttributes.Brand.Name;
            this.ProductCategory = itemAttributes.Category.Name;
            this.ProductSubCategory = itemAttributes.SubCategory.Name;
            this.ProductType = itemAttributes.Type.Name;
            this.ProductSubType = itemAttributes.SubType.Name;
            this.ProductStyle = itemAttributes.Style.Name;
            this.ProductVariant = itemAttributes.Variant.Name;
        }

        public decimal GetBarcodeProductBalanceByBranchAndLocation(long branchId, long locationId, long storageBinId, CommonMstData givenProduct)
        {
            // IsSerialNoProduct is compared with three BarcodeTypeId codes: Serial, SerialVariant
            // and SVcompound. Any of them routes the lookup to the barcode balance keyed by
            // product, bin and LineInfo.
            if (this.IsSerialNoProduct.Equals((long)Convert.ToInt32(BarcodeTypeId.Serial)) || this.IsSerialNoProduct.Equals((long)Convert.ToInt32(BarcodeTypeId.SerialVariant)) || this.IsSerialNoProduct.Equals((long)Convert.ToInt32(BarcodeTypeId.SVcompound)))
            {
                // Branch and location are not passed on this path; the balance depends only on
                // product, storage bin and this row's LineInfo.
                return _mph.GetBarcodeProductMstBalanceDataByGivenIdForRetail(givenProduct.Id, storageBinId, this.LineInfo);
            }
            else
                return this.GetBalanceByBranchAndLocation(branchId,locationId,storageBinId,givenProduct.Id);
        }
    }
}
