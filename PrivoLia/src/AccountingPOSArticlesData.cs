/*
 * Holds one article line of a point-of-sale sales document and keeps its derived amounts current
 * as its bound properties change. Every property setter calls FirePropertyChanged, which raises
 * PropertyChanged and then runs a chain of name checks that recalculate dependent values. Those
 * assignments fire their own notifications, so a single change ripples through quantity, gross,
 * discount, tax rates, assessable value and net. Changing the product loads its units, attributes,
 * stock balances, price-list rates, discount-structure discount and tax rates through
 * MasterPropertiesHelper and the header data of the shared AccountingPOSViewModel. Tax rows are
 * resolved against the session's tax-rate list and discount rows against the session's
 * discount-structure list, both picked by the header date.
 */
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace PrivoLia
{
    /// <summary>
    /// Each instance is one line. It needs the view model passed to the constructor because most
    /// cascade steps read _viewModel._headerData or _summaryData. The recalculation runs only while
    /// some listener is attached to PropertyChanged.
    /// </summary>
    public class AccountingPOSArticlesData : INotifyPropertyChanged
    {
        /// <summary>
        /// Shared view model that supplies the header values (branch, location, storage bin, date,
        /// price list, tax class, discount structure), the Inclusive summary flag, and the UnitList
        /// that the Product branch refills.
        /// </summary>
        private AccountingPOSViewModel _viewModel;

        /// <summary>
        /// Lookup helper for product master data: units, photo, attributes, rates, taxes and
        /// balances, each keyed by a product id.
        /// </summary>
        private MasterPropertiesHelper _mph;
        private ListHelper lh;
		public int SelectAll
		{
			get { return selectAll; }
			set
			{
				selectAll = value;
				FirePropertyChanged("SelectAll");
			}
		}

		private decimal fromValue = 0;
		public decimal FromValue
		{
			get { return fromValue; }
			set
			{
				fromValue = value;
				FirePropertyChanged("FromValue");
			}
		}

		private decimal toValue = 0;
		public decimal ToValue
		{
			get { return toValue; }
			set
			{
				toValue = value;
				FirePropertyChanged("ToValue");
			}
		}

		private decimal schemeDiscRate = 0;
		public decimal SchemeDiscRate
		{
			get { return schemeDiscRate; }
			set
			{
				schemeDiscRate = value;
				FirePropertyChanged("SchemeDiscRate");
			}
		}

		private int selectAll = 0;

		public List<long> BranchIdList = new List<long>();
        public List<AccountingPOSArticlesData> schemeDataList = new List<AccountingPOSArticlesData>();
		private string attribute = string.Empty;
		public string Attribute
		{
			get { return attribute; }
			set
			{
				attribute = value;
				FirePropertyChanged("Attribute");
			}
		}

		private string text = string.Empty;
		public string Text
		{
			get { return text; }
			set
			{
				text = value;
				FirePropertyChanged("Text");
			}
		}

        private decimal bSchemeDiscRate = 0;
		public decimal BSchemeDiscRate
		{
			get { return bSchemeDiscRate; }
			set
			{
				bSchemeDiscRate = value;
				FirePropertyChanged("BSchemeDiscRate");
			}
		}

        private decimal schemeQty = 0;
		public decimal SchemeQty
		{
			get { return schemeQty; }
			set
			{
				schemeQty = value;
				FirePropertyChanged("SchemeQty");
			}
		}

		private string splitableBarcode = string.Empty;
		public string SplitableBarcode
		{
			get { return splitableBarcode; }
			set
			{
				splitableBarcode = value;
				FirePropertyChanged("SplitableBarcode");
			}
		}

		private string nsBarcode = string.Empty;
		public string NSBarcode
		{
			get { return nsBarcode; }
			set
			{
				nsBarcode = value;
				FirePropertyChanged("NSBarcode");
			}
		}

		/// <summary>
		/// Set from the matched tax-rate row in SetProductTaxes. Assigning it fires no
		/// notification.
		/// </summary>
		public int taxTypeId = 0;

        private decimal cessRate = 0;
        public decimal CessRate
        {
            get { return cessRate; }
            set
            {
                cessRate = value;
                FirePropertyChanged("CessRate");
            }
        }

        private decimal cess = 0;
        public decimal Cess
        {
            get { return cess; }
            set
            {
                cess = value;
                FirePropertyChanged("Cess");
            }
        }

        private CommonMstData rack = new CommonMstData();
        public CommonMstData Rack
        {
            get { return rack; }
            set
            {
                rack = value;
                FirePropertyChanged("Rack");
            }
        }

        private decimal calcAssVal = 0;
		public decimal CalcAssVal
		{
			get { return calcAssVal; }
			set
			{
				calcAssVal = value;
				FirePropertyChanged("CalcAssVal");
			}
		}

		private decimal saleDiscPercentage = 0;
		public decimal SaleDiscPercentage
		{
			get { return saleDiscPercentage; }
			set
			{
				saleDiscPercentage = value;
				FirePropertyChanged("SaleDiscPercentage");
			}
		}

		private decimal marginPercentage = 0;
		public decimal MarginPercentage
		{
			get { return marginPercentage; }
			set
			{
				marginPercentage = value;
				FirePropertyChanged("MarginPercentage");
			}
		}

		private string lastProduct = string.Empty;
		public string LastProduct
		{
			get { return lastProduct; }
			set
			{
				lastProduct = value;
				FirePropertyChanged("LastProduct");
			}
		}

		private decimal lastQty = 0;
		public decimal LastQty
		{
			get { return lastQty; }
			set
			{
				lastQty = value;
				FirePropertyChanged("LastQty");
			}
		}

		private decimal returnBalance = 0;
		public decimal ReturnBalance
		{
			get { return returnBalance; }
			set
			{
				returnBalance = value;
				FirePropertyChanged("ReturnBalance");
			}
		}

        /// <summary>
        /// Starts at LoginUserSession._defaultDate. The four formatting getters below read this
        /// field and raise no notification of their own, so listeners learn of a new expiry only
        /// through ExpiryDate.
        /// </summary>
        private DateTime expiryDate = LoginUserSession._defaultDate;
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

		private decimal exchangeRate = 0;
		public decimal ExchangeRate
		{
			get { return exchangeRate; }
			set
			{
				exchangeRate = value;
				FirePropertyChanged("ExchangeRate");
			}
		}

		private long currencyId = 0;
		public long CurrencyId
		{
			get { return currencyId; }
			set
			{
				currencyId = value;
				FirePropertyChanged("CurrencyId");
			}
		}

		private decimal sRate = 0;
		public decimal SRate
		{
			get { return sRate; }
			set
			{
				sRate = value;
				FirePropertyChanged("SRate");
			}
		}

		private decimal salesRate = 0;
		public decimal SalesRate
		{
			get { return salesRate; }
			set
			{
				salesRate = value;
				FirePropertyChanged("SalesRate");
			}
		}

		private decimal ratioWithoutVAT = 0;
		public decimal RatioWithoutVAT
		{
			get { return ratioWithoutVAT; }
			set
			{
				ratioWithoutVAT = value;
				FirePropertyChanged("RatioWithoutVAT");
			}
		}

		private decimal ratioWithVAT = 0;
		public decimal RatioWithVAT
		{
			get { return ratioWithVAT; }
			set
			{
				ratioWithVAT = value;
				FirePropertyChanged("RatioWithVAT");
			}
		}

		private decimal pRate = 0;
		public decimal PRate
		{
			get { return pRate; }
			set
			{
				pRate = value;
				FirePropertyChanged("PRate");
			}
		}

		private string invNo = string.Empty;
		public string InvNo
		{
			get { return invNo; }
			set
			{
				invNo = value;
				FirePropertyChanged("InvNo");
			}
		}

		private string consignmentNo = string.Empty;
		public string ConsignmentNo
		{
			get { return consignmentNo; }
			set
			{
				consignmentNo = value;
				FirePropertyChanged("ConsignmentNo");
			}
		}

		private string partNo2 = string.Empty;
		public string PartNo2
		{
			get { return partNo2; }
			set
			{
				partNo2 = value;
				FirePropertyChanged("PartNo2");
			}
		}

		private decimal minRate = 0;
		public decimal MinRate
		{
			get { return minRate; }
			set
			{
				minRate = value;
				FirePropertyChanged("MinRate");
			}
		}

		private decimal maxRate = 0;
		public decimal MaxRate
		{
			get { return maxRate; }
			set
			{
				maxRate = value;
				FirePropertyChanged("MaxRate");
			}
		}

		private decimal nLC = 0;
		public decimal NLC
		{
			get { return nLC; }
			set
			{
				nLC = value;
				FirePropertyChanged("NLC");
			}
		}

		private decimal availableQty = 0;
		public decimal AvailableQty
		{
			get { return availableQty; }
			set
			{
				availableQty = value;
				FirePropertyChanged("AvailableQty");
			}
		}

		private decimal addlCommissionRate = 0;
		public decimal AddlCommissionRate
		{
			get { return addlCommissionRate; }
			set
			{
				addlCommissionRate = value;
				FirePropertyChanged("AddlCommissionRate");
			}
		}

		private decimal purchaseRate = 0;
		public decimal PurchaseRate
		{
			get { return purchaseRate; }
			set
			{
				purchaseRate = value;
				FirePropertyChanged("PurchaseRate");
			}
		}

		private bool againstInvNo = false;
		public bool AgainstInvNo
		{
			get { return againstInvNo; }
			set
			{
				againstInvNo = value;
				FirePropertyChanged("AgainstInvNo");
			}
		}

		/// <summary>
		/// buyQty, getQty, percentage and styleNo are public backing fields. Writing them directly
		/// skips the notification and any cascade branch for that name.
		/// </summary>
		public int buyQty = 0;
		public int BuyQty
		{
			get { return buyQty; }
			set
			{
				buyQty = value;
				FirePropertyChanged("BuyQty");
			}
		}

		public int getQty = 0;
		public int GetQty
		{
			get { return getQty; }
			set
			{
				getQty = value;
				FirePropertyChanged("GetQty");
			}
		}

		/// <summary>
		/// Writing percentage directly also skips the over-100 reset done in the Percentage branch
		/// of FirePropertyChanged.
		/// </summary>
		public decimal percentage = 0;
		public decimal Percentage
		{
			get { return percentage; }
			set
			{
				percentage = value;
				FirePropertyChanged("Percentage");
			}
		}

		private CommonMstData executive = new CommonMstData();
		private CommonMstData article = new CommonMstData();
		private CommonMstData product = new CommonMstData();
		private CommonMstData items = new CommonMstData();

		private string barcode = string.Empty;
		private string productGroup = string.Empty;

		public string styleNo = string.Empty;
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

		/// <summary>
		/// Only wires the view model and the helpers. No cascade runs here because fields are set
		/// directly and no listener can be attached yet.
		/// </summary>
		public AccountingPOSArticlesData(AccountingPOSViewModel viewModel)
        {
            _viewModel = viewModel;
            _mph = new MasterPropertiesHelper();
            lh = new ListHelper();
            size = new CommonMstData();
            executive = new CommonMstData();
        }

        private decimal balance = 0;
        /// <summary>
        /// Quantity starts at 1, so when the Product branch loads a rate, the Rate cascade gives
        /// gross = rate (rate 50 gives gross 50) before any quantity is typed, when gross is
        /// computed on the entered quantity. Every other amount starts at 0.
        /// </summary>
        private decimal qty = 1;
        private decimal rate = 0;
        private decimal gross = 0;
        private decimal discRate = 0;
        private decimal disc = 0;
        private decimal gmd = 0;
        private decimal assVal = 0;
        private decimal vatRate = 0;
        private decimal vat = 0;
        private decimal mAssVal = 0;
        private decimal mVatRate = 0;
        private decimal mVat = 0;
        private decimal cstRate = 0;
        private decimal cst = 0;
        private decimal net = 0;
        private decimal incRate = 0;
        private decimal st = 0;
        private decimal edCessRate = 0;
        private decimal edCess = 0;
        private decimal shEdCessRate = 0;
        private decimal shEdCess = 0;
        private decimal levyRate = 0;
        private decimal levy = 0;
        private decimal stRate = 0;
        private decimal mrpAmount = 0;
        private decimal grossMinusDisc = 0;
        private decimal cf = 0;
        private CommonMstData unit = new CommonMstData();
        private CommonMstData baseUnit = new CommonMstData();
        private decimal qtyInBase = 0;

        private string imagePath = string.Empty;
        private decimal mrpMinusRate = 0;
        private decimal mrpAmountMinusGross = 0;
        private decimal mrp = 0;

		/// <summary>
		/// When true, a Disc larger than Gross is kept; otherwise the Disc branch resets it to 0.
		/// </summary>
		public bool IsScheInc = false;

        public string StyleNo
        {
            get { return styleNo; }
            set
            {
                styleNo = value;
                FirePropertyChanged("StyleNo");
            }
        }

        public decimal IncRate
        {
            get { return incRate; }
            set
            {
                incRate = value;
                FirePropertyChanged("IncRate");
            }
        }

        public CommonMstData Article
        {
            get { return article; }
            set
            {
                article = value;
                FirePropertyChanged("Article");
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

        public CommonMstData Items
        {
            get { return items; }
            set
            {
                items = value;
                FirePropertyChanged("Items");
            }
        }

        public string Barcode
        {
            get { return barcode; }
            set
            {
                barcode = value;
                FirePropertyChanged("Barcode");
            }
        }

        public string ProductGroup
        {
            get { return productGroup; }
            set
            {
                productGroup = value;
                FirePropertyChanged("ProductGroup");
            }
        }

        public CommonMstData ProductBrand
        {
            get { return productBrand; }
            set
            {
                productBrand = value;
                FirePropertyChanged("ProductBrand");
            }
        }

        public CommonMstData ProductCategory
        {
            get { return productCategory; }
            set
            {
                productCategory = value;
                FirePropertyChanged("ProductCategory");
            }
        }

        public CommonMstData ProductSubCategory
        {
            get { return productSubCategory; }
            set
            {
                productSubCategory = value;
                FirePropertyChanged("ProductSubCategory");
            }
        }

        public CommonMstData ProductType
        {
            get { return productType; }
            set
            {
                productType = value;
                FirePropertyChanged("ProductType");
            }
        }

        public CommonMstData ProductSubType
        {
            get { return productSubType; }
            set
            {
                productSubType = value;
                FirePropertyChanged("ProductSubType");
            }
        }

        public CommonMstData ProductStyle
        {
            get { return productStyle; }
            set
            {
                productStyle = value;
                FirePropertyChanged("ProductStyle");
            }
        }

        public CommonMstData ProductVariant
        {
            get { return productVariant; }
            set
            {
                productVariant = value;
                FirePropertyChanged("ProductVariant");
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

        public decimal Balance
        {
            get { return balance; }
            set
            {
                balance = value;
                FirePropertyChanged("Balance");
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

        public CommonMstData Color
        {
            get { return color; }
            set
            {
                color = value;
                FirePropertyChanged("Color");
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

        public CommonMstData Size
        {
            get { return size; }
            set
            {
                size = value;
                FirePropertyChanged("Size");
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

        public decimal Rate
        {
            get { return rate; }
            set
            {
                rate = value;
                FirePropertyChanged("Rate");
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

        public decimal GMD
        {
            get { return gmd; }
            set
            {
                gmd = value;
                FirePropertyChanged("GMD");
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

        public decimal MAssVal
        {
            get { return mAssVal; }
            set
            {
                mAssVal = value;
                FirePropertyChanged("MAssVal");
            }
        }

        public decimal MVATRate
        {
            get { return mVatRate; }
            set
            {
                mVatRate = value;
                FirePropertyChanged("MVATRate");
            }
        }

        public decimal MVAT
        {
            get { return mVat; }
            set
            {
                mVat = value;
                FirePropertyChanged("MVAT");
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

        public decimal Net
        {
            get { return net; }
            set
            {
                net = value;
                FirePropertyChanged("Net");
            }
        }

        public decimal MRPAmountMinusGross
        {
            get { return mrpAmountMinusGross; }
            set
            {
                mrpAmountMinusGross = value;
                FirePropertyChanged("MRPAmountMinusGross");
            }
        }

        public decimal MRPMinusRate
        {
            get { return mrpMinusRate; }
            set
            {
                mrpMinusRate = value;
                FirePropertyChanged("MRPMinusRate");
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

        public CommonMstData Unit
        {
            get { return unit; }
            set
            {
                unit = value;
                FirePropertyChanged("Unit");
            }
        }

        public CommonMstData BaseUnit
        {
            get { return baseUnit; }
            set
            {
                baseUnit = value;
                FirePropertyChanged("BaseUnit");
            }
        }

        public decimal CF
        {
            get { return cf; }
            set
            {
                cf = value;
                FirePropertyChanged("CF");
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

        public decimal GrossMinusDisc
        {
            get { return grossMinusDisc; }
            set
            {
                grossMinusDisc = value;
                FirePropertyChanged("GrossMinusDisc");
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

        public decimal ST
        {
            get { return st; }
            set
            {
                st = value;
                FirePropertyChanged("ST");
            }
        }

        public decimal EdCessRate
        {
            get { return edCessRate; }
            set
            {
                edCessRate = value;
                FirePropertyChanged("EdCessRate");
            }
        }

        public decimal EdCess
        {
            get { return edCess; }
            set
            {
                edCess = value;
                FirePropertyChanged("EdCess");
            }
        }

        public decimal SHEdCessRate
        {
            get { return shEdCessRate; }
            set
            {
                shEdCessRate = value;
                FirePropertyChanged("SHEdCessRate");
            }
        }

        public decimal SHEdCess
        {
            get { return shEdCess; }
            set
            {
                shEdCess = value;
                FirePropertyChanged("SHEdCess");
            }
        }

        public decimal LevyRate
        {
            get { return levyRate; }
            set
            {
                levyRate = value;
                FirePropertyChanged("LevyRate");
            }
        }

        public decimal Levy
        {
            get { return levy; }
            set
            {
                levy = value;
                FirePropertyChanged("Levy");
            }
        }

        public decimal STRate
        {
            get { return stRate; }
            set
            {
                stRate = value;
                FirePropertyChanged("STRate");
            }
        }

        private string skuCode = string.Empty;
		public string SKUCode
		{
			get { return skuCode; }
			set
			{
				skuCode = value;
				FirePropertyChanged("SKUCode");
			}
		}

		private string eanCode = string.Empty;
		public string EANCode
		{
			get { return eanCode; }
			set
			{
				eanCode = value;
				FirePropertyChanged("EANCode");
			}
		}

		private string pluCode = string.Empty;
		public string PLUCode
		{
			get { return pluCode; }
			set
			{
				pluCode = value;
				FirePropertyChanged("PLUCode");
			}
		}

		private int uPLUG = 0;
		public int UPLUG
		{
			get { return uPLUG; }
			set
			{
				uPLUG = value;
				FirePropertyChanged("UPLUG");
			}
		}

        private string taxLableCode = string.Empty;
        public string TaxLableCode
        {
            get { return taxLableCode; }
            set
            {
                taxLableCode = value;
                FirePropertyChanged("TaxLableCode");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises PropertyChanged for the name and then runs the recalculation branch for that
        /// name. Nothing is recalculated when no handler is attached or the name is null or empty,
        /// so setting Qty or Rate on a detached instance leaves Gross and the amounts unchanged.
        /// Setters never compare the old and new values, so every assignment, even of the same
        /// value, runs the branch again.
        /// </summary>
        public void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // Listeners are notified before the dependent values change. Each dependent
                    // assignment below notifies again, so nested calls re-enter this method before
                    // the current branch finishes.
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    // Holds the unrounded assessable value from GetAssessableValue; CalcAssVal
                    // receives the copy rounded to 2 places.
                    decimal i = 0;

                    // Article and Items both feed Product, so choosing either one runs the whole
                    // Product branch. A null value is first swapped for an empty CommonMstData.
                    if (propertyName.Equals("Article"))
                    {
                        if (Article == null)
                        {
                            Article = new CommonMstData();
                        }

                        Product = article;
                    }
                    else if (propertyName.Equals("Items"))
                    {
                        if (Items == null)
                        {
                            Items = new CommonMstData();
                        }

                        Product = Items;
                    }
                    else if (propertyName.Equals("Product"))
                    {
                        // Product branch: reloads everything that depends on the item. BaseUnit
                        // must be set before Unit because the Unit branch compares their ids to
                        // pick CF. Unit must be set before the rate lookup because rates are
                        // filtered by unit.
                        if (Product == null)
                        {
                            Product = new CommonMstData();
                        }

                        if (Product != null)
                        {
                            // UnitList is cleared and refilled with the base unit first, followed
                            // by the sales unit when the product has one.
                            _viewModel.UnitList.Clear();
                            // Base-unit data is fetched once here and is used for the unit list,
                            // BaseUnit and IsNonInventory.
                            var _mstBaseUnitData = _mph.GetMstBaseUnitDataByGivenId(Product.Id);
                            _viewModel.UnitList.Add(_mstBaseUnitData.BaseUnit);
                            ImagePath = _mph.GetMstPhotoDataByGivenId(Product.Id);
                            Description = product.Description;

                            // A sales unit id above 0 makes the sales unit the default Unit.
                            // Otherwise Unit is the base unit, which gives CF = 1 in the Unit
                            // branch.
                            var _salesUnit = _mph.GetMstSalesUnitDataByGivenId(Product.Id);

                            if (_salesUnit > 0)
                            {
                                var tempData = new CommonMstData();
                                tempData = lh.GetCommonMstData(_salesUnit);
                                _viewModel.UnitList.Add(tempData);
                                BaseUnit = _mstBaseUnitData.BaseUnit;
                                Unit = tempData;
                            }
                            else
                            {
                                BaseUnit = _mstBaseUnitData.BaseUnit;
                                Unit = baseUnit;
                            }

                            IsNonInventory = Convert.ToBoolean(_mstBaseUnitData.IsNonInventory);

                            // Each attribute assignment goes through its setter, where a null
                            // attribute is replaced with an empty CommonMstData.
                            SetProductAttributes();

                            // Stock and return balances are read only when RMA is not enabled.
                            // With RMA on, Balance and ReturnBalance keep their previous values.
                            if (!LoginUserOptions.EnableRMA)
                            {
                                Balance = GetBalanceByBranchAndLocation(_viewModel._headerData.Branch.Id,
                                   _viewModel._headerData.Location.Id, _viewModel._headerData.StorageBin.Id, Product);

                                // ReturnBalance is looked up with the sales-invoice and
                                // sales-return menu ids, and only for a positive storage bin id.
                                if (Product != null && _viewModel._headerData.StorageBin != null && _viewModel._headerData.StorageBin.Id > 0)
                                    ReturnBalance = GetReturnBalanceByProductIdAndBinId(Product, _viewModel._headerData.StorageBin.Id, Convert.ToInt32(MenuItemId.SalesInvoice), Convert.ToInt32(MenuItemId.SalesReturn));
                            }

                            // The view model decides whether a product change reloads rates. When
                            // it does, MRP, Rate and DiscRate are replaced from the price list,
                            // which reruns the gross and discount math through their setters.
                            if (_viewModel.SetRateAndMRPByChangeOfProductOrUnit(product.Id))
                                SetRateMRPAndDiscRateByChangeOfProductOrUnit();

                            // Runs after the rate load, so a matching discount-structure row
                            // overrides the price-list DiscRate.
                            if (LoginUserOptions.EnableDiscStructureInSales)
                            {
                                GetDiscRateUsingDiscStructureProperties();
                            }

                            // AvailableQty comes from a separate AccountingPOSBodyData built on
                            // the same view model, for the header's branch, location and storage
                            // bin.
                            if (_viewModel != null)
                                AvailableQty = new AccountingPOSBodyData(_viewModel).GetBarcodeProductBalanceByBranchAndLocation(_viewModel._headerData.Branch.Id,
                               _viewModel._headerData.Location.Id, _viewModel._headerData.StorageBin.Id, Product);

                            // Tax rates are loaded last, after rate and discount have settled,
                            // because GST rates are chosen using the current grossMinusDisc and
                            // qty.
                            SetTaxRates();
                        }
                        else
                        {
                            Unit = null;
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

                        if (Unit != null)
                        {

                            // A unit equal to the base unit gives CF 1; any other unit takes its
                            // factor from the product's sales-unit record. If that record holds
                            // 12, then Qty 2 becomes QtyInBase 24 through the CF branch.
                            if (BaseUnit.Id == Unit.Id)
                                CF = 1;
                            else
                                CF = _mph.GetMstSalesUnitCFData(Product.Id, Unit.Id);

                            // Prices are filtered by unit, so changing the unit reloads MRP, Rate
                            // and DiscRate for that unit when the view model allows it.
                            if (_viewModel.SetRateAndMRPByChangeOfProductOrUnit(product.Id))
                                SetRateMRPAndDiscRateByChangeOfProductOrUnit();

                            if (LoginUserOptions.EnableDiscStructureInSales)
                            {
                                GetDiscRateUsingDiscStructureProperties();
                            }                            

                        }

                    }
                    else if (propertyName.Equals("CF"))
                    {
                        // Keeps the base-unit quantity in step when only the factor changes. Gross
                        // is not recomputed here.
                        QtyInBase = qty * cf;
                    }
                    else if (propertyName.Equals("Qty") || propertyName.Equals("Rate"))
                    {
                        // QtyInBase is refreshed first because GetGross multiplies it by rate when
                        // CalculateRateOnBaseQtyInSales is set. For example, Qty 2, CF 12 and Rate
                        // 5 give Gross 120 with that option and 10 without it.
                        QtyInBase = qty * cf;

                        Gross = GetGross();

                        // Assigning Disc runs the Disc branch, which updates GrossMinusDisc, the
                        // tax rates, Levy and CalcAssVal before control returns here. For example,
                        // Gross 250 at DiscRate 10 gives Disc 25.00.
                        Disc = Math.Round(gross * discRate / 100, 2);
                        // The discount-structure check may then replace DiscRate or set a flat
                        // Disc for the new quantity, since its slabs are picked by Qty.
                        GetDiscRateUsingDiscStructureProperties();
                        // GrossMinusDisc uses Disc, so a flat per-quantity discount from the
                        // discount structure lowers it as well. Assigning it reloads the tax
                        // rates, because the GST rate is looked up against this value.
                        GrossMinusDisc = gross - disc;

                        // The assessable value is recomputed after the final Disc. The CalcAssVal
                        // branch then derives the tax amounts, AssVal and Net.
                        i = GetAssessableValue();
                        CalcAssVal = Math.Round(i, 2);

                        // IncRate depends on the new gross and qty, so it is refreshed after both.
                        SetIncRate();

                        // For example, MRP 120, Rate 100 and Qty 3 with Gross 300 give
                        // MRPMinusRate 20, MRPAmount 360 and MRPAmountMinusGross 60.
                        MRPMinusRate = mrp - rate;
                        MRPAmount = qty * mrp;
                        MRPAmountMinusGross = (MRPAmount - Gross);

                    }
                    else if (propertyName == "MRP")
                    {
                        // A new MRP refreshes only these three MRP-based figures; Gross and the
                        // taxes are untouched.
                        MRPMinusRate = mrp - rate;
                        MRPAmount = qty * mrp;
                        MRPAmountMinusGross = (MRPAmount - Gross);
                    }

                    else if (propertyName.Equals("DiscRate"))
                    {
                        // Disc follows DiscRate as a percentage of the current gross, rounded to 2
                        // places. A zero rate clears Disc, which also wipes out a flat
                        // per-quantity discount.
                        if (DiscRate != 0)
                        {
                            Disc = Math.Round(gross * discRate / 100, 2);
                        }
                        else
                        {
                            Disc = 0;
                        }
                    }

                    else if (propertyName.Equals("Disc"))
                    {
                        // GrossMinusDisc is assigned before the assessable value is taken, so its
                        // branch refreshes the tax rates and Levy first; GetAssessableValue adds
                        // Levy in the exclusive case.
                        GrossMinusDisc = gross - disc;

                        i = GetAssessableValue();
                        CalcAssVal = Math.Round(i, 2);
                        // Setting Disc to 0 re-enters this branch, which recomputes GrossMinusDisc
                        // and CalcAssVal with no discount.
                        if (Disc > Gross && !IsScheInc)
                            Disc = 0;
                    }
                    else if (propertyName.Equals("VATRate"))
                    {
                        // Every tax-rate change (VATRate, CSTRate, STRate, EdCessRate,
                        // SHEdCessRate, CessRate, LevyRate) recomputes CalcAssVal, whose branch
                        // turns the rates into amounts. MVATRate has no branch, so changing it
                        // alone recomputes nothing.
                        i = GetAssessableValue();
                        CalcAssVal = Math.Round(i, 2);
                    }
                    else if (propertyName.Equals("CSTRate"))
                    {
                        i = GetAssessableValue();
                        CalcAssVal = Math.Round(i, 2);
                    }
                    else if (propertyName.Equals("GrossMinusDisc"))
                    {
                        // Tax rates are reloaded on every change of GrossMinusDisc because the GST
                        // helper is given this value and qty. Levy then uses the LevyRate just
                        // loaded; for example, GrossMinusDisc 200 at LevyRate 1 gives Levy 2.00.
                        SetTaxRates();

                        Levy = Math.Round((grossMinusDisc * levyRate) / 100, 2);
                    }
                    else if (propertyName.Equals("STRate"))
                    {
                        i = GetAssessableValue();
                        CalcAssVal = Math.Round(i, 2);
                    }
                    else if (propertyName.Equals("EdCessRate"))
                    {
                        i = GetAssessableValue();
                        CalcAssVal = Math.Round(i, 2);
                    }
                    else if (propertyName.Equals("SHEdCessRate"))
                    {
                        i = GetAssessableValue();
                        CalcAssVal = Math.Round(i, 2);
                    }
                    else if (propertyName.Equals("CessRate"))
                    {
                        i = GetAssessableValue();
                        CalcAssVal = Math.Round(i, 2);
                    }
                    else if (propertyName.Equals("LevyRate"))
                    {
                        // Levy is refreshed before the assessable value because the exclusive
                        // formula adds it.
                        Levy = Math.Round((grossMinusDisc * levyRate) / 100, 2);
                        i = GetAssessableValue();
                        CalcAssVal = Math.Round(i, 2);
                    }
                    else if (propertyName.Equals("CalcAssVal"))
                    {
                        // The unrounded value i is used for the amounts below, not the rounded
                        // CalcAssVal.
                        i = GetAssessableValue();

                        // Each tax amount is a percentage of i rounded to 2 places, except EdCess
                        // and SHEdCess, which are percentages of the ST amount. For example, i
                        // 1000, STRate 10 and EdCessRate 2 give ST 100.00 and EdCess 2.00.
                        VAT = Math.Round((i * vatRate) / 100, 2);
                        CST = Math.Round((i * cstRate) / 100, 2);
                        ST = Math.Round((i * stRate) / 100, 2);
                        EdCess = Math.Round((st * edCessRate) / 100, 2);
                        SHEdCess = Math.Round((st * shEdCessRate) / 100, 2);
                        Cess = Math.Round((i * cessRate) / 100, 2);

                        // In inclusive mode the taxes are carved out of grossMinusDisc, and add
                        // absorbs what rounding left over so that Net matches grossMinusDisc. For
                        // example, gross 100 at VAT 18% gives i = 84.74576…, VAT 15.25, add
                        // 0.00424, AssVal 84.75 and Net 100.00.
                        if (_viewModel._summaryData.Inclusive)
                        {
                            // add is measured against grossMinusDisc, which, like i, comes from
                            // gross minus Disc.
                            decimal add = grossMinusDisc - (i + st + edCess + shEdCess + vat + cst + cess);

                            AssVal = Math.Round(i + add, 2);
                            Net = Math.Round(assVal + st + edCess + shEdCess + vat + cst + cess, 2);
                        }
                        else
                        {
                            // In exclusive mode AssVal is i itself, which already includes Levy,
                            // and Net adds every tax amount on top. For example, i 1000 at VAT 5%
                            // gives Net 1050.00.
                            AssVal = Math.Round(i, 2);
                            Net = Math.Round(i + st + edCess + shEdCess + vat + cst + cess, 2);
                        }
                    }
                    else if (propertyName == "Executive")
                    {
                        // These attribute branches only replace a null value with an empty
                        // CommonMstData. The reassignment re-enters this method once more with a
                        // non-null value, so readers get an empty record instead of null after the
                        // assignment completes.
                        if (Executive == null)
                        {
                            Executive = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Color")
                    {
                        if (Color == null)
                        {
                            Color = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Size")
                    {
                        if (Size == null)
                        {
                            Size = new CommonMstData();
                        }
                    }
                    else if (propertyName == "ProductBrand")
                    {
                        if (ProductBrand == null)
                        {
                            ProductBrand = new CommonMstData();
                        }
                    }
                    else if (propertyName == "ProductCategory")
                    {
                        if (ProductCategory == null)
                        {
                            ProductCategory = new CommonMstData();
                        }
                    }
                    else if (propertyName == "ProductSubCategory")
                    {
                        if (ProductSubCategory == null)
                        {
                            ProductSubCategory = new CommonMstData();
                        }
                    }
                    else if (propertyName == "ProductSubCategory")
                    {
                        if (ProductSubCategory == null)
                        {
                            ProductSubCategory = new CommonMstData();
                        }
                    }
                    else if (propertyName == "ProductType")
                    {
                        if (ProductType == null)
                        {
                            ProductType = new CommonMstData();
                        }
                    }
                    else if (propertyName == "ProductSubType")
                    {
                        if (ProductSubType == null)
                        {
                            ProductSubType = new CommonMstData();
                        }
                    }
                    else if (propertyName == "ProductStyle")
                    {
                        if (ProductStyle == null)
                        {
                            ProductStyle = new CommonMstData();
                        }
                    }
                    else if (propertyName == "ProductVariant")
                    {
                        if (ProductVariant == null)
                        {
                            ProductVariant = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Percentage")
                    {
                        // Values above 100 are reset to 0; negative values pass unchanged.
                        if (percentage > 100)
                        {
                            Percentage = 0;
                        }
                    }
                    else if (propertyName == "Rack")
                    {
                        if (Rack == null)
                        {
                            Rack = new CommonMstData();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns 0 without a lookup unless the product id, the bin id and both menu ids are all
        /// positive.
        /// </summary>
        public decimal GetReturnBalanceByProductIdAndBinId(CommonMstData givenProduct, long binId, int invoiceMenuId, int returnMenuId)
        {
            if (givenProduct.Id > 0 && binId > 0 && invoiceMenuId > 0 && returnMenuId > 0)
            {
                return _mph.GetProductMstReturnBalanceDataByGivenIdAndBinId(givenProduct.Id, binId, invoiceMenuId, returnMenuId);
            }
            else
                return 0;
        }

        /// <summary>
        /// Returns the Balance of the first stock row that matches the branch, location and storage
        /// bin exactly. It returns 0 when the product or bin id is not positive, when the product
        /// has no balance rows, or when no row matches. Branch and location ids are not checked
        /// before filtering.
        /// </summary>
        public decimal GetBalanceByBranchAndLocation(long branchId, long locationId, long storageBinId, CommonMstData givenProduct)
        {
            if (givenProduct.Id > 0 && storageBinId > 0)
            {
                var clonedList = _mph.GetProductMstBalanceDataByGivenId(givenProduct.Id);

                if (clonedList != null && clonedList.Count > 0)
                {

                    List<ItemBalanceData> outputData = clonedList.Where(x => x.BranchId.Equals(branchId) && x.LocationId.Equals(locationId)
                                          && x.StorageBinId.Equals(storageBinId)).ToList();

                    if (outputData != null && outputData.Count > 0)
                    {
                        return outputData[0].Balance;
                    }
                }
                else
                    return 0;

            }
            return 0;
        }

        /// <summary>
        /// When sales are inclusive, IncRate is the per-unit rate with all taxes taken out;
        /// otherwise it is the entered Rate. For example, Gross 236, Qty 2 and VATRate 18 give 236
        /// × 100 / 118 / 2 = 100. With qty 0 or below, the old IncRate stays. This reads
        /// LoginUserOptions.InclusiveInSales, while the assessable value reads
        /// _summaryData.Inclusive.
        /// </summary>
        public void SetIncRate()
        {
            if (LoginUserOptions.InclusiveInSales)
            {
                if (qty > 0)
                {
                    // The divisor is 100 plus STRate, plus STRate scaled by EdCessRate +
                    // SHEdCessRate, plus the VAT, CST and cess rates, the same as in
                    // GetAssessableValue. The discount is not taken off here.
                    IncRate = gross * 100 / (100 + (stRate + (stRate * (edCessRate + shEdCessRate) / 100)) + vatRate + cstRate + cessRate) / qty;
                }

            }
            else
            {
                IncRate = Rate;
            }

        }

        /// <summary>
        /// Inclusive: the discounted gross already contains the taxes, so it is divided by 100 plus
        /// the combined rate; 118 at VAT 18% gives 100. Exclusive: the discounted gross plus Levy.
        /// </summary>
        private decimal GetAssessableValue()
        {
            if (_viewModel._summaryData.Inclusive)
            {
                return ((gross - disc) * 100 / (100 + stRate + (stRate * (edCessRate + shEdCessRate) / 100) + vatRate + cstRate + cessRate));
            }
            else
                return ((gross - disc) + levy);
        }

        /// <summary>
        /// Gross is rate times either the base-unit quantity or the entered quantity, chosen by
        /// CalculateRateOnBaseQtyInSales.
        /// </summary>
        private decimal GetGross()
        {
            if (LoginUserOptions.CalculateRateOnBaseQtyInSales)
            {
                return (qtyInBase * rate);
            }
            else
                return (qty * rate);
        }

        /// <summary>
        /// Copies the seven attributes from an already loaded ItemMstData instead of querying by
        /// id. ProductGroup still comes from the current product field, not from productMst.
        /// </summary>
        private void SetProductAttributes(ItemMstData productMst)
        {
            ProductGroup = product.Group.Name;

            ProductBrand = productMst.AttributesData.Brand;
            ProductCategory = productMst.AttributesData.Category;
            ProductSubCategory = productMst.AttributesData.SubCategory;
            ProductType = productMst.AttributesData.Type;
            ProductSubType = productMst.AttributesData.SubType;
            ProductStyle = productMst.AttributesData.Style;
            ProductVariant = productMst.AttributesData.Variant;
        }

        /// <summary>
        /// Loads the product's attributes by Product.Id and assigns each one through its setter.
        /// The group name is read from product.Group.
        /// </summary>
        private void SetProductAttributes()
        {
            var _mstAttributes = _mph.GetMstAttributesDataByGivenId(Product.Id);

            ProductGroup = product.Group.Name;

            ProductBrand = _mstAttributes.Brand;
            ProductCategory = _mstAttributes.Category;
            ProductSubCategory = _mstAttributes.SubCategory;
            ProductType = _mstAttributes.Type;
            ProductSubType = _mstAttributes.SubType;
            ProductStyle = _mstAttributes.Style;
            ProductVariant = _mstAttributes.Variant;
        }

        /// <summary>
        /// Loads the price-list row in effect on the header date for the current product, unit and
        /// header price list, and copies its MRP, MinRate, Rate, MaxRate, NLC and DiscRate. With no
        /// price list, no rates or no matching row, all six become 0. The discount structure, when
        /// enabled, is reapplied afterwards so it can override the price-list DiscRate.
        /// </summary>
        public void SetRateMRPAndDiscRateByChangeOfProductOrUnit()
        {
		    var headerDate = _viewModel._headerData.Date;
		    var headerPriceListId = _viewModel._headerData.PriceList.Id;
		
            // A header price list id of 0 or below skips the lookup and zeroes the six values.
            if (headerPriceListId > 0)
            {
                var productRates = new List<ItemRatesData>();

                productRates = _mph.GetMstRatesDataByGivenId(Product.Id);

                if (productRates.Count > 0)
                {

                    // The rows are sorted by EffectiveFrom descending before filtering, and Where
                    // keeps that order, so element 0 is the latest row not after the header date.
                    // A row effective after the header date is dropped even if it is the newest.
                    var output = productRates.OrderByDescending(rd => rd.EffectiveFrom)
                                    .Where(rd => rd.EffectiveFrom <= headerDate)
                                    .Where(rd => rd.PriceList.Id.Equals(headerPriceListId))
                                    .Where(rd => rd.Unit.Id.Equals(unit.Id));

                    var clonedList = output.ToList();

                    if (clonedList.Count > 0)
                    {
                        // MRP is set before Rate, so the MRP figures computed in the Rate branch
                        // use the new MRP. DiscRate comes after Rate, so its branch recomputes
                        // Disc on the new gross.
                        MRP = clonedList[0].MRP;
                        MinRate = clonedList[0].MinRate;
                        Rate = clonedList[0].Rate;
                        MaxRate = clonedList[0].MaxRate;
                        NLC = clonedList[0].NLC;
                        DiscRate = clonedList[0].DiscRate;

                        if(LoginUserOptions.EnableDiscStructureInSales)
						{
							GetDiscRateUsingDiscStructureProperties();
						}
                    }
                    else
                    {
                        MRP = 0;
                        MinRate = 0;
                        Rate = 0;
                        MaxRate = 0;
                        NLC = 0;
                        DiscRate = 0;

                        if(LoginUserOptions.EnableDiscStructureInSales)
						{
							GetDiscRateUsingDiscStructureProperties();
						}
                    }
                }
                else
                {
                    MRP = 0;
                    MinRate = 0;
                    Rate = 0;
                    MaxRate = 0;
                    NLC = 0;
                    DiscRate = 0;

                    if(LoginUserOptions.EnableDiscStructureInSales)
					{
						GetDiscRateUsingDiscStructureProperties();
					}
                }
            }
            else
            {
                MRP = 0;
                MinRate = 0;
                Rate = 0;
                MaxRate = 0;
                NLC = 0;
                DiscRate = 0;

                if(LoginUserOptions.EnableDiscStructureInSales)
				{
					GetDiscRateUsingDiscStructureProperties();
				}
            }
        }

        /// <summary>
        /// Chooses tax rates for the header tax class: the product's own tax rows first, then, when
        /// CalculateProductGroupWiseTaxes is on and the product has none, the rows of
        /// Product.ParentId. With tax class id 0 or no rows found, all six rates drop to 0, and
        /// each assignment triggers its own CalcAssVal recalculation.
        /// </summary>
        public void SetTaxRates()
        {
            var headerDate = _viewModel._headerData.Date;
            var taxClass = _viewModel._headerData.TaxClass;
            if (taxClass.Id > 0)
            {
                var productTaxes = _mph.GetMstTaxesDataByGivenId(Product.Id);

                if (productTaxes != null && productTaxes.Count > 0)
                {
                    SetProductTaxes(headerDate, taxClass, productTaxes);
                }
                else
                {
                    if (LoginUserOptions.CalculateProductGroupWiseTaxes)
                    {
                        // The parent's rows are used only when the product has no tax rows at all.
                        // If the product has rows but none match the class or date,
                        // SetProductTaxes zeroes the rates without consulting the parent.
                        productTaxes = _mph.GetMstTaxesDataByGivenId(Product.ParentId);
                        if (productTaxes != null && productTaxes.Count > 0)
                        {
                            SetProductTaxes(headerDate, taxClass, productTaxes);
                        }
                        else
                        {
                            VATRate = 0;
                            MVATRate = 0;
                            CSTRate = 0;
                            STRate = 0;
                            CessRate = 0;
                            LevyRate = 0;
                        }
                    }
                    else
                    {
                        VATRate = 0;
                        MVATRate = 0;
                        CSTRate = 0;
                        STRate = 0;
                        CessRate = 0;
                        LevyRate = 0;
                    }
                }
            }
            else
            {
                VATRate = 0;
                MVATRate = 0;
                CSTRate = 0;
                STRate = 0;
                CessRate = 0;
                LevyRate = 0;
            }
        }

        /// <summary>
        /// Picks the latest tax row for the class that is effective on the header date, finds its
        /// rate set in the session tax-rate list, and spreads that set over the rate properties
        /// according to the tax type reported by GSTHelper. Every path sets VATRate, CSTRate,
        /// STRate, CessRate and LevyRate. MVATRate is written only in the label-code case and in
        /// the zero fallbacks, and EdCessRate and SHEdCessRate are never written here.
        /// </summary>
        private void SetProductTaxes(DateTime headerDate, CommonMstData taxClass, List<ItemTaxesData> taxesDataSource)
        {
            var output = taxesDataSource.OrderByDescending(vd => vd.EffectiveFrom)
                                           .Where(vd => vd.EffectiveFrom <= headerDate)
                                           .Where(vd => vd.TaxClass.Id.Equals(taxClass.Id));

            var taxList = output.ToList();

            // No rate set can match when the session tax-rate list is empty, so that case also
            // falls through to zero rates.
            if (taxList != null && taxList.Count > 0 && LoginUserSession._taxRatesDataList.Count > 0)
            {

                // Element 0 of taxList is the latest effective row, because the descending order
                // survives the Where filters.
                var output1 = LoginUserSession._taxRatesDataList.Where(x => x.BaseData.Id.Equals(taxList[0].TaxRates.Id)).ToList();

                if (output1.Count > 0)
                {
                    var tempData = output1[0];
                    // taxTypeId and TaxLableCode record which rate set was applied. The outer
                    // fallback below clears TaxLableCode but leaves taxTypeId as it was.
                    taxTypeId = tempData.TaxTypeId;
                    TaxLableCode = tempData.BaseData.Code;

                    var gstHelper = new TalleTor.Helpers.GSTHelper();

                    // GST type: the helper returns the rate stored in VATRate and passes a second
                    // rate out into STRate; both are given grossMinusDisc and qty. The rate set's
                    // EdCessRate becomes CessRate.
                    if (gstHelper.IsGSTTaxTypeId(tempData))
                    {
                        decimal EdCessRateTemp = 0;
                        VATRate = gstHelper.SetProductGSTTaxes(tempData, grossMinusDisc, qty, out EdCessRateTemp);

                        STRate = EdCessRateTemp;

                        CSTRate = 0;
                        CessRate = tempData.EdCessRate;
                        LevyRate = 0;
                    }
                    else if (gstHelper.IsIGSTTaxType(tempData))
                    {
                        // IGST type: the whole rate returned by the helper goes into CSTRate, VAT
                        // and ST are zeroed, and the cess again comes from EdCessRate.
                        CSTRate = gstHelper.SetProductIGSTTaxes(tempData, grossMinusDisc, qty);

                        VATRate = 0;
                        STRate = 0;
                        CessRate = tempData.EdCessRate;
                        LevyRate = 0;
                    }
                    else if (gstHelper.IsLevyVATTaxType(tempData))
                    {
                        // Levy-VAT type: VATRate comes from the set's VATRate, and LevyRate from
                        // its SHEdCessRate field.
                        VATRate = tempData.VATRate;

                        LevyRate = tempData.SHEdCessRate;

                        STRate = 0;
                        CSTRate = 0;
                        CessRate = 0;
                    }
                    else
                    {

                        // Other types: a label code equal to "b" in any letter case routes the VAT
                        // rate into MVATRate instead of VATRate. CSTRate is copied and the
                        // remaining rates are zeroed.
                        if (TaxLableCode.ToLower().Equals("b"))
                        {
                            MVATRate = tempData.VATRate;
                            VATRate = 0;
                        }
                        else
                        {
                            VATRate = tempData.VATRate;
                        }

                        CSTRate = tempData.CSTRate;
                        STRate = 0;

                        CessRate = 0;
                        LevyRate = 0;
                    }
                }
                else
                {
                    // The rate set is not in the session list, so all rates and both type markers
                    // are cleared.
                    VATRate = 0;
                    MVATRate = 0;
                    CSTRate = 0;
                    STRate = 0;
                    CessRate = 0;
                    LevyRate = 0;
                    taxTypeId = 0;
                    TaxLableCode = string.Empty;
                }
            }
            else
            {
                VATRate = 0;
                MVATRate = 0;
                CSTRate = 0;
                STRate = 0;
                CessRate = 0;
                LevyRate = 0;

                TaxLableCode = string.Empty;
            }
        }

        /// <summary>
        /// Looks for a discount-structure row for the header's structure, effective on the header
        /// date, with a slab quantity not above Qty. It tries, in order, the product, its ancestors
        /// in the master tree, its brand and its category. The first level with any row applies
        /// that row and stops; if no level has one, DiscRate goes back to the price-list value.
        /// Nothing happens when the option is off, the session list is empty, the header structure
        /// or product id is 0, or Qty is not positive.
        /// </summary>
        private void GetDiscRateUsingDiscStructureProperties()
        {
            if (LoginUserOptions.EnableDiscStructureInSales)
            {
                if (LoginUserSession._discStructureMstDataList != null && LoginUserSession._discStructureMstDataList.Count > 0)
                {
                    if (_viewModel._headerData.DiscStructure.Id > 0 && Product.Id > 0)
                    {

                        // Only rows of the structure selected in the header take part in the
                        // searches below.
                        var tempDiscStuctureList = LoginUserSession._discStructureMstDataList.Where(x => x.MstId.Equals(_viewModel._headerData.DiscStructure.Id)).ToList();

                        if (tempDiscStuctureList != null && tempDiscStuctureList.Count > 0)
                        {
                            bool isContinueLoop = false;

                            bool isContinueLoop1 = false;
                            bool isContinueLoop2 = false;
                            bool isContinueLoop4 = false;

                            if (Qty > 0)
                            {
                                // Brand and category ids are read up front for the last two search
                                // levels.
                                var mstAttributes = _mph.GetMstAttributesDataByGivenId(Product.Id);

                                var BrandId = mstAttributes.Brand.Id;
                                var CategoryId = mstAttributes.Category.Id;

                                // The second OrderByDescending becomes the main key, and because
                                // LINQ sorting is stable, EffectiveFrom breaks ties. The largest
                                // slab at or below Qty wins, with the latest row first among equal
                                // slabs. For example, slabs 1, 5 and 10 with Qty 7 pick slab 5.
                                var output = tempDiscStuctureList.OrderByDescending(rd => rd.EffectiveFrom)
                                    .OrderByDescending(x => x.Qty)
                                    .Where(rd => rd.EffectiveFrom.Date <= _viewModel._headerData.Date.Date)
                                    .Where(x => x.Qty <= Qty)
                                    .Where(rd => rd.ItemId.Equals(Product.Id));

                                // A match on the product itself ends the search.
                                isContinueLoop = GetContinueLoop(output);

                                if (isContinueLoop) { return; }

								var condition = false;

								CommonMstData fromLoop = new CommonMstData();

								// The walk starts from the product's own master record. The loop
								// moves to the parent before matching, so the product itself is
								// not checked again.
								fromLoop = lh.GetMasterDataFromDataBaseUsingMstId(Product.Id.ToString());

								do
								{
									// Each pass steps one level up. The loop stops after the
									// record whose ParentId is 0 has been checked, or as soon as a
									// level matches.
									fromLoop = lh.GetMasterDataFromDataBaseUsingMstId(fromLoop.ParentId.ToString());

									if(tempDiscStuctureList != null && tempDiscStuctureList.Count > 0)
									{
										// Uses the same slab rule as for the product, matched
										// against the ancestor's id.
										var output1 = tempDiscStuctureList.OrderByDescending(rd => rd.EffectiveFrom)
										.OrderByDescending(x => x.Qty)
										.Where(rd => rd.EffectiveFrom.Date <= _viewModel._headerData.Date.Date)
										.Where(x => x.Qty <= Qty)
										.Where(rd => rd.ItemId.Equals(fromLoop.Id));

										isContinueLoop4 = GetContinueLoop(output1);

										if (isContinueLoop4)
										{
											condition = true;
											break;
										}
									}

								}while (fromLoop.ParentId != 0);

								// condition tells the code after the loop that an ancestor's row
								// was applied.
								if (condition) { return; }

                                // Brand and category are tried only when neither the item nor any
                                // ancestor matched.
                                var output2 = tempDiscStuctureList.OrderByDescending(rd => rd.EffectiveFrom)
                                    .OrderByDescending(x => x.Qty)
                                    .Where(rd => rd.EffectiveFrom.Date <= _viewModel._headerData.Date.Date)
                                    .Where(x => x.Qty <= Qty)
                                    .Where(rd => rd.ItemId.Equals(BrandId));

                                isContinueLoop1 = GetContinueLoop(output2);

                                if (isContinueLoop1) { return; }

                                var output3 = tempDiscStuctureList.OrderByDescending(rd => rd.EffectiveFrom)
                                    .OrderByDescending(x => x.Qty)
                                    .Where(rd => rd.EffectiveFrom.Date <= _viewModel._headerData.Date.Date)
                                    .Where(x => x.Qty <= Qty)
                                    .Where(rd => rd.ItemId.Equals(CategoryId));

                                isContinueLoop2 = GetContinueLoop(output3);

                                if (isContinueLoop2) { return; }


                                // No row matched at any level, so the price-list DiscRate replaces
                                // any earlier structure discount; its branch also recomputes or
                                // clears Disc.
                                SetDiscRateInDiscStructure();

                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Materialises the query and, when it has rows, applies the first one through GetDiscRate
        /// and returns true so the caller stops searching. Returns false for null or empty input.
        /// </summary>
        private bool GetContinueLoop(IEnumerable<DiscStructureMstData> output)
        {
            List<DiscStructureMstData> subList = new List<DiscStructureMstData>();

            if (output != null)
            {
                subList = output.ToList();
                if (subList != null && subList.Count > 0)
                {
                    GetDiscRate(subList);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// A positive DiscRate on the row is copied, and its branch turns it into Disc. Otherwise
        /// the row is a flat discount: DiscRate is cleared first because its branch sets Disc to 0,
        /// and then Disc = DiscPerQty × Qty, for example 2.5 × 4 = 10. The Disc branch still resets
        /// this value to 0 if it exceeds Gross and IsScheInc is false.
        /// </summary>
        private void GetDiscRate(List<DiscStructureMstData> list)
        {
            if (list != null && list.Count > 0)
            {
                if (list[0].DiscRate > 0)
                {
                    DiscRate = list[0].DiscRate;
                }
                else
                {
                    if (DiscRate > 0)
                    {
                        DiscRate = 0;
                    }

                    Disc = list[0].DiscPerQty * Qty;
                }
            }
        }

		/// <summary>
		/// Reapplies only the DiscRate of the price-list row for the current product, unit and
		/// header price list that is effective on the header date, or 0 when there is none. Unlike
		/// SetRateMRPAndDiscRateByChangeOfProductOrUnit, it leaves MRP and Rate alone and does not
		/// require a positive price list id.
		/// </summary>
		public void SetDiscRateInDiscStructure()
        {
            var headerDate = _viewModel._headerData.Date;
		    var headerPriceListId = _viewModel._headerData.PriceList.Id;
		
            var productRates = new List<ItemRatesData>();

            productRates = _mph.GetMstRatesDataByGivenId(Product.Id);

            if (productRates != null && productRates.Count > 0)
            {

                // Uses the same filter and latest-first rule as the main rate lookup, so element 0
                // is the newest row on or before the header date.
                var output = productRates.OrderByDescending(rd => rd.EffectiveFrom)
                                .Where(rd => rd.EffectiveFrom <= headerDate)
                                .Where(rd => rd.PriceList.Id.Equals(headerPriceListId))
                                .Where(rd => rd.Unit.Id.Equals(unit.Id));

                var clonedList = output.ToList();

                if (clonedList.Count > 0)
                {
                    DiscRate = clonedList[0].DiscRate;
                }
                else
                {
                    DiscRate = 0;
                }
            }
            else
            {
                DiscRate = 0;
            }
        }
    }
}
