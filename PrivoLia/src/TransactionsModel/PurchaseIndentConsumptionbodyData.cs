/*
 * Holds one row of a purchase indent consumption entry (PurchaseIndentConsumptionbodyData) and the
 * entry's totals (PurchaseIndentConsumptionFooterData), both raising change notifications. Each
 * body property setter stores its value and calls FirePropertyChanged. That method raises
 * PropertyChanged first and then runs follow-up work keyed on the property name. Choosing a
 * Product pulls master data through MasterPropertiesHelper, fills descriptive fields and picks a
 * unit. The unit sets CF, CF and Qty derive QtyInBase and TotalWeight, and the view model's
 * UpdateFooterData is called. Product and ProductAlias keep each other in step, using the
 * isProduct and isProductAlias flags to stop endless re-entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalleTor.Constants;
using System.ComponentModel;
using TalleTor.DataModel;
using TalleTor.Helpers;
using TalleTor.LandevelEnums;

namespace PrivoLia.TransactionsModel
{
    /// <summary>
    /// One editable row of the entry. It is bound through INotifyPropertyChanged and reads the
    /// owning view model for the header branch, the product and alias lists, the batch barcode
    /// check and the footer refresh.
    /// </summary>
    public class PurchaseIndentConsumptionbodyData : INotifyPropertyChanged
    {
        /// <summary>
        /// Owning view model, set in the constructor. The row reads _headerData.Branch,
        /// ProductList, ProductAliasList and bvh from it, and calls UpdateFooterData after
        /// quantity-related changes.
        /// </summary>
        public PurchaseIndentConsumptionViewModel _viewModel;
        /// <summary>
        /// Master-data lookups keyed by product id: base unit, preferences, attributes, photo,
        /// alternative units and balances.
        /// </summary>
        MasterPropertiesHelper _mph;
        /// <summary>
        /// Used only for alias lookups and for matching looked-up records against the view model's
        /// lists.
        /// </summary>
        ListHelper lh;

        /// <summary>
        /// Starts as an empty CommonMstData rather than null. The Product branch of
        /// FirePropertyChanged also swaps a null back to an empty object, so code reading
        /// Product.Id does not meet null after that branch has run.
        /// </summary>
        private CommonMstData product = new CommonMstData();
        private CommonMstData productAlias = new CommonMstData();
        private string code = string.Empty;
        private string description = string.Empty;
        private string hSN = string.Empty;
        private decimal qty = 0;
        private decimal balance = 0;
        private string productGroup = string.Empty;
        private decimal unitWeight = 0;
        private string consignmentNo = string.Empty;
        private CommonMstData brand = new CommonMstData();
        private CommonMstData category = new CommonMstData();
        private CommonMstData subCategory = new CommonMstData();
        private CommonMstData type = new CommonMstData();
        private CommonMstData subType = new CommonMstData();
        private CommonMstData style = new CommonMstData();
        private CommonMstData variant = new CommonMstData();

        private string productBrand = string.Empty;
        private string productCategory = string.Empty;
        private string productSubCategory = string.Empty;
        private string productType = string.Empty;
        private string productSubType = string.Empty;
        private string productStyle = string.Empty;
        private string productVariant = string.Empty;
        private string partNo2 = string.Empty;

        private CommonMstData color = new CommonMstData();
        private CommonMstData size = new CommonMstData();
        private CommonMstData unit = new CommonMstData();
        private decimal cF = 0;
        private decimal qtyInBase = 0;
        private decimal totalWeight = 0;
        private string lineInfo = string.Empty;
        private string narration1 = string.Empty;
        /// <summary>
        /// Plain auto-property, so changing RNo raises no notification and triggers no follow-up
        /// work.
        /// </summary>
        public int RNo { get; set; }
        private string errorLabel = string.Empty;
        private CommonMstData branch = new CommonMstData();
        private CommonMstData agent = new CommonMstData();
        private CommonMstData transporter = new CommonMstData();
        private CommonMstData voucherType = new CommonMstData();
        private CommonMstData executive = new CommonMstData();
        private CommonMstData costCentre = new CommonMstData();
        private string refBillNo = string.Empty;
        /// <summary>
        /// The date fields default to the moment the row object is built, not to any header date.
        /// </summary>
        private DateTime refBillDate = DateTime.Now;
        private DateTime date = DateTime.Now;
        private DateTime dueDate = DateTime.Now;
        private string remarks = string.Empty;
        private int manualBarcode = 0;
        private int isUnique = 0;
        private string imagePath = string.Empty;
        private bool isNonInventory = false;
        private CommonMstData freeUnit = new CommonMstData();
        private long isSerialNoProduct = 0;
        private decimal totalBalQty = 0;

        private bool isProductAlias = false;
        private bool isProduct = false;
        private decimal freeCF = 0;
        private decimal freeQty = 0;
        private long bodyPendingId = 0;
        private string pendingVNo = string.Empty;
        private string pendingDate = string.Empty;
        private string pendingRefBillNo = string.Empty;
        private string pendingRefBillDate = string.Empty;
        private decimal pendingQty = 0;
        private decimal pendingBalanceQty = 0;
        private DateTime pendingVDate = DateTime.Now;
        private string pendingVDateAsddMMyyyy = string.Empty;
        int pendingTypeId = 0;
        long pendingId = 0;
        private string styleNo = string.Empty;
        /// <summary>
        /// A null assigned through the property is replaced with a new MstType by
        /// FirePropertyChanged.
        /// </summary>
        private MstType productsGroupMstType = new MstType();

        /// <summary>
        /// Assigning a product runs the long "Product" branch of FirePropertyChanged. That branch
        /// fills Code, Description, HSN, UnitWeight, Balance and the attribute names, sets Unit and
        /// FreeUnit, and may resync ProductAlias.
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
                FirePropertyChanged("Product");
            }
        }
        /// <summary>
        /// Assigning an alias (when master alias is enabled) looks up the matching product and
        /// assigns Product. That in turn runs the full product fill.
        /// </summary>
        public CommonMstData ProductAlias
        {
            get
            {
                return productAlias;
            }
            set
            {
                productAlias = value;
                FirePropertyChanged("ProductAlias");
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
        public string HSN
        {
            get
            {
                return hSN;
            }
            set
            {
                hSN = value;
                FirePropertyChanged("HSN");
            }
        }
        /// <summary>
        /// Changing Qty recomputes QtyInBase and TotalWeight and calls the view model's
        /// UpdateFooterData.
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
        /// <summary>
        /// Set from GetBalanceByBranchAndLocation when a product is chosen, using the header's
        /// branch id.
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
                FirePropertyChanged("Balance");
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
        public decimal UnitWeight
        {
            get
            {
                return unitWeight;
            }
            set
            {
                unitWeight = value;
                FirePropertyChanged("UnitWeight");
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
                consignmentNo = value;
                FirePropertyChanged("ConsignmentNo");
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
        public string PartNo2
        {
            get
            {
                return partNo2;
            }
            set
            {
                partNo2 = value;
                FirePropertyChanged("PartNo2");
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
        public CommonMstData Size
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
        /// <summary>
        /// Conversion factor from the chosen Unit to the product's base unit. It is 1 when Unit is
        /// the base unit, otherwise the matching alternative unit's ConversionFactor. Changing it
        /// recomputes QtyInBase and TotalWeight.
        /// </summary>
        public decimal CF
        {
            get
            {
                return cF;
            }
            set
            {
                cF = value;
                FirePropertyChanged("CF");
            }
        }
        /// <summary>
        /// Derived as Qty * CF; only the Qty, CF and FreeCF branches write it.
        /// </summary>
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
        /// <summary>
        /// Derived as QtyInBase * UnitWeight in the Qty and CF branches; changing UnitWeight alone
        /// does not recompute it.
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
                FirePropertyChanged("TotalWeight");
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
        public string ErrorLabel
        {
            get
            {
                return errorLabel;
            }
            set
            {
                errorLabel = value;
                FirePropertyChanged("ErrorLabel");
            }
        }
        public CommonMstData Branch
        {
            get
            {
                return branch;
            }
            set
            {
                branch = value;
                FirePropertyChanged("Branch");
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
                FirePropertyChanged("Agent");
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
                FirePropertyChanged("Transporter");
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
                FirePropertyChanged("VoucherType");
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
        public string RefBillNo
        {
            get
            {
                return refBillNo;
            }
            set
            {
                refBillNo = value;
                FirePropertyChanged("RefBillNo");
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
                FirePropertyChanged("RefBillDate");
            }
        }
        /// <summary>
        /// Same yyyy-MM-dd text as RefBillDateAsyyyyMMdd; neither is a settable value nor raises
        /// its own notification.
        /// </summary>
        public string RefBillDateAsString
        {
            get
            {
                return refBillDate.ToString("yyyy-MM-dd");
            }
        }
        public string RefBillDateAsddMMyyyy
        {
            get
            {
                return refBillDate.ToString("dd-MM-yyyy");
            }
        }
        public string RefBillDateAsMMddyyyy
        {
            get
            {
                return refBillDate.ToString("MM-dd-yyyy");
            }
        }
        /// <summary>
        /// The computed date strings are re-read only when a binding refreshes them, since setting
        /// RefBillDate notifies just "RefBillDate".
        /// </summary>
        public string RefBillDateAsyyyyMMdd
        {
            get
            {
                return refBillDate.ToString("yyyy-MM-dd");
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
                FirePropertyChanged("Date");
            }
        }
        /// <summary>
        /// Fixed yyyy-MM-dd text of Date, so the format does not follow the display culture's date
        /// pattern.
        /// </summary>
        public string DateAsString
        {
            get
            {
                return date.ToString("yyyy-MM-dd");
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
                FirePropertyChanged("DueDate");
            }
        }
        public string DueDateAsString
        {
            get
            {
                return dueDate.ToString("yyyy-MM-dd");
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
                FirePropertyChanged("Remarks");
            }
        }
        /// <summary>
        /// Set by the Product branch when EnableRMA is on: 1 only for the ManualBarcode type,
        /// otherwise 0.
        /// </summary>
        public int ManualBarcode
        {
            get
            {
                return manualBarcode;
            }
            set
            {
                manualBarcode = value;
                FirePropertyChanged("ManualBarcode");
            }
        }
        /// <summary>
        /// Set by the Product branch when EnableRMA is on. It is 1 for ManualBarcodeUnique, and 1
        /// for ManualBarcode only when DoNotAllowDuplicateBarcode is on; otherwise 0.
        /// </summary>
        public int IsUnique
        {
            get
            {
                return isUnique;
            }
            set
            {
                isUnique = value;
                FirePropertyChanged("IsUnique");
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
                FirePropertyChanged("ImagePath");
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
        /// <summary>
        /// The Product branch writes the backing field directly, so a product change updates this
        /// value without raising an IsNonInventory notification.
        /// </summary>
        public bool IsNonInventory
        {
            get
            {
                return isNonInventory;
            }
            set
            {
                isNonInventory = value;
                FirePropertyChanged("IsNonInventory");
            }
        }
        public CommonMstData FreeUnit
        {
            get
            {
                return freeUnit;
            }
            set
            {
                freeUnit = value;
                FirePropertyChanged("FreeUnit");
            }
        }
        /// <summary>
        /// Copied from the product's base-unit data. The same value is compared with BarcodeTypeId
        /// members to set ManualBarcode and IsUnique.
        /// </summary>
        public long IsSerialNoProduct
        {
            get
            {
                return isSerialNoProduct;
            }
            set
            {
                isSerialNoProduct = value;
                FirePropertyChanged("IsSerialNoProduct");
            }
        }
        public decimal TotalBalQty
        {
            get
            {
                return totalBalQty;
            }
            set
            {
                totalBalQty = value;
                FirePropertyChanged("TotalBalQty");
            }
        }
        public bool IsProductAlias
        {
            get
            {
                return isProductAlias;
            }
            set
            {
                isProductAlias = value;
                FirePropertyChanged("IsProductAlias");
            }
        }
        public bool IsProduct
        {
            get
            {
                return isProduct;
            }
            set
            {
                isProduct = value;
                FirePropertyChanged("IsProduct");
            }
        }
        /// <summary>
        /// Conversion factor for FreeUnit, found the same way as CF. Changing it rebuilds QtyInBase
        /// from Qty and CF, not from FreeQty.
        /// </summary>
        public decimal FreeCF
        {
            get
            {
                return freeCF;
            }
            set
            {
                freeCF = value;
                FirePropertyChanged("FreeCF");
            }
        }
        /// <summary>
        /// Plain stored value; no branch derives anything from it.
        /// </summary>
        public decimal FreeQty
        {
            get
            {
                return freeQty;
            }
            set
            {
                freeQty = value;
                FirePropertyChanged("FreeQty");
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
        public int PendingTypeId
        {
            get
            {
                return pendingTypeId;
            }
            set
            {
                pendingTypeId = value;
                FirePropertyChanged("PendingTypeId");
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
        public MstType ProductsGroupMstType
        {
            get
            {
                return productsGroupMstType;
            }
            set
            {
                productsGroupMstType = value;
                FirePropertyChanged("ProductsGroupMstType");
            }
        }

        /// <summary>
        /// Initialised with an empty delegate so invoking the event works with no subscribers.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };

        /// <summary>
        /// Keeps the view model and builds its own helpers. The view model must already expose the
        /// members used later (_headerData, ProductList, ProductAliasList, bvh) before any product
        /// is assigned.
        /// </summary>
        public PurchaseIndentConsumptionbodyData(PurchaseIndentConsumptionViewModel viewModel)
        {
            _viewModel = viewModel;
            _mph = new MasterPropertiesHelper();
            lh = new ListHelper();
        }

        /// <summary>
        /// Raises PropertyChanged and then runs dependent updates for the named property. Many
        /// branches assign other properties, which re-enter this method, so changes cascade. For
        /// example, Product sets Unit, Unit sets CF, and CF updates QtyInBase, TotalWeight and the
        /// footer.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // The notification goes out before the dependent fields are updated, so a
                    // listener reacting to "Qty" still sees the old QtyInBase until the
                    // "QtyInBase" notification follows.
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));



                    // Product chosen: load its master records and fill the row. The lookups run
                    // for whatever Product holds, including an empty object with Id 0.
                    if (propertyName.Equals("Product"))
                    {
                        // Assigning the empty object re-enters this method and runs a full nested
                        // Product pass first. This outer pass then continues with that same empty
                        // object.
                        if (Product == null)
                        {
                            Product = new CommonMstData();
                        }

                        if (Product != null)
                        {
                            // Base-unit master data supplies HSN, weight, the non-inventory flag,
                            // the serial/barcode type and the fallback unit.
                            MstBaseUnitData productData = _mph.GetMstBaseUnitDataByGivenId(Product.Id);
                            // Barcode flags are set only with RMA enabled; otherwise ManualBarcode
                            // and IsUnique keep their previous values.
                            if (LoginUserOptions.EnableRMA)
                            {
                                // A product whose type equals ManualBarcodeUnique gets
                                // ManualBarcode 0 and IsUnique 1.
                                if (productData.IsSerialNoProduct.Equals((long)Convert.ToInt32(BarcodeTypeId.ManualBarcodeUnique)))
                                {
                                    ManualBarcode = 0;
                                    IsUnique = 1;
                                }
                                else if (productData.IsSerialNoProduct.Equals((long)Convert.ToInt32(BarcodeTypeId.ManualBarcode)))
                                {
                                    // Plain ManualBarcode products always get ManualBarcode 1; the
                                    // duplicate-barcode option decides only IsUnique.
                                    if (LoginUserOptions.DoNotAllowDuplicateBarcode)
                                    {
                                        ManualBarcode = 1;
                                        IsUnique = 1;
                                    }
                                    else
                                    {
                                        ManualBarcode = 1;
                                        IsUnique = 0;
                                    }
                                }

                                else if (_viewModel.bvh.ValidationForBatchBarcodeTypes(productData.IsSerialNoProduct))
                                {
                                    // Batch barcode types, as judged by the view model's bvh, end
                                    // with both flags at 0, the same as any other type.
                                    ManualBarcode = 0;
                                    IsUnique = 0;
                                }

                                else
                                {
                                    ManualBarcode = 0;
                                    IsUnique = 0;
                                }
                            }

                            // Preferences are read before the unit is chosen because a purchase
                            // unit with Id greater than 0 takes priority over the base unit.
                            ItemPreferencesData preferences = _mph.GetMstPreferencesDataByGivenId(Product.Id);
                            // With ratio-wise calculations on, the Type selection is replaced by
                            // the product's own attribute Type.
                            if (LoginUserOptions.EnableRatioWiseCalculations)
                            {
                                ItemAttributesData attri = _mph.GetMstAttributesDataByGivenId(Product.Id);
                                Type = attri.Type;
                            }
                            // ImagePath, Code and Description each raise their own notification;
                            // Code and Description come from the selected CommonMstData, not from
                            // a lookup.
                            ImagePath = _mph.GetMstPhotoDataByGivenId(Product.Id);
                            Code = product.Code;
                            Description = product.Description;
                            HSN = productData.HSN;
                            UnitWeight = productData.Weight;
                            // Balance depends on the header branch chosen at the time the product
                            // is picked; later branch changes do not refresh it here.
                            Balance = GetBalanceByBranchAndLocation(_viewModel._headerData.Branch.Id, Product);
                            // Non-zero IsNonInventory in the master data becomes true, zero
                            // becomes false.
                            isNonInventory = Convert.ToBoolean(productData.IsNonInventory);
                            IsSerialNoProduct = productData.IsSerialNoProduct;
                            SetProductAttributes();
                            // Setting Unit triggers the Unit branch, which sets CF and so
                            // recomputes QtyInBase, TotalWeight and the footer. FreeUnit follows
                            // the same path to FreeCF. For example, a purchase unit with Id 3 is
                            // used for both; with Id 0 both fall back to the product's base unit.
                            if (preferences.PurchaseUnit.Id > 0)
                            {
                                Unit = preferences.PurchaseUnit;
                                FreeUnit = preferences.PurchaseUnit;
                            }
                            else
                            {
                                Unit = productData.BaseUnit;
                                FreeUnit = productData.BaseUnit;
                            }
                            // Footer totals are refreshed again after all product fields are
                            // filled.
                            _viewModel.UpdateFooterData();
                        }

                        else
                        {
                            Unit = new CommonMstData();
                            CF = 0;
                            Qty = 0;
                            FreeUnit = new CommonMstData();
                            FreeCF = 0;
                            FreeQty = 0;
                        }

                        // Keeps the alias selection in step with the product. The check is skipped
                        // when this product change itself came from an alias change, which
                        // prevents the two branches calling each other without end.
                        if (LoginUserOptions.EnableMasterAlias && (isProductAlias == false))
                        {
                            isProduct = true;
                            // isProduct is set first so the ProductAlias assignment below does not
                            // turn around and reassign Product.
                            CommonMstData NewProductAlias = lh.GetMasterAliasDataFromDataBaseUsingMstId(product.Id.ToString());

                            // An alias with Id greater than 0 is matched against the view model's
                            // alias list. Otherwise the alias is cleared, and the ProductAlias
                            // branch then replaces null with an empty object.
                            if (NewProductAlias != null && NewProductAlias.Id > 0)
                                ProductAlias = lh.ValidateWithGivenIdAndList(NewProductAlias, _viewModel.ProductAliasList);
                            else
                                ProductAlias = null;
                            // The flag is reset only after the alias assignment, and every
                            // re-entrant pass it caused, has returned.
                            isProduct = false;
                        }
                    }
                    else if (propertyName.Equals("ProductAlias"))
                    {
                        // A null alias becomes an empty object; this assignment re-enters the
                        // method once more before continuing.
                        if (ProductAlias == null)
                        {
                            ProductAlias = new CommonMstData();
                        }
                        // Runs only when the alias change did not come from the Product branch.
                        // isProductAlias is held true while Product is assigned, so the Product
                        // branch does not rewrite the alias.
                        if (LoginUserOptions.EnableMasterAlias && (isProduct == false))
                        {
                            isProductAlias = true;
                            // A real alias (Id > 0) is mapped to its master product and matched
                            // against ProductList. Any other alias sets Product to null, which the
                            // Product branch turns into an empty product and fills from Id 0.
                            if (ProductAlias.Id > 0)
                            {
                                CommonMstData dr = lh.GetMasterDataFromDataBaseUsingMstId(ProductAlias.Id.ToString());
                                Product = lh.ValidateWithGivenIdAndList(dr, _viewModel.ProductList);
                            }
                            else Product = null;
                            isProductAlias = false;
                        }

                    }
                    else if (propertyName.Equals("Brand"))
                    {
                        // Brand, Category, SubCategory, Type, SubType, Style, Variant, Color and
                        // Size all follow this pattern. A null becomes an empty CommonMstData, and
                        // that assignment raises one more notification for the same name.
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
                    else if (propertyName == "Type")
                    {
                        if (Type == null)
                        {
                            Type = new CommonMstData();
                        }
                    }
                    else if (propertyName == "SubType")
                    {
                        if (SubType == null)
                        {
                            SubType = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Style")
                    {
                        if (Style == null)
                        {
                            Style = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Variant")
                    {
                        if (Variant == null)
                        {
                            Variant = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("Unit"))
                    {
                        if (Unit == null)
                        {
                            Unit = new CommonMstData();
                        }

                        // Reads the currently selected product's base unit; the local name hides
                        // the product field only inside this branch.
                        MstBaseUnitData product = _mph.GetMstBaseUnitDataByGivenId(Product.Id);
                        // Matching the base unit gives CF 1. Otherwise the first alternative unit
                        // with the same Id supplies CF. If none matches, CF keeps its previous
                        // value and no CF notification is raised.
                        if (product.BaseUnit.Id == Unit.Id)
                        {
                            CF = 1;
                        }
                        else
                        {
                            // Example: an alternative unit with ConversionFactor 12 selected as
                            // Unit gives CF 12. With Qty 3 the CF branch then makes QtyInBase 36.
                            List<ItemAlternativeUnitsData> alternativeUnitsList = _mph.GetMstAlternativeUnitsDataListByGivenId(Product.Id);
                            foreach (ItemAlternativeUnitsData add in alternativeUnitsList)
                            {
                                // The loop stops at the first match, so a later entry for the same
                                // unit Id is ignored.
                                if (add.AlternativeUnit.Id == Unit.Id)
                                {
                                    CF = add.ConversionFactor;
                                    break;
                                }
                            }
                        }
                    }
                    else if (propertyName.Equals("FreeUnit"))
                    {
                        if (FreeUnit == null)
                        {
                            FreeUnit = new CommonMstData();
                        }

                        MstBaseUnitData product = _mph.GetMstBaseUnitDataByGivenId(Product.Id);
                        if (product.BaseUnit.Id == FreeUnit.Id)
                        {
                            FreeCF = 1;
                        }
                        else
                        {
                            List<ItemAlternativeUnitsData> alternativeUnitsList = _mph.GetMstAlternativeUnitsDataListByGivenId(Product.Id);
                            foreach (ItemAlternativeUnitsData add in alternativeUnitsList)
                            {
                                if (add.AlternativeUnit.Id == FreeUnit.Id)
                                {
                                    FreeCF = add.ConversionFactor;
                                    break;
                                }
                            }
                        }
                    }

                    else if (propertyName.Equals("CF"))
                    {
                        // A CF change recomputes both derived values. With Qty 3, CF 12 and
                        // UnitWeight 0.5, QtyInBase is 36 and TotalWeight 18.
                        QtyInBase = Qty * CF;
                        TotalWeight = QtyInBase * UnitWeight;
                        _viewModel.UpdateFooterData();
                    }
                    else if(propertyName.Equals("FreeCF"))
                    {
                        // QtyInBase stays tied to the line unit, so it is rebuilt from the line Qty
                        // and CF. With Qty 4 and CF 1 the result is 4.
                        QtyInBase = Qty * CF;
                    }
                    else if (propertyName.Equals("Qty"))
                    {
                        // A Qty change uses the current CF and UnitWeight. With Qty 5, CF 12 and
                        // UnitWeight 0.5, QtyInBase is 60 and TotalWeight 30, after which the
                        // footer is refreshed.
                        QtyInBase = Qty * CF;
                        TotalWeight = QtyInBase * UnitWeight;
                        _viewModel.UpdateFooterData();
                    }

                    else if (propertyName.Equals("Color"))
                    {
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

                    else if (propertyName.Equals("ProductsGroupMstType"))
                    {
                        // The backing field is replaced directly, so the replacement raises no
                        // second notification.
                        if (productsGroupMstType == null)
                        {
                            productsGroupMstType = new MstType();
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Copies display names from the product's attribute record into the string properties.
        /// Each assignment raises its own notification.
        /// </summary>
        private void SetProductAttributes()
        {
            ItemAttributesData attr = _mph.GetMstAttributesDataByGivenId(Product.Id);

            // The group name comes from the selected CommonMstData's Group, not from the attribute
            // lookup.
            ProductGroup = product.Group.Name;

            // Each attribute is expected to be a non-null object with a Name.
            ProductBrand = attr.Brand.Name;
            ProductCategory = attr.Category.Name;
            ProductSubCategory = attr.SubCategory.Name;
            ProductType = attr.Type.Name;
            ProductSubType = attr.SubType.Name;
            ProductStyle = attr.Style.Name;
            ProductVariant = attr.Variant.Name;
        }

        /// <summary>
        /// Returns the stock balance of the product for the given branch. Only the branch id is
        /// used for filtering, and the first matching entry's Balance is returned.
        /// </summary>
        public decimal GetBalanceByBranchAndLocation(long branchId, CommonMstData givenProduct)
        {
            // A product or branch id of 0 or less gives 0 without any lookup.
            if (givenProduct.Id > 0 && branchId > 0)
            {
                List<ItemBalanceData> balanceList = _mph.GetProductMstBalanceDataByGivenId(givenProduct.Id);
                if (balanceList != null)
                {
                    if (balanceList.Count > 0)
                    {
                        // Example: entries for branches 1 and 2 with balances 40 and 15 and
                        // branchId 2 give 15. A branch with no entry falls through to the final
                        // return 0.
                        List<ItemBalanceData> balanceListByBranchAndLocation = balanceList.Where(x => x.BranchId.Equals(branchId)).ToList();
                        if (balanceListByBranchAndLocation != null)
                        {
                            if (balanceListByBranchAndLocation.Count > 0)
                            {
                                // If several entries share the branch id, only the first in list
                                // order counts.
                                return balanceListByBranchAndLocation[0].Balance;
                            }
                        }
                        else
                            return 0;
                    }
                }
                else
                    return 0;
            }
            // Reached for non-positive ids, an empty list, or no entry for the branch.
            return 0;
        }
    }

    /// <summary>
    /// Totals shown under the rows: summed Qty, QtyInBase and a row count. Each setter raises a
    /// change notification and nothing else.
    /// </summary>
    public class PurchaseIndentConsumptionFooterData : INotifyPropertyChanged
    {
        /// <summary>
        /// Stored reference to the owning view model; the footer itself does not read it.
        /// </summary>
        public PurchaseIndentConsumptionViewModel _viewModel;
        MasterPropertiesHelper _mph;
        ListHelper lh;
        /// <summary>
        /// The totals start at 0 and change only when assigned from outside this class.
        /// </summary>
        private decimal qtyInBase = 0;
        private decimal qty = 0;
        private int rowCount = 0;
        /// <summary>
        /// Unlike the body row, setting a footer value triggers no dependent recalculation.
        /// </summary>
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
        public int RowCount
        {
            get
            {
                return rowCount;
            }
            set
            {
                rowCount = value;
                FirePropertyChanges("RowCount");
            }
        }
        /// <summary>
        /// Initialised with an empty delegate, so raising the event works before any binding
        /// subscribes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };

        /// <summary>
        /// Same setup as the body row: keeps the view model and creates its own helpers.
        /// </summary>
        public PurchaseIndentConsumptionFooterData(PurchaseIndentConsumptionViewModel viewModel)
        {
            _viewModel = viewModel;
            _mph = new MasterPropertiesHelper();
            lh = new ListHelper();
        }

        /// <summary>
        /// Raises PropertyChanged for a non-empty name only; there are no follow-up branches here.
        /// </summary>
        private void FirePropertyChanges(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }
    }
}
