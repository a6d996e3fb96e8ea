/*
 * Represents one line of a stock conversion entry as a bindable object holding product, unit,
 * quantities, rates, item attributes and barcode flags. Most setters store the value and call
 * FirePropertyChanged, which notifies listeners and then runs dependent updates. Setting Product
 * loads unit, HSN, serial-number type, RMA barcode flags, rate and stock balance through
 * MasterPropertiesHelper. Setting Unit resolves the conversion factor and rate, setting Qty or
 * Rate recomputes BaseQty, and setting BaseQty recomputes Gross. Header values such as date, price
 * list, branch, location and storage bin are read from the owning view model's _headerData, so
 * that header must be filled before Product or Unit is assigned.
 */
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using TalleTor.LandevelEnums;

namespace PrivoLia
{
    public class StockConversionInputData : INotifyPropertyChanged
    {
        /// <summary>
        /// Master-data lookup helper created per line; every product, unit, rate and balance lookup
        /// in this class goes through it, keyed by product id.
        /// </summary>
        MasterPropertiesHelper _mph;
        /// <summary>
        /// Owning view model; supplies _headerData for rate and balance lookups and bvh for
        /// barcode-type checks.
        /// </summary>
        private StockConversionViewModel _viewModel;

        /// <summary>
        /// Initialised with an empty delegate, so the null check in FirePropertyChanged passes even
        /// with no subscribers and the dependent-update logic always runs.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };

        /// <summary>
        /// The view model is required: the Product, Unit and rate logic dereference it and its
        /// _headerData.
        /// </summary>
        public StockConversionInputData(StockConversionViewModel viewModel)
        {
            _viewModel = viewModel;
            _mph = new MasterPropertiesHelper();
        }

        private CommonMstData product = new CommonMstData();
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

        private CommonMstData unit = new CommonMstData();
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
        /// Conversion factor from the selected Unit to the product's base unit. The Unit cascade
        /// sets it to 1 for the base unit or to the matching alternative unit's factor.
        /// </summary>
        private decimal cf = 0;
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

        private decimal mgrQty = 0;
        public decimal MGRQty
        {
            get
            {
                return mgrQty;
            }
            set
            {
                mgrQty = value;
                FirePropertyChanged("MGRQty");
            }
        }

        private decimal mgrBaseQty = 0;
        public decimal MGRBaseQty
        {
            get
            {
                return mgrBaseQty;
            }
            set
            {
                mgrBaseQty = value;
                FirePropertyChanged("MGRBaseQty");
            }
        }

        /// <summary>
        /// Entered quantity in the selected Unit; each assignment recomputes BaseQty as Qty times
        /// CF.
        /// </summary>
        private decimal qty = 0;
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
        /// Quantity in base units. Each assignment, including the one made from Qty or Rate,
        /// recomputes Gross.
        /// </summary>
        private decimal baseQty = 0;
        public decimal BaseQty
        {
            get
            {
                return baseQty;
            }
            set
            {
                baseQty = value;
                FirePropertyChanged("BaseQty");
            }
        }

        private decimal balanceQty = 0;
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

        /// <summary>
        /// Price per base unit, because
        /// SetRateByChangeOfHeaderDateOrHeaderInputPriceListOrInputProduct only takes rates whose
        /// unit is the base unit. Each assignment also recomputes BaseQty and, through it, Gross.
        /// </summary>
        private decimal rate = 0;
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

        private decimal gross = 0;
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

        private string lineInfo = string.Empty;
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

        private string errorLabel = string.Empty;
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

        private string toolTip = string.Empty;
        public string ToolTip
        {
            get
            {
                return toolTip;
            }
            set
            {
                toolTip = value;
                FirePropertyChanged("ToolTip");
            }
        }

        /// <summary>
        /// Backing field for Balance, which is declared further down after PendingRaisedQty.
        /// </summary>
        decimal balance = 0;

        /// <summary>
        /// Added to the looked-up balance only when the header storage bin equals the header's
        /// EditBinId.
        /// </summary>
        decimal pendingRaisedQty = 0;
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

        /// <summary>
        /// The Product cascade writes this backing field directly, so no IsNonInventory
        /// notification is raised there.
        /// </summary>
        bool isNonInventory = false;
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

        /// <summary>
        /// Barcode type id copied from the product's base-unit data and compared with BarcodeTypeId
        /// values and bvh validations.
        /// </summary>
        long isSerialNoProduct = 0;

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

        private CommonMstData purchaseAccount = new CommonMstData();
        public CommonMstData PurchaseAccount
        {
            get
            {
                return purchaseAccount;
            }
            set
            {
                purchaseAccount = value;
                FirePropertyChanged("PurchaseAccount");
            }
        }

        string hSN = string.Empty;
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

        decimal mrp = 0;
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

        decimal pRate = 0;
        public decimal PRate
        {
            get
            {
                return pRate;
            }
            set
            {
                pRate = value;
                FirePropertyChanged("PRate");
            }
        }

        decimal salesRate = 0;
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
        /// Starts at LoginUserSession._defaultDate, not DateTime.MinValue.
        /// </summary>
        DateTime expiryDate = LoginUserSession._defaultDate;
        public DateTime ExpiryDate
        {
            get
            {
                return expiryDate;
            }
            set
            {
                expiryDate = value;
                FirePropertyChanged("ExpiryDate");
            }
        }

        /// <summary>
        /// Read-only view of expiryDate. Only "ExpiryDate" is raised when the date changes, so
        /// bindings to these formatted properties are not notified. The dash in each format is a
        /// literal character.
        /// </summary>
        public string ExpiryDateAsString
        {
            get
            {
                return expiryDate.ToString("yyyy-MM-dd");
            }
        }

        public string ExpiryDateAsddMMyyyy
        {
            get
            {
                return expiryDate.ToString("dd-MM-yyyy");
            }
        }

        public string ExpiryDateAsMMddyyyy
        {
            get
            {
                return expiryDate.ToString("MM-dd-yyyy");
            }
        }

        /// <summary>
        /// Uses the same format as ExpiryDateAsString.
        /// </summary>
        public string ExpiryDateAsyyyyMMdd
        {
            get
            {
                return expiryDate.ToString("yyyy-MM-dd");
            }
        }

        /// <summary>
        /// Independent of ExpiryDate; assigning one does not update the other.
        /// </summary>
        string expiryDateString = string.Empty;
        public string ExpiryDateString
        {
            get
            {
                return expiryDateString;
            }
            set
            {
                expiryDateString = value;
                FirePropertyChanged("ExpiryDateString");
            }
        }

        decimal marginPercentage = 0;
        public decimal MarginPercentage
        {
            get
            {
                return marginPercentage;
            }
            set
            {
                marginPercentage = value;
                FirePropertyChanged("MarginPercentage");
            }
        }

        decimal saleDiscPercentage = 0;

        public decimal SaleDiscPercentage
        {
            get
            {
                return saleDiscPercentage;
            }
            set
            {
                saleDiscPercentage = value;
                FirePropertyChanged("SaleDiscPercentage");
            }
        }

        private CommonMstData color = new CommonMstData();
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

        private CommonMstData size = new CommonMstData();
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

        private CommonMstData rack = new CommonMstData();
        public CommonMstData Rack
        {
            get
            {
                return rack;
            }
            set
            {
                rack = value;
                FirePropertyChanged("Rack");
            }
        }

        string styleNo = string.Empty;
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

        /// <summary>
        /// Passed as the last argument to the barcode balance lookup in
        /// GetBarcodeProductBalanceByBranchAndLocation.
        /// </summary>
        int uPLUG = 0;
        public int UPLUG
        {
            get
            {
                return uPLUG;
            }
            set
            {
                uPLUG = value;
                FirePropertyChanged("UPLUG");
            }
        }

        private CommonMstData brand = new CommonMstData();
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

        private CommonMstData category = new CommonMstData();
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

        private CommonMstData subCategory = new CommonMstData();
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

        private CommonMstData type = new CommonMstData();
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

        private CommonMstData subType = new CommonMstData();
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

        private CommonMstData style = new CommonMstData();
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

        private CommonMstData variant = new CommonMstData();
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

        string consignmentNo = string.Empty;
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

        string partNo2 = string.Empty;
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

        decimal ratioWithVAT = 0;
        public decimal RatioWithVAT
        {
            get
            {
                return ratioWithVAT;
            }
            set
            {
                ratioWithVAT = value;
                FirePropertyChanged("RatioWithVAT");
            }
        }

        decimal ratioWithoutVAT = 0;
        public decimal RatioWithoutVAT
        {
            get
            {
                return ratioWithoutVAT;
            }
            set
            {
                ratioWithoutVAT = value;
                FirePropertyChanged("RatioWithoutVAT");
            }
        }

        private CommonMstData currency = new CommonMstData();
        public CommonMstData Currency
        {
            get
            {
                return currency;
            }
            set
            {
                currency = value;
                FirePropertyChanged("Currency");
            }
        }

        /// <summary>
        /// Stored separately from Currency.Id; neither is updated when the other changes.
        /// </summary>
        long currencyId = 0;
        public long CurrencyId
        {
            get
            {
                return currencyId;
            }
            set
            {
                currencyId = value;
                FirePropertyChanged("CurrencyId");
            }
        }

        decimal exchangeRate = 0;
        public decimal ExchangeRate
        {
            get
            {
                return exchangeRate;
            }
            set
            {
                exchangeRate = value;
                FirePropertyChanged("ExchangeRate");
            }
        }

        decimal sRate = 0;
        public decimal SRate
        {
            get
            {
                return sRate;
            }
            set
            {
                sRate = value;
                FirePropertyChanged("SRate");
            }
        }

        decimal addlCommissionRate = 0;
        public decimal AddlCommissionRate
        {
            get
            {
                return addlCommissionRate;
            }
            set
            {
                addlCommissionRate = value;
                FirePropertyChanged("AddlCommissionRate");
            }
        }

        decimal saleRatePerQty = 0;
        public decimal SaleRatePerQty
        {
            get
            {
                return saleRatePerQty;
            }
            set
            {
                saleRatePerQty = value;
                FirePropertyChanged("SaleRatePerQty");
            }
        }

        decimal pRatePerQty = 0;
        public decimal PRatePerQty
        {
            get
            {
                return pRatePerQty;
            }
            set
            {
                pRatePerQty = value;
                FirePropertyChanged("PRatePerQty");
            }
        }

        int staticBarcode = 0;
        public int StaticBarcode
        {
            get
            {
                return staticBarcode;
            }
            set
            {
                staticBarcode = value;
                FirePropertyChanged("StaticBarcode");
            }
        }

        /// <summary>
        /// The setter raises no notification, so replacing the collection is not seen by bindings.
        /// The Product cascade clears it in place when RMA is enabled.
        /// </summary>
        ObservableCollection<RMAData> rmaDataSource = new ObservableCollection<RMAData>();
        public ObservableCollection<RMAData> RMADataSource
        {
            get
            {
                return rmaDataSource;
            }
            set
            {
                rmaDataSource = value;
            }
        }

        /// <summary>
        /// Set by the Product cascade when RMA is enabled: 1 for serial barcodes, and for
        /// serial-without-barcode when duplicates are not allowed.
        /// </summary>
        int isUnique = 0;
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

        int serialNoBarcode = 0;
        public int SerialNoBarcode
        {
            get
            {
                return serialNoBarcode;
            }
            set
            {
                serialNoBarcode = value;
                FirePropertyChanged("SerialNoBarcode");
            }
        }

        int batchBarcode = 0;
        public int BatchBarcode
        {
            get
            {
                return batchBarcode;
            }
            set
            {
                batchBarcode = value;
                FirePropertyChanged("BatchBarcode");
            }
        }

        int batchBarcodewithPLU = 0;
        public int BatchBarcodewithPLU
        {
            get
            {
                return batchBarcodewithPLU;
            }
            set
            {
                batchBarcodewithPLU = value;
                FirePropertyChanged("BatchBarcodewithPLU");
            }
        }

        /// <summary>
        /// Set by the Product cascade when RMA is enabled: 1 only for the serial-without-barcode
        /// type, where the code is entered by hand.
        /// </summary>
        int manualBarcode = 0;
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
        /// Starts true; nothing in this class changes it.
        /// </summary>
        bool isBarcodeEditable = true;
        public bool IsBarcodeEditable
        {
            get
            {
                return isBarcodeEditable;
            }
            set
            {
                isBarcodeEditable = value;
                FirePropertyChanged("IsBarcodeEditable");
            }
        }

        /// <summary>
        /// Raises PropertyChanged and then applies the dependent updates for the named property.
        /// Assignments made inside a branch call their setters, which re-enter this method. That is
        /// how Qty cascades to BaseQty and then to Gross. Setters do not compare old and new
        /// values, so every assignment fires again.
        /// </summary>
        public void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                // A null or empty name raises nothing and runs no dependent logic.
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // Listeners are notified before the dependent values below are recomputed, so
                    // a handler sees the new value but stale derived values.
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    if (propertyName == nameof(Product))
                    {
                        // Assigning an empty product re-enters this method and runs the whole
                        // Product branch for it, then execution continues here with that empty
                        // product.
                        if(Product == null)
                        {
                            Product = new CommonMstData();
                        }

                        // Both lookups are keyed by the product id, which is 0 for an empty
                        // CommonMstData.
                        ItemPreferencesData mstpref = _mph.GetMstPreferencesDataByGivenId(Product.Id);
                        MstBaseUnitData prodbaseunitdata = _mph.GetMstBaseUnitDataByGivenId(Product.Id);

                        if (Product != null)
                        {
                            // Barcode flags and the cleared RMA list apply only when the RMA
                            // option is enabled; otherwise ManualBarcode and IsUnique keep their
                            // earlier values.
                            if (LoginUserOptions.EnableRMA)
                            {
                                RMADataSource.Clear();

                                // Serial-number barcode type: codes are not entered by hand and
                                // must be unique.
                                if (prodbaseunitdata.IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.SERIALNOBARCODETYPE)))
                                {
                                    ManualBarcode = 0; IsUnique = 1;
                                }
                                else if (prodbaseunitdata.IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.SERIALNOWITHOUTBARCODETYPE)))
                                {
                                    // Serial number without a barcode is entered manually;
                                    // uniqueness follows the DoNotAllowDuplicateBarcode option.
                                    if (LoginUserOptions.DoNotAllowDuplicateBarcode)
                                    {
                                        ManualBarcode = 1; IsUnique = 1;
                                    }
                                    else
                                    {
                                        ManualBarcode = 1; IsUnique = 0;
                                    }
                                }
                                else if (_viewModel.bvh.ValidationForBatchBarcodeTypes(prodbaseunitdata.IsSerialNoProduct))
                                {
                                    // Batch barcode types get the same flags as the final
                                    // fallback: not manual and not unique.
                                    ManualBarcode = 0; IsUnique = 0;
                                }
                                else { ManualBarcode = 0; IsUnique = 0; }
                            }

                            // A sales unit set in the product preferences wins over the base unit.
                            // Assigning Unit runs the Unit branch, which sets CF and refreshes
                            // Rate.
                            if (mstpref.SalesUnit.Id > 0)
                            {
                                Unit = mstpref.SalesUnit;
                            }
                            else
                            {
                                Unit = prodbaseunitdata.BaseUnit;
                            }

                            // HSN and the serial-number type are copied from the base-unit lookup
                            // made above, not fetched again.
                            HSN = prodbaseunitdata.HSN;

                            // Converts the numeric flag to bool, so any non-zero value means
                            // non-inventory.
                            isNonInventory = Convert.ToBoolean(prodbaseunitdata.IsNonInventory);

                            // Assigned after the RMA block, which reads prodbaseunitdata directly,
                            // so this assignment does not affect the flags set above.
                            IsSerialNoProduct = prodbaseunitdata.IsSerialNoProduct;

                            // Assigning Price should be based on Date and Doc Head Input PL
                            SetRateByChangeOfHeaderDateOrHeaderInputPriceListOrInputProduct();
                            // By this point Rate has been refreshed twice: once from the Unit
                            // assignment and once by the call above. When the header bin is the
                            // one being edited, pendingRaisedQty is added back. For example, a
                            // stored balance of 40 plus a pending 5 gives 45.
                            if (_viewModel._headerData.StorageBin != null && _viewModel._headerData.StorageBin.Id == _viewModel._headerData.EditBinId)
                            {
                                Balance = GetBalanceByBranchAndLocation(_viewModel._headerData.Branch.Id, _viewModel._headerData.Location.Id, _viewModel._headerData.StorageBin.Id, Product) + pendingRaisedQty;
                            }
                            else
                            {
                                // With no storage bin, 0 is passed and
                                // GetBalanceByBranchAndLocation returns 0.
                                Balance = GetBalanceByBranchAndLocation(_viewModel._headerData.Branch.Id, _viewModel._headerData.Location.Id, _viewModel._headerData.StorageBin != null ? _viewModel._headerData.StorageBin.Id : 0, Product);
                            }

                        }
                        else
                        {
                            Unit = new CommonMstData();
                            CF = 0;
                            Qty = 0;
                            Rate = 0;
                        }
                    }
                    else if (propertyName == nameof(Unit))
                    {
                        // A null unit is replaced with an empty one, which re-enters this method
                        // and runs the Unit branch for the empty unit first.
                        if(Unit == null)
                        {
                            Unit = new CommonMstData();
                        }

                        // The product lookup uses the current Product, so Product must already be
                        // set when a Unit is chosen.
                        MstBaseUnitData prodbaseunitdata = _mph.GetMstBaseUnitDataByGivenId(Product.Id);

                        // The base unit always has factor 1. For example, with CF 1 and Qty 3,
                        // BaseQty is 3.
                        if (prodbaseunitdata.BaseUnit.Id == Unit.Id)
                        {
                            CF = 1;
                        }
                        else
                        {
                            // Alternative units are searched in list order and the first match
                            // wins. If none matches, CF keeps its previous value.
                            List<ItemAlternativeUnitsData> mstaltunits = _mph.GetMstAlternativeUnitsDataListByGivenId(Product.Id);
                            foreach (ItemAlternativeUnitsData altunt in mstaltunits)
                            {
                                if (altunt.AlternativeUnit.Id == Unit.Id)
                                {
                                    // Raising "CF" starts no recalculation. BaseQty picks up the
                                    // new factor when the rate refresh below assigns Rate. For
                                    // example, a box factor of 12 with Qty 2 gives BaseQty 24.
                                    CF = altunt.ConversionFactor;
                                    break;
                                }
                            }
                        }
                        // Assigning Price should be based on Date and Doc Head Input PL
                        SetRateByChangeOfHeaderDateOrHeaderInputPriceListOrInputProduct();
                    }
                    else if (propertyName == nameof(Qty) || propertyName == nameof(Rate))
                    {
                        // Uses the backing fields, so the values just assigned are read. For
                        // example, Qty 5 and CF 12 give BaseQty 60.
                        BaseQty = qty*cf;
                    }
                    else if (propertyName == nameof(BaseQty))
                    {
                        // Continuing that example, BaseQty 60 at Rate 2 gives Gross 120.
                        Gross = baseQty*rate;
                    }
                    else if (propertyName.Equals("Color"))
                    {
                        // Color, Size, Rack and Currency never stay null: a null assignment is
                        // replaced with an empty CommonMstData, which re-enters this method once
                        // more.
                        if(Color == null)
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
                    else if (propertyName == nameof(Rack))
                    {
                        if (Rack == null)
                        {
                            Rack = new CommonMstData();
                        }
                    }
                    else if (propertyName == nameof(Currency))
                    {
                        if (Currency == null)
                        {
                            Currency = new CommonMstData();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Picks the product's rate for the header price list and base unit from the latest entry
        /// effective on or before the header date. It sets Rate to 0 when there is no price list,
        /// no rates or no match. Setting Rate cascades to BaseQty and Gross. For example, with
        /// rates of 10 and then 12 both effective before the header date, Rate becomes 12; if only
        /// the first is effective, it becomes 10.
        /// </summary>
        public void SetRateByChangeOfHeaderDateOrHeaderInputPriceListOrInputProduct()
        {
            DateTime headerDate = _viewModel._headerData.Date;
            // A price list id of 0 or less means none is selected, and Rate is reset to 0.
            long headerInputPriceListId = _viewModel._headerData.InputPriceList.Id;

            if (headerInputPriceListId > 0)
            {
                List<ItemRatesData> _slctditmrates = new List<ItemRatesData>();
                _slctditmrates = _mph.GetMstRatesDataByGivenId(this.Product.Id);

                if (_slctditmrates.Count > 0)
                {
                    // Mst Product UOM Base Unit
                    MstBaseUnitData mstBaseUnitData = _mph.GetMstBaseUnitDataByGivenId(this.product.Id);

                    // The list is sorted newest first before filtering. Where keeps that order, so
                    // element 0 of the result is the latest eligible rate. OrderByDescending is
                    // stable, so among equal dates the earlier list entry wins. Rates stored for
                    // alternative units are ignored.
                    IEnumerable<ItemRatesData> pricelistslst = _slctditmrates.OrderByDescending(rd => rd.EffectiveFrom).Where(rd => rd.EffectiveFrom <= headerDate).Where(rd => rd.PriceList.Id.Equals(headerInputPriceListId)).Where(rd => rd.Unit.Id.Equals(mstBaseUnitData.BaseUnit.Id));
                    List<ItemRatesData> pricelists = pricelistslst.ToList();

                    if (pricelists.Count > 0)
                    {
                        Rate = pricelists[0].Rate;
                    }
                    else
                    {
                        Rate = 0;
                    }
                }
                else
                {
                    Rate = 0;
                }
            }
            else
            {
                Rate = 0;
            }
        }

        /// <summary>
        /// Returns the stored balance of the first record matching branch, location and storage bin
        /// for the product. Any id of 0 or less, no records or no matching record gives 0. A
        /// balance is never summed across records.
        /// </summary>
        public decimal GetBalanceByBranchAndLocation(long branchId, long locationId, long storageBinId, CommonMstData givenProduct)
        {
            if (givenProduct.Id > 0 && storageBinId > 0 && branchId > 0 && locationId > 0)
            {
                List<ItemBalanceData> productBalanceDataLst = _mph.GetProductMstBalanceDataByGivenId(givenProduct.Id);
                if (productBalanceDataLst != null && productBalanceDataLst.Count > 0)
                {
                    List<ItemBalanceData> responseListByGivenValues = productBalanceDataLst.Where(x => x.BranchId.Equals(branchId) && x.LocationId.Equals(locationId) && x.StorageBinId.Equals(storageBinId)).ToList();
                    if (responseListByGivenValues != null && responseListByGivenValues.Count > 0)
                    {
                        return responseListByGivenValues[0].Balance;
                    }
                }
                else
                {
                    // An empty or null balance list returns 0 here; a non-empty list with no match
                    // falls through to the final return, which also returns 0.
                    return 0;
                }
            }
            return 0;
        }

        /// <summary>
        /// With RMA enabled and a product whose serial-number type passes
        /// bvh.ValidationForAllBarcodeTypes, the balance comes from a barcode-level lookup. That
        /// lookup is keyed by product, storage bin and this line's own attributes, so it depends on
        /// LineInfo, rates, MRP, expiry, margin, discount, color, size, rack, style and UPLUG being
        /// set first. Branch and location are not passed on that path. In every other case the
        /// product-level balance from GetBalanceByBranchAndLocation is used.
        /// </summary>
        public decimal GetBarcodeProductBalanceByBranchAndLocation(long branchId, long locationId, long storageBinId, CommonMstData givenProduct)
        {
            if (LoginUserOptions.EnableRMA)
            {
                if (_viewModel.bvh.ValidationForAllBarcodeTypes(this.IsSerialNoProduct))
                {
                    // The expiry date is sent as a yyyy-MM-dd string. Color, Size and Rack are
                    // replaced with empty objects rather than left null, so reading their Id here
                    // does not fail.
                    return _mph.GetBarcodeProductMstBalanceDataByGivenId(givenProduct.Id, storageBinId,
                                                                                    this.LineInfo,
                                                                                    this.PRate, //PRate  
                                                                                    this.SalesRate, // SRate
                                                                                    this.MRP, // MRP
                                                                                    this.ExpiryDate.ToString("yyyy-MM-dd"),
                                                                                    this.MarginPercentage, // Margin%
                                                                                    this.SaleDiscPercentage, // Disc%
                                                                                    this.Color.Id,
                                                                                    this.Size.Id,
                                                                                    this.Rack.Id, this.StyleNo, this.UPLUG);
                }
                else
                {
                    return GetBalanceByBranchAndLocation(branchId, locationId, storageBinId, givenProduct);
                }
            }
            else
            {
                // With RMA disabled, barcode types are not checked and the plain product balance
                // is returned.
                return GetBalanceByBranchAndLocation(branchId, locationId, storageBinId, givenProduct);
            }
        }
    }
}
