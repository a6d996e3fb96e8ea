/*
 * Keeps one body line of a voucher (product, units, quantities, rates, discounts, taxes, locations
 * and stock balance) as a bindable row, and recalculates the dependent amounts whenever a property
 * is assigned. Every setter except those of BSDDataSource and RNo calls FirePropertyChanged, which
 * raises PropertyChanged and then branches on the property name. Qty, Rate, Disc and DiscRate
 * drive Gross and the discounts, and these feed GrossMinusDisc and CalcAssVal. CalcAssVal then
 * yields the tax amounts, AssVal and Net, and asks the owning view model to refresh its footer.
 * Setting Product or Unit loads units, rates, MRP, attributes and tax rates through
 * MasterPropertiesHelper, and Product or StorageBin changes refresh Balance for every row in the
 * view model's body list. Header values such as Inclusive, ExchangeRate, TaxClass, PriceList,
 * Date, Branch and Location are read from the view model during each pass, so the row needs a view
 * model whose header data is set.
 */
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows;

namespace PrivoLia
{
    /// <summary>
    /// The recalculation chain runs inside the notification method itself, so assigning a property
    /// from code has the same effects as editing it through a binding.
    /// </summary>
    public class InterBranchBodyData : INotifyPropertyChanged, IInterBranchBodyData
    {
        /// <summary>
        /// Gives access to the header data read in almost every branch, to the body row list whose
        /// balances this row may overwrite, and to UpdateFooterData, which is called after each
        /// CalcAssVal pass.
        /// </summary>
        InterBranchViewModel _viewModel;
        /// <summary>
        /// Resolves product master data by product id: preferences, base unit, alternative units,
        /// rates, taxes, attributes, photo and stock balances.
        /// </summary>
        MasterPropertiesHelper _mph;

        /// <summary>
        /// The view model is stored as given. Most recalculation branches dereference it and its
        /// _headerData, so a row needs a non-null view model before Qty, Rate, Disc, Product or any
        /// tax rate is set.
        /// </summary>
        public InterBranchBodyData(InterBranchViewModel viewModel)
        {
            _viewModel = viewModel;
            _mph = new MasterPropertiesHelper();
        }

        /// <summary>
        /// The PendingOrder* strings are display values only; no branch of FirePropertyChanged
        /// reacts to them.
        /// </summary>
        private string pendingOrderVNo = string.Empty;
        public string PendingOrderVNo
        {
            get { return pendingOrderVNo; }
            set
            {
                pendingOrderVNo = value;
                FirePropertyChanged("PendingOrderVNo");
            }
        }

        private string pendingOrderDate = string.Empty;
        public string PendingOrderDate
        {
            get { return pendingOrderDate; }
            set
            {
                pendingOrderDate = value;
                FirePropertyChanged("PendingOrderDate");
            }
        }

        private string pendingOrderRefBillNo = string.Empty;
        public string PendingOrderRefBillNo
        {
            get { return pendingOrderRefBillNo; }
            set
            {
                pendingOrderRefBillNo = value;
                FirePropertyChanged("PendingOrderRefBillNo");
            }
        }

        private string pendingOrderRefBillDate = string.Empty;
        public string PendingOrderRefBillDate
        {
            get { return pendingOrderRefBillDate; }
            set
            {
                pendingOrderRefBillDate = value;
                FirePropertyChanged("PendingOrderRefBillDate");
            }
        }

        /// <summary>
        /// SchemeDiscRate and SchemeQty are stored and notified, and no calculation in this class
        /// reads them.
        /// </summary>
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

        /// <summary>
        /// These pending identifiers are carried for the caller; setting them starts no
        /// recalculation.
        /// </summary>
        private long strPendingTransId = 0;
        public long StrPendingTransId
        {
            get { return strPendingTransId; }
            set
            {
                strPendingTransId = value;
                FirePropertyChanged("StrPendingTransId");
            }
        }

        private int reqPendingTypeId = 0;
        public int ReqPendingTypeId
        {
            get { return reqPendingTypeId; }
            set
            {
                reqPendingTypeId = value;
                FirePropertyChanged("ReqPendingTypeId");
            }
        }

        private long reqPendingId = 0;
        public long ReqPendingId
        {
            get { return reqPendingId; }
            set
            {
                reqPendingId = value;
                FirePropertyChanged("ReqPendingId");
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
        /// CostCentre has a null guard in FirePropertyChanged: assigning null is replaced by a
        /// fresh empty CommonMstData, so readers can use CostCentre.Id directly.
        /// </summary>
        private CommonMstData costCentre = new CommonMstData();
        public CommonMstData CostCentre
        {
            get { return costCentre; }
            set
            {
                costCentre = value;
                FirePropertyChanged("CostCentre");
            }
        }

        private string voucherSeries = string.Empty;
        public string VoucherSeries
        {
            get { return voucherSeries; }
            set
            {
                voucherSeries = value;
                FirePropertyChanged("VoucherSeries");
            }
        }

        private int voucherNo = 0;
        public int VoucherNo
        {
            get { return voucherNo; }
            set
            {
                voucherNo = value;
                FirePropertyChanged("VoucherNo");
            }
        }

        /// <summary>
        /// ToBranch has the same null guard as CostCentre.
        /// </summary>
        private CommonMstData toBranch = new CommonMstData();
        public CommonMstData ToBranch
        {
            get { return toBranch; }
            set
            {
                toBranch = value;
                FirePropertyChanged("ToBranch");
            }
        }

        /// <summary>
        /// The setter swaps the whole collection without raising PropertyChanged, so a binding to
        /// BSDDataSource only follows changes made inside the collection it first read.
        /// </summary>
        private ObservableCollection<BranchStockDistributionData> bsdDataSource = new ObservableCollection<BranchStockDistributionData>();
        public ObservableCollection<BranchStockDistributionData> BSDDataSource
        {
            get { return bsdDataSource; }
            set
            { bsdDataSource = value; }
        }

        /// <summary>
        /// Filled from the base-unit record when Product changes.
        /// </summary>
        private string hSN = string.Empty;
        public string HSN
        {
            get { return hSN; }
            set
            {
                hSN = value;
                FirePropertyChanged("HSN");
            }
        }

        /// <summary>
        /// Assigning CalcAssVal is what produces VAT, CST, ST, Cess, AssVal and Net and refreshes
        /// the footer. Every assignment in this class rounds it to 2 places first, and the setter
        /// fires even for an unchanged value, so each tax-rate change repeats the whole tax pass.
        /// </summary>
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

        /// <summary>
        /// A public field rather than a property: SetProductTaxes writes the tax type of the chosen
        /// rate record here, and no notification is raised.
        /// </summary>
        public int taxTypeId = 0;

        /// <summary>
        /// Setting CessRate re-derives CalcAssVal. The Cess, CST, ST and VAT amounts below are
        /// outputs of the CalcAssVal pass and are overwritten on the next one.
        /// </summary>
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

        private decimal cst = 0;
        public decimal CST
        {
            get { return cst; }
            set
            {
                cst = value;
                FirePropertyChanged("CST");
            }
        }

        private decimal st = 0;
        public decimal ST
        {
            get { return st; }
            set
            {
                st = value;
                FirePropertyChanged("ST");
            }
        }

        /// <summary>
        /// Passed, with Color, Size, Rack and StyleNo, into the barcode balance lookup.
        /// </summary>
        private int uplug = 0;
        public int UPLUG
        {
            get { return uplug; }
            set
            {
                uplug = value;
                FirePropertyChanged("UPLUG");
            }
        }

        private string styleNo = string.Empty;
        public string StyleNo
        {
            get { return styleNo; }
            set
            {
                styleNo = value;
                FirePropertyChanged("StyleNo");
            }
        }

        /// <summary>
        /// Rack has a null guard; its Id is also part of the barcode balance lookup key.
        /// </summary>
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

        /// <summary>
        /// SaleDiscPercentage and MarginPercentage are read only by the non-import barcode balance
        /// lookup.
        /// </summary>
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

        /// <summary>
        /// Type, SubType, Style and Variant have no null guard in FirePropertyChanged, so unlike
        /// Rack or Brand they can hold null after an assignment.
        /// </summary>
        private CommonMstData type = new CommonMstData();
        public CommonMstData Type
        {
            get { return type; }
            set
            {
                type = value;
                FirePropertyChanged("Type");
            }
        }

        private CommonMstData subType = new CommonMstData();
        public CommonMstData SubType
        {
            get { return subType; }
            set
            {
                subType = value;
                FirePropertyChanged("SubType");
            }
        }

        private CommonMstData style = new CommonMstData();
        public CommonMstData Style
        {
            get { return style; }
            set
            {
                style = value;
                FirePropertyChanged("Style");
            }
        }

        private CommonMstData variant = new CommonMstData();
        public CommonMstData Variant
        {
            get { return variant; }
            set
            {
                variant = value;
                FirePropertyChanged("Variant");
            }
        }

        /// <summary>
        /// Compared with StorageBin.Id when a storage-bin change refreshes balances: on a match,
        /// PendingRaisedQty is added to the stored balance.
        /// </summary>
        private long editBodyBinId = 0;
        public long EditBodyBinId
        {
            get { return editBodyBinId; }
            set
            {
                editBodyBinId = value;
                FirePropertyChanged("EditBodyBinId");
            }
        }

        /// <summary>
        /// Set from the base-unit record's IsNonInventory through Convert.ToBoolean when Product
        /// changes.
        /// </summary>
        private bool isNonInventory = false;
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
        /// A long, not a bool. It is copied from the base-unit record and handed to the view
        /// model's barcode validation in GetBarcodeProductBalanceByBranchAndLocation.
        /// </summary>
        private long isSerialNoProduct = 0;
        public long IsSerialNoProduct
        {
            get { return isSerialNoProduct; }
            set
            {
                isSerialNoProduct = value;
                FirePropertyChanged("IsSerialNoProduct");
            }
        }

        /// <summary>
        /// Added back onto the looked-up Balance for rows whose StorageBin.Id equals their
        /// EditBodyBinId.
        /// </summary>
        private decimal pendingRaisedQty = 0;
        public decimal PendingRaisedQty
        {
            get { return pendingRaisedQty; }
            set
            {
                pendingRaisedQty = value;
                FirePropertyChanged("PendingRaisedQty");
            }
        }

        /// <summary>
        /// Loaded together with Rate from the price-list entry. It feeds no amount here, but it is
        /// part of the non-import barcode balance lookup key.
        /// </summary>
        private decimal mrp = 0;
        public decimal MRP
        {
            get { return mrp; }
            set
            {
                mrp = value;
                FirePropertyChanged("MRP");
            }
        }

        private string expiryDateString = string.Empty;
        public string ExpiryDateString
        {
            get { return expiryDateString; }
            set
            {
                expiryDateString = value;
                FirePropertyChanged("ExpiryDateString");
            }
        }

        /// <summary>
        /// Starts at the session default date rather than DateTime.Now. The formatted getters below
        /// read this field, not ExpiryDateString.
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
        /// ExpiryDateAsString and ExpiryDateAsyyyyMMdd give the same yyyy-MM-dd text; the next two
        /// only reorder day, month and year.
        /// </summary>
        public string ExpiryDateAsString { get { return expiryDate.ToString("yyyy-MM-dd"); } }

        public string ExpiryDateAsddMMyyyy { get { return expiryDate.ToString("dd-MM-yyyy"); } }

        public string ExpiryDateAsMMddyyyy { get { return expiryDate.ToString("MM-dd-yyyy"); } }

        public string ExpiryDateAsyyyyMMdd { get { return expiryDate.ToString("yyyy-MM-dd"); } }

        /// <summary>
        /// A row-level value only: GrossInCC is computed from the header's ExchangeRate, not from
        /// this property.
        /// </summary>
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

        /// <summary>
        /// Set to Gross minus Disc in the Disc branch. SetInclFields uses it as the base when
        /// scaling AddlDisc into InclAddlDisc.
        /// </summary>
        private decimal addlDiscBase = 0;
        public decimal AddlDiscBase
        {
            get { return addlDiscBase; }
            set
            {
                addlDiscBase = value;
                FirePropertyChanged("AddlDiscBase");
            }
        }

        /// <summary>
        /// The Incl* values are written only by SetInclFields. Under an inclusive header they hold
        /// the tax-stripped counterparts of gross, rate and discounts; otherwise they are plain
        /// copies.
        /// </summary>
        private decimal inclAddlDisc = 0;
        public decimal InclAddlDisc
        {
            get { return inclAddlDisc; }
            set
            {
                inclAddlDisc = value;
                FirePropertyChanged("InclAddlDisc");
            }
        }

        private decimal inclAddlDiscBase = 0;
        public decimal InclAddlDiscBase
        {
            get { return inclAddlDiscBase; }
            set
            {
                inclAddlDiscBase = value;
                FirePropertyChanged("InclAddlDiscBase");
            }
        }

        private decimal inclDisc = 0;
        public decimal InclDisc
        {
            get { return inclDisc; }
            set
            {
                inclDisc = value;
                FirePropertyChanged("InclDisc");
            }
        }

        private decimal inclTotalDisc = 0;
        public decimal InclTotalDisc
        {
            get { return inclTotalDisc; }
            set
            {
                inclTotalDisc = value;
                FirePropertyChanged("InclTotalDisc");
            }
        }

        private decimal inclRate = 0;
        public decimal InclRate
        {
            get { return inclRate; }
            set
            {
                inclRate = value;
                FirePropertyChanged("InclRate");
            }
        }

        private decimal inclGross = 0;
        public decimal InclGross
        {
            get { return inclGross; }
            set
            {
                inclGross = value;
                FirePropertyChanged("InclGross");
            }
        }

        /// <summary>
        /// VATRate, STRate, CSTRate and CessRate each re-derive CalcAssVal when set, which reruns
        /// the tax amounts and Net.
        /// </summary>
        private decimal cstRate = 0;
        public decimal CSTRate
        {
            get { return cstRate; }
            set
            {
                cstRate = value;
                FirePropertyChanged("CSTRate");
            }
        }

        /// <summary>
        /// SHEdCessRate and EdCessRate enter only the inclusive divisor, scaled by STRate, and have
        /// no branch of their own. Changing one of them alone recomputes nothing until another
        /// trigger fires.
        /// </summary>
        private decimal shEdCessRate = 0;
        public decimal SHEdCessRate
        {
            get { return shEdCessRate; }
            set
            {
                shEdCessRate = value;
                FirePropertyChanged("SHEdCessRate");
            }
        }

        private decimal edCessRate = 0;
        public decimal EdCessRate
        {
            get { return edCessRate; }
            set
            {
                edCessRate = value;
                FirePropertyChanged("EdCessRate");
            }
        }

        private decimal stRate = 0;
        public decimal STRate
        {
            get { return stRate; }
            set
            {
                stRate = value;
                FirePropertyChanged("STRate");
            }
        }

        /// <summary>
        /// AddlDisc has no branch of its own. It is folded into TotalDisc only when Qty, Rate or
        /// Disc next changes.
        /// </summary>
        private decimal addlDisc = 0;
        public decimal AddlDisc
        {
            get { return addlDisc; }
            set
            {
                addlDisc = value;
                FirePropertyChanged("AddlDisc");
            }
        }

        /// <summary>
        /// Disc plus AddlDisc, recomputed in the Qty/Rate and Disc branches.
        /// </summary>
        private decimal totalDisc = 0;
        public decimal TotalDisc
        {
            get { return totalDisc; }
            set
            {
                totalDisc = value;
                FirePropertyChanged("TotalDisc");
            }
        }

        /// <summary>
        /// Setting GrossMinusDisc reruns SetTaxRates, because the GST helper receives this amount
        /// when it picks the rates.
        /// </summary>
        private decimal grossMinusDisc = 0;
        public decimal GrossMinusDisc
        {
            get { return grossMinusDisc; }
            set
            {
                grossMinusDisc = value;
                FirePropertyChanged("GrossMinusDisc");
            }
        }

        /// <summary>
        /// Written only in the CalcAssVal pass. Under an inclusive header it absorbs the rounding
        /// gap, so that AssVal plus the tax amounts matches GrossMinusDisc.
        /// </summary>
        private decimal assVal = 0;
        public decimal AssVal
        {
            get { return assVal; }
            set
            {
                assVal = value;
                FirePropertyChanged("AssVal");
            }
        }

        /// <summary>
        /// Checked in its branch against the user's limits. A rejected rate is set back to 0, which
        /// in turn clears Disc.
        /// </summary>
        private decimal discRate = 0;
        public decimal DiscRate
        {
            get { return discRate; }
            set
            {
                discRate = value;
                FirePropertyChanged("DiscRate");
            }
        }

        /// <summary>
        /// Changing Disc reruns the discount totals and the tax pass, and converts the amount back
        /// into DiscRate through DiscData.
        /// </summary>
        private decimal disc = 0;
        public decimal Disc
        {
            get { return disc; }
            set
            {
                disc = value;
                FirePropertyChanged("Disc");
            }
        }

        private decimal vatRate = 0;
        public decimal VATRate
        {
            get { return vatRate; }
            set
            {
                vatRate = value;
                FirePropertyChanged("VATRate");
            }
        }

        private decimal vat = 0;
        public decimal VAT
        {
            get { return vat; }
            set
            {
                vat = value;
                FirePropertyChanged("VAT");
            }
        }

        /// <summary>
        /// Rounded to 2 places in the CalcAssVal pass, as are VAT, CST, ST, Cess and AssVal.
        /// </summary>
        private decimal net = 0;
        public decimal Net
        {
            get { return net; }
            set
            {
                net = value;
                FirePropertyChanged("Net");
            }
        }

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

        private string code = string.Empty;
        public string Code
        {
            get { return code; }
            set
            {
                code = value;
                FirePropertyChanged("Code");
            }
        }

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

        /// <summary>
        /// SalesRate is read only by the non-import barcode balance lookup.
        /// </summary>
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

        /// <summary>
        /// Part of both barcode balance lookup keys. It is distinct from the header's GetPRate
        /// flag, which decides whether price-list rates are loaded.
        /// </summary>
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

        /// <summary>
        /// Grade, Color, Size, Brand, Category and SubCategory are replaced by an empty
        /// CommonMstData when set to null; the Color and Size Ids go into the barcode balance
        /// lookups.
        /// </summary>
        private CommonMstData grade = new CommonMstData();
        public CommonMstData Grade
        {
            get { return grade; }
            set
            {
                grade = value;
                FirePropertyChanged("Grade");
            }
        }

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

        private CommonMstData brand = new CommonMstData();
        public CommonMstData Brand
        {
            get { return brand; }
            set
            {
                brand = value;
                FirePropertyChanged("Brand");
            }
        }

        private CommonMstData category = new CommonMstData();
        public CommonMstData Category
        {
            get { return category; }
            set
            {
                category = value;
                FirePropertyChanged("Category");
            }
        }

        private CommonMstData subCategory = new CommonMstData();
        public CommonMstData SubCategory
        {
            get { return subCategory; }
            set
            {
                subCategory = value;
                FirePropertyChanged("SubCategory");
            }
        }

        /// <summary>
        /// The Product* strings are display names copied by SetProductAttributes when Product
        /// changes. They are separate from the Brand, Category and other CommonMstData selections
        /// above.
        /// </summary>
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

        private int rowCount = 0;
        public int RowCount
        {
            get { return rowCount; }
            set
            {
                rowCount = value;
                FirePropertyChanged("RowCount");
            }
        }

        /// <summary>
        /// DueDate, LRDate, Date, RefBillDate and ExpectedDate default to the moment the row is
        /// constructed. The date used for rate and tax lookups is the header's Date, not this
        /// row's.
        /// </summary>
        private DateTime dueDate = DateTime.Now;
        public DateTime DueDate
        {
            get { return dueDate; }
            set
            {
                dueDate = value;
                FirePropertyChanged("DueDate");
            }
        }

        private string remarks = string.Empty;
        public string Remarks
        {
            get { return remarks; }
            set
            {
                remarks = value;
                FirePropertyChanged("Remarks");
            }
        }

        private string driver = string.Empty;
        public string Driver
        {
            get { return driver; }
            set
            {
                driver = value;
                FirePropertyChanged("Driver");
            }
        }

        private string vehicle = string.Empty;
        public string Vehicle
        {
            get { return vehicle; }
            set
            {
                vehicle = value;
                FirePropertyChanged("Vehicle");
            }
        }

        private string waybill = string.Empty;
        public string Waybill
        {
            get { return waybill; }
            set
            {
                waybill = value;
                FirePropertyChanged("Waybill");
            }
        }

        private string broker = string.Empty;
        public string Broker
        {
            get { return broker; }
            set
            {
                broker = value;
                FirePropertyChanged("Broker");
            }
        }

        private DateTime lrDate = DateTime.Now;
        public DateTime LRDate
        {
            get { return lrDate; }
            set
            {
                lrDate = value;
                FirePropertyChanged("LRDate");
            }
        }

        private string lrNo = string.Empty;
        public string LRNo
        {
            get { return lrNo; }
            set
            {
                lrNo = value;
                FirePropertyChanged("LRNo");
            }
        }

        private CommonMstData voucherType = new CommonMstData();
        public CommonMstData VoucherType
        {
            get { return voucherType; }
            set
            {
                voucherType = value;
                FirePropertyChanged("VoucherType");
            }
        }

        private DateTime date = DateTime.Now;
        public DateTime Date
        {
            get { return date; }
            set
            {
                date = value;
                FirePropertyChanged("Date");
            }
        }

        private DateTime refBillDate = DateTime.Now;
        public DateTime RefBillDate
        {
            get { return refBillDate; }
            set
            {
                refBillDate = value;
                FirePropertyChanged("RefBillDate");
            }
        }

        private string refBillNo = string.Empty;
        public string RefBillNo
        {
            get { return refBillNo; }
            set
            {
                refBillNo = value;
                FirePropertyChanged("RefBillNo");
            }
        }

        private CommonMstData party = new CommonMstData();
        public CommonMstData Party
        {
            get { return party; }
            set
            {
                party = value;
                FirePropertyChanged("Party");
            }
        }

        private CommonMstData agent = new CommonMstData();
        public CommonMstData Agent
        {
            get { return agent; }
            set
            {
                agent = value;
                FirePropertyChanged("Agent");
            }
        }

        private CommonMstData transporter = new CommonMstData();
        public CommonMstData Transporter
        {
            get { return transporter; }
            set
            {
                transporter = value;
                FirePropertyChanged("Transporter");
            }
        }

        private decimal unitCost = 0;
        public decimal UnitCost
        {
            get { return unitCost; }
            set
            {
                unitCost = value;
                FirePropertyChanged("UnitCost");
            }
        }

        private CommonMstData transitBin = new CommonMstData();
        public CommonMstData TransitBin
        {
            get { return transitBin; }
            set
            {
                transitBin = value;
                FirePropertyChanged("TransitBin");
            }
        }

        /// <summary>
        /// Stock figure for this row's product. It is written by the Product and StorageBin
        /// branches, including those running on other rows, since their loops update every row in
        /// the view model's body list.
        /// </summary>
        private decimal balance = 0;
        public decimal Balance
        {
            get { return balance; }
            set
            {
                balance = value;
                FirePropertyChanged("Balance");
            }
        }

        /// <summary>
        /// FromLocation.Id, together with the header Location, decides which balance refreshes run
        /// after a Product or StorageBin change.
        /// </summary>
        private CommonMstData fromLocation = new CommonMstData();
        public CommonMstData FromLocation
        {
            get { return fromLocation; }
            set
            {
                fromLocation = value;
                FirePropertyChanged("FromLocation");
            }
        }

        private CommonMstData toLocation = new CommonMstData();
        public CommonMstData ToLocation
        {
            get { return toLocation; }
            set
            {
                toLocation = value;
                FirePropertyChanged("ToLocation");
            }
        }

        private CommonMstData toStorageBin = new CommonMstData();
        public CommonMstData ToStorageBin
        {
            get { return toStorageBin; }
            set
            {
                toStorageBin = value;
                FirePropertyChanged("ToStorageBin");
            }
        }

        /// <summary>
        /// Choosing a bin with Id above 0 triggers a balance refresh across the body rows.
        /// </summary>
        CommonMstData storageBin = new CommonMstData();
        public CommonMstData StorageBin
        {
            get { return storageBin; }
            set
            {
                storageBin = value;
                FirePropertyChanged("StorageBin");
            }
        }

        /// <summary>
        /// Gross multiplied by the header ExchangeRate; only the Qty/Rate branch recomputes it.
        /// </summary>
        private decimal grossInCC = 0;
        public decimal GrossInCC
        {
            get { return grossInCC; }
            set
            {
                grossInCC = value;
                FirePropertyChanged("GrossInCC");
            }
        }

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

        /// <summary>
        /// When PendingQty and PendingBalanceQty are both positive they cap Qty: a Qty above
        /// PendingBalanceQty is reset to 0.
        /// </summary>
        private decimal pendingQty = 0;
        public decimal PendingQty
        {
            get { return pendingQty; }
            set
            {
                pendingQty = value;
                FirePropertyChanged("PendingQty");
            }
        }

        private decimal pendingBalanceQty = 0;
        public decimal PendingBalanceQty
        {
            get { return pendingBalanceQty; }
            set
            {
                pendingBalanceQty = value;
                FirePropertyChanged("PendingBalanceQty");
            }
        }

        /// <summary>
        /// A plain auto-property; unlike the others it raises no notification.
        /// </summary>
        public int RNo { get; set; }

        /// <summary>
        /// Setting Product runs the largest branch: unit, CF, rate, MRP, HSN, attributes, image,
        /// balance and tax rates are all reloaded from master data.
        /// </summary>
        private CommonMstData product = new CommonMstData();
        public CommonMstData Product
        {
            get { return product; }
            set
            {
                product = value;
                FirePropertyChanged("Product");
            }
        }

        /// <summary>
        /// Part of both barcode balance lookup keys.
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

        private string narration1 = string.Empty;
        public string Narration1
        {
            get { return narration1; }
            set
            {
                narration1 = value;
                FirePropertyChanged("Narration1");
            }
        }

        private string narration4 = string.Empty;
        public string Narration4
        {
            get { return narration4; }
            set
            {
                narration4 = value;
                FirePropertyChanged("Narration4");
            }
        }

        private string narration5 = string.Empty;
        public string Narration5
        {
            get { return narration5; }
            set
            {
                narration5 = value;
                FirePropertyChanged("Narration5");
            }
        }

        private DateTime expectedDate = DateTime.Now;
        public DateTime ExpectedDate
        {
            get { return expectedDate; }
            set
            {
                expectedDate = value;
                FirePropertyChanged("ExpectedDate");
            }
        }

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

        private decimal salesQty = 0;
        public decimal SalesQty
        {
            get { return salesQty; }
            set
            {
                salesQty = value;
                FirePropertyChanged("SalesQty");
            }
        }

        private decimal balanceQty = 0;
        public decimal BalanceQty
        {
            get { return balanceQty; }
            set
            {
                balanceQty = value;
                FirePropertyChanged("BalanceQty");
            }
        }

        /// <summary>
        /// Setting Qty or Rate recomputes QtyInBase, Gross, the discounts, GrossInCC, CalcAssVal
        /// and the Incl fields in one pass.
        /// </summary>
        private decimal qty = 0;
        public decimal Qty
        {
            get { return qty; }
            set
            {
                qty = value;
                FirePropertyChanged("Qty");
            }
        }

        private decimal rate = 0;
        public decimal Rate
        {
            get { return rate; }
            set
            {
                rate = value;
                FirePropertyChanged("Rate");
            }
        }

        private decimal qtyInBase = 0;
        public decimal QtyInBase
        {
            get { return qtyInBase; }
            set
            {
                qtyInBase = value;
                FirePropertyChanged("QtyInBase");
            }
        }

        private decimal gross = 0;
        public decimal Gross
        {
            get { return gross; }
            set
            {
                gross = value;
                FirePropertyChanged("Gross");
            }
        }

        /// <summary>
        /// Starts at 1, so QtyInBase equals Qty before any unit is chosen. The Unit branch resets
        /// it for each unit.
        /// </summary>
        private decimal cf = 1;
        public decimal CF
        {
            get { return cf; }
            set
            {
                cf = value;
                FirePropertyChanged("CF");
            }
        }

        /// <summary>
        /// Assigned from the base-unit record near the end of the Product branch, after Unit and
        /// the rates are set.
        /// </summary>
        private CommonMstData baseUnit = new CommonMstData();
        public CommonMstData BaseUnit
        {
            get { return baseUnit; }
            set
            {
                baseUnit = value;
                FirePropertyChanged("BaseUnit");
            }
        }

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

        /// <summary>
        /// Initialised with an empty handler, so the null check below passes even with no
        /// subscribers and the recalculation still runs.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };
        /// <summary>
        /// Raises the event first, so bindings see the new value before dependent fields move, then
        /// runs the branch for that name. Each assignment inside a branch goes through a setter and
        /// re-enters this method, so one edit cascades. For example, setting Qty writes Disc, whose
        /// branch writes GrossMinusDisc (rerunning SetTaxRates) and CalcAssVal (writing VAT, Net
        /// and the footer). Names with no branch only raise the event.
        /// </summary>
        public void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                // A null or empty name raises nothing and recalculates nothing.
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    // Shared scratch value: the unrounded assessable amount from
                    // GetAssessableValue, used by whichever branch runs.
                    decimal assessableValue = 0.0M;

                    // The steps run in this order because each reads the value just written: Gross
                    // before Disc, TotalDisc before GrossMinusDisc, CalcAssVal before
                    // SetInclFields.
                    if (propertyName.Equals("Qty") || propertyName.Equals("Rate"))
                    {
                        // Example: PendingQty 10, PendingBalanceQty 4, Qty entered as 6. Qty
                        // becomes 0, which re-enters this branch, and the rest of this outer pass
                        // reads the new Qty and computes Gross 0. With PendingQty 0, no cap
                        // applies.
                        if (PendingQty > 0 && PendingBalanceQty > 0)
                        {
                            if (PendingBalanceQty < Qty)
                            {
                                Qty = 0;
                            }
                        }
                        // Qty 3 in a unit with CF 12 gives QtyInBase 36.
                        QtyInBase = Qty * CF;
                        Gross = Qty * Rate;
                        // Disc is recomputed from DiscRate, so a quantity or rate change keeps the
                        // percentage. Qty 5, Rate 20 and DiscRate 10 give Gross 100 and Disc
                        // 10.00; assigning Disc runs its own branch before the next line.
                        Disc = Math.Round((Gross * DiscRate) / 100, 2);
                        // AddlDisc is added as it stands. With AddlDisc 0, the example gives
                        // TotalDisc 10 and GrossMinusDisc 90.
                        TotalDisc = Disc + AddlDisc;
                        GrossMinusDisc = Gross - TotalDisc;
                        // Uses the header's exchange rate, not this row's ExchangeRate property.
                        GrossInCC = Gross * _viewModel._headerData.ExchangeRate;
                        assessableValue = GetAssessableValue();
                        CalcAssVal = Math.Round(assessableValue, 2);
                        // Runs after CalcAssVal has refreshed AssVal, so InclTotalDisc is based on
                        // the current assessable value.
                        SetInclFields();
                    }
                    else if (propertyName.Equals("CF"))
                    {
                        // Only QtyInBase follows CF; Gross stays Qty times Rate in the selected
                        // unit.
                        QtyInBase = Qty * CF;
                    }
                    else if (propertyName == "BaseUnit")
                    {
                        // The replacement assignment re-enters this method with a non-null value,
                        // so the guard runs once.
                        if (BaseUnit == null)
                        {
                            BaseUnit = new CommonMstData();
                        }
                    }
                    else if (propertyName == "FromLocation")
                    {
                        if (FromLocation == null)
                        {
                            FromLocation = new CommonMstData();
                        }
                    }
                    else if (propertyName == "ToLocation")
                    {
                        if (ToLocation == null)
                        {
                            ToLocation = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("StorageBin"))
                    {
                        if (StorageBin == null)
                        {
                            StorageBin = new CommonMstData();
                        }
                        else
                        {
                            if (StorageBin != null)
                            {
                                // Balances are refreshed only for a real bin (Id above 0);
                                // choosing an empty bin leaves every row's Balance unchanged.
                                if (StorageBin.Id > 0)
                                {
                                    // The test uses this row's FromLocation, but the loop
                                    // refreshes every row using that row's own FromLocation and
                                    // StorageBin.
                                    if (FromLocation != null && FromLocation.Id > 0)
                                    {
                                        foreach (InterBranchBodyData data in _viewModel._bodyDataSource)
                                        {
                                            // A row whose bin equals its EditBodyBinId gets its
                                            // PendingRaisedQty added: stored balance 8 and raised
                                            // 3 give Balance 11.
                                            if (data.StorageBin != null && data.StorageBin.Id == data.EditBodyBinId)
                                                data.Balance = GetBalanceByBranchAndLocation(_viewModel._headerData.Branch.Id, data.FromLocation.Id, data.StorageBin.Id, data.Product) + data.pendingRaisedQty;
                                            else
                                                data.Balance = GetBalanceByBranchAndLocation(_viewModel._headerData.Branch.Id, data.FromLocation.Id, data.StorageBin.Id, data.Product);
                                        }
                                    }

                                    // Runs after the loop above when the header has a location.
                                    // The header location's figure then replaces the per-row one
                                    // for every row, without adding PendingRaisedQty.
                                    if (_viewModel._headerData.Location != null && _viewModel._headerData.Location.Id > 0)
                                    {
                                        foreach (InterBranchBodyData data in _viewModel._bodyDataSource)
                                        {
                                            data.Balance = GetBalanceByBranchAndLocation(_viewModel._headerData.Branch.Id, _viewModel._headerData.Location.Id, data.StorageBin.Id, data.Product);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else if (propertyName == "ToStorageBin")
                    {
                        if (ToStorageBin == null)
                        {
                            ToStorageBin = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Executive")
                    {
                        if (Executive == null)
                        {
                            Executive = new CommonMstData();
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
                    else if (propertyName == "Grade")
                    {
                        if (Grade == null)
                        {
                            Grade = new CommonMstData();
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
                    else if (propertyName.Equals("Rack"))
                    {
                        if (Rack == null)
                        {
                            Rack = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Brand")
                    {
                        if (Brand == null)
                        {
                            Brand = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Category")
                    {
                        if (Category == null)
                        {
                            Category = new CommonMstData();
                        }
                    }
                    else if (propertyName == "SubCategory")
                    {
                        if (SubCategory == null)
                        {
                            SubCategory = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Product")
                    {
                        if (Product == null)
                        {
                            Product = new CommonMstData();
                        }

                        if (Product != null)
                        {
                            // Preference and base-unit records for the product, read below for the
                            // unit choice, HSN and the product flags.
                            ItemPreferencesData ClickedIPD = _mph.GetMstPreferencesDataByGivenId(Product.Id);
                            MstBaseUnitData Clickedbud = _mph.GetMstBaseUnitDataByGivenId(Product.Id);

                            // With EnableRMA on, this balance refresh is skipped for the product
                            // change.
                            if (LoginUserOptions.EnableRMA == false)
                            {
                                if (FromLocation != null && FromLocation.Id > 0)
                                {
                                    foreach (InterBranchBodyData data in _viewModel._bodyDataSource)
                                    {
                                        // Updates every row's Balance, each from its own
                                        // FromLocation and StorageBin.
                                        data.Balance = GetBalanceByBranchAndLocation(_viewModel._headerData.Branch.Id, data.FromLocation.Id, data.StorageBin.Id, data.Product);
                                    }
                                }

                                if (_viewModel._headerData.Location != null && _viewModel._headerData.Location.Id > 0)
                                {
                                    // Updates only this row, using the header's location and
                                    // storage bin rather than the row's own.
                                    Balance = GetBalanceByBranchAndLocation(_viewModel._headerData.Branch.Id, _viewModel._headerData.Location.Id, _viewModel._headerData.StorageBin.Id, Product);
                                }
                            }

                            ImagePath = _mph.GetMstPhotoDataByGivenId(Product.Id);
                            // Code and Description come from the selected product object itself,
                            // read through the backing field.
                            Code = product.Code;
                            Description = product.Description;
                            HSN = Clickedbud.HSN;

                            ProductGroup = product.Group.Name;
                            SetProductAttributes();

                            // The preferred sales unit wins when set (Id above 0); otherwise the
                            // base unit is used. Assigning Unit runs the Unit branch, which sets
                            // CF and loads Rate and MRP for that unit.
                            if (ClickedIPD.SalesUnit.Id > 0)
                            {
                                Unit = ClickedIPD.SalesUnit;
                            }
                            else
                            {
                                Unit = Clickedbud.BaseUnit;
                            }

                            IsSerialNoProduct = Clickedbud.IsSerialNoProduct;
                            IsNonInventory = Convert.ToBoolean(Clickedbud.IsNonInventory);
                            // The rate lookup runs again here because it depends on Unit and on
                            // the header price list and date; a Rate change reruns the Qty/Rate
                            // pass.
                            SetRateMRPAndDiscRateByChangeOfProductOrUnit();
                            BaseUnit = Clickedbud.BaseUnit;
                            // Tax rates for the header tax class load last, once Rate and Gross
                            // for the new product are in place. Each rate assignment reruns the
                            // CalcAssVal pass.
                            SetTaxRates();
                        }
                        else
                        {
                            Unit = new CommonMstData();
                            CF = 0;
                            Qty = 0;
                            Rate = 0;
                            DiscRate = 0;
                            Disc = 0;
                            VATRate = 0;
                        }
                    }
                    else if (propertyName == "Unit")
                    {
                        if (Unit == null)
                        {
                            Unit = new CommonMstData();
                        }

                        // Needs Product set, since Product.Id is read for the base-unit record.
                        MstBaseUnitData selBUD = _mph.GetMstBaseUnitDataByGivenId(Product.Id);

                        // CF is 1 for the base unit and the alternative unit's ConversionFactor
                        // otherwise. Example: an alternative unit with factor 12 gives CF 12. If
                        // Unit is in neither list, CF is 0.
                        if (selBUD.BaseUnit.Id == Unit.Id)
                        {
                            CF = 1;
                        }
                        else
                        {
                            List<ItemAlternativeUnitsData> iList = _mph.GetMstAlternativeUnitsDataListByGivenId(Product.Id);
                            CF = 0;
                            foreach (ItemAlternativeUnitsData data in iList)
                            {
                                if (data.AlternativeUnit.Id == Unit.Id)
                                {
                                    CF = data.ConversionFactor;
                                    break;
                                }
                            }
                        }
                        // Reloads Rate and MRP for the new unit, because price-list entries are
                        // filtered by unit Id.
                        SetRateMRPAndDiscRateByChangeOfProductOrUnit();
                    }
                    else if (propertyName.Equals("VATRate"))
                    {
                        // Each tax-rate branch only re-derives CalcAssVal; the tax amounts and Net
                        // follow from the CalcAssVal branch this assignment triggers.
                        assessableValue = GetAssessableValue();
                        CalcAssVal = Math.Round(assessableValue, 2);
                    }
                    else if (propertyName.Equals("STRate"))
                    {
                        assessableValue = GetAssessableValue();
                        CalcAssVal = Math.Round(assessableValue, 2);
                    }
                    else if (propertyName.Equals("CSTRate"))
                    {
                        assessableValue = GetAssessableValue();
                        CalcAssVal = Math.Round(assessableValue, 2);
                    }
                    else if (propertyName.Equals("CessRate"))
                    {
                        assessableValue = GetAssessableValue();
                        CalcAssVal = Math.Round(assessableValue, 2);
                    }
                    else if (propertyName.Equals("CalcAssVal"))
                    {
                        // Tax amounts use the unrounded assessable value. Exclusive example:
                        // GrossMinusDisc 90 and VATRate 5 give VAT 4.50, AssVal 90 and Net 94.50.
                        assessableValue = GetAssessableValue();
                        VAT = Math.Round((assessableValue * VATRate) / 100, 2);
                        CST = Math.Round((assessableValue * CSTRate) / 100, 2);
                        ST = Math.Round((assessableValue * STRate) / 100, 2);
                        Cess = Math.Round((assessableValue * CessRate) / 100, 2);
                        if (_viewModel._headerData.Inclusive)
                        {
                            // The local gst is the leftover between the line amount and the
                            // unrounded value plus rounded taxes. Example: GrossMinusDisc 100,
                            // VATRate 5, other rates 0 gives assessable 95.238095…, VAT 4.76, gst
                            // about 0.0019, AssVal 95.24 and Net 100.00.
                            decimal gst = GrossMinusDisc - (assessableValue + ST + VAT + CST + Cess);
                            AssVal = Math.Round(assessableValue + gst, 2);
                            Net = Math.Round(AssVal + ST + VAT + CST + Cess, 2);
                        }
                        else
                        {
                            AssVal = Math.Round(assessableValue, 2);
                            Net = Math.Round(assessableValue + ST + VAT + CST + Cess, 2);
                        }
                        // The footer is refreshed after every CalcAssVal pass, including those set
                        // off by tax-rate changes.
                        _viewModel.UpdateFooterData();
                    }
                    else if (propertyName.Equals("GrossMinusDisc"))
                    {
                        // New line value, so tax rates are re-resolved; this covers tax types
                        // whose rate the GST helper derives from the amount and Qty.
                        SetTaxRates();
                    }
                    else if (propertyName.Equals("DiscRate"))
                    {
                        if (DiscRate != 0)
                        {
                            // Admins, and users whose session limit _userMaxDiscRate is 0, are
                            // checked only by PercentageHelper.DiscPercValidation. Other users may
                            // not exceed their limit: with limit 5, DiscRate 7 is set back to 0.
                            if (UserValidationHelper.ValidationForAdminUser() || LoginUserSession._userMaxDiscRate == 0)
                            {
                                if (PercentageHelper.DiscPercValidation(DiscRate))
                                {
                                    Disc = Math.Round((Gross * DiscRate) / 100, 2);
                                }
                                else
                                {
                                    // Setting DiscRate to 0 re-enters this branch through the else
                                    // path below, which clears Disc.
                                    DiscRate = 0;
                                }
                            }
                            else
                            {
                                if (DiscRate <= LoginUserSession._userMaxDiscRate)
                                {
                                    Disc = Math.Round((Gross * DiscRate) / 100, 2);
                                }
                                else
                                {
                                    DiscRate = 0;
                                }
                            }
                        }
                        else
                        {
                            Disc = 0;
                        }
                    }
                    else if (propertyName.Equals("Disc"))
                    {
                        // Skipped while DiscData is running. The DiscRate it writes, and the Disc
                        // that the DiscRate branch then writes, do not start another Disc pass.
                        if (!isDiscRateHit)
                        {
                            // The base for the additional discount is what remains after the main
                            // discount, e.g. Gross 200 and Disc 15 give 185.
                            AddlDiscBase = Gross - Disc;
                            TotalDisc = Disc + AddlDisc;
                            GrossMinusDisc = Gross - TotalDisc;
                            // SetInclFields runs before CalcAssVal here, so InclTotalDisc uses the
                            // AssVal from before this change.
                            SetInclFields();
                            assessableValue = GetAssessableValue();
                            CalcAssVal = Math.Round(assessableValue, 2);
                            // Converts a typed amount into a percentage: Gross 200 and Disc 15
                            // give DiscRate 7.5. The derived rate goes through the same user-limit
                            // check, so an amount above the user's percentage limit ends with Disc
                            // 0.
                            DiscData();
                            // A total discount above Gross clears Disc; that assignment reruns
                            // this branch with 0.
                            if (TotalDisc > Gross) Disc = 0;
                        }
                    }
                    else if (propertyName.Equals("ToBranch"))
                    {
                        if (ToBranch == null)
                        {
                            ToBranch = new CommonMstData();
                        }
                    }
                    else if(propertyName.Equals("CostCentre"))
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
        /// Copies display names from the product's attribute record and from its group. It is
        /// called from the Product branch, and each assignment here only raises a notification.
        /// </summary>
        private void SetProductAttributes()
        {
            ItemAttributesData iad = _mph.GetMstAttributesDataByGivenId(Product.Id);

            ProductGroup = product.Group.Name;
            ProductBrand = iad.Brand.Name;
            ProductCategory = iad.Category.Name;
            ProductSubCategory = iad.SubCategory.Name;
            ProductType = iad.Type.Name;
            ProductSubType = iad.SubType.Name;
            ProductStyle = iad.Style.Name;
            ProductVariant = iad.Variant.Name;
        }

        /// <summary>
        /// Loads Rate and MRP from the product's price-list rates only when the header's GetPRate
        /// is 0; otherwise both keep their values. A header PriceList Id of 0, no rate records or
        /// no matching entry sets both to 0. Setting Rate reruns the Qty/Rate pass.
        /// </summary>
        public void SetRateMRPAndDiscRateByChangeOfProductOrUnit()
        {
            if (_viewModel._headerData.GetPRate == 0)
            {
                DateTime headerDate = _viewModel._headerData.Date;
                long headerPriceListId = _viewModel._headerData.PriceList.Id;

                if (headerPriceListId > 0)
                {
                    List<ItemRatesData> ratesDataList = new List<ItemRatesData>();
                    ratesDataList = _mph.GetMstRatesDataByGivenId(Product.Id);

                    if (ratesDataList.Count > 0)
                    {
                        // Keeps entries for the header price list and the row's unit that are
                        // effective on or before the header Date, newest first. With entries
                        // effective on day 10 at 50 and day 40 at 55, and a header on day 25, Rate
                        // becomes 50.
                        var rlList = ratesDataList.OrderByDescending(rd => rd.EffectiveFrom).Where(rd => rd.EffectiveFrom <= headerDate).Where(rd => rd.PriceList.Id.Equals(headerPriceListId)).Where(rd => rd.Unit.Id.Equals(unit.Id));
                        List<ItemRatesData> s = rlList.ToList();
                        if (s.Count > 0)
                        {
                            MRP = s[0].MRP;
                            Rate = s[0].Rate;
                        }
                        else
                        {
                            MRP = 0;
                            Rate = 0;
                        }
                    }
                    else
                    {
                        MRP = 0;
                        Rate = 0;
                    }
                }
                else
                {
                    MRP = 0;
                    Rate = 0;
                }
            }
        }

        /// <summary>
        /// Returns the stored balance of one product at an exact branch, location and storage bin.
        /// Any Id of 0 or less returns 0 without a lookup, as do an empty list and no matching
        /// record; when several records match, the first in the helper's order is used.
        /// </summary>
        public decimal GetBalanceByBranchAndLocation(long branchId, long locationId, long storageBinId, CommonMstData givenProduct)
        {
            {
                if (givenProduct.Id > 0 && storageBinId > 0 && branchId > 0 && locationId > 0)
                {
                    List<ItemBalanceData> dtList = _mph.GetProductMstBalanceDataByGivenId(givenProduct.Id);

                    if (dtList != null && dtList.Count > 0)
                    {
                        List<ItemBalanceData> s = dtList.Where(x => x.BranchId.Equals(branchId) && x.LocationId.Equals(locationId) && x.StorageBinId.Equals(storageBinId)).ToList();
                        if (s != null && s.Count > 0)
                        {
                            return s[0].Balance;
                        }
                    }
                    else
                        return 0;
                }
            }
            return 0;
        }

        /// <summary>
        /// Re-entrancy flag shared by DiscData and the Disc branch; true only while DiscData is
        /// converting Disc into DiscRate.
        /// </summary>
        private bool isDiscRateHit = false;
        /// <summary>
        /// Turns Disc into DiscRate and holds isDiscRateHit around the writes, so the resulting
        /// DiscRate and Disc assignments do not loop back through the Disc branch. The flag is
        /// cleared at the end so the next user edit of Disc is handled normally.
        /// </summary>
        public void DiscData()
        {
            if (!isDiscRateHit)
            {
                isDiscRateHit = true;
                // Zero Disc or zero Gross sets both Disc and DiscRate to 0, since no percentage
                // can be formed.
                if (Disc > 0 && Gross > 0)
                {
                    decimal discPer = decimal.Zero;
                    // Example: Gross 200, Disc 15 gives 7.5.
                    discPer = (Disc / Gross) * 100;

                    // Rates of 0.01 or less become 0, which also clears Disc through the DiscRate
                    // branch: Gross 20000 and Disc 2 give exactly 0.01 and end with Disc 0.
                    if (Convert.ToDecimal(0.01) < discPer)
                    {
                        DiscRate = discPer;
                    }
                    else
                    {
                        DiscRate = 0;
                    }
                }
                else
                {
                    Disc = 0;
                    DiscRate = 0;
                }
                isDiscRateHit = false;
            }
        }

        /// <summary>
        /// Same as the location lookup but matches on branch only: it returns the first record for
        /// the branch whatever its location or bin, and 0 for a non-positive Id, an empty list or
        /// no match.
        /// </summary>
        public decimal GetBalanceByBranch(long branchId, CommonMstData givenProduct)
        {
            {
                if (givenProduct.Id > 0 && branchId > 0)
                {
                    List<ItemBalanceData> dtList = _mph.GetProductMstBalanceDataByGivenId(givenProduct.Id);

                    if (dtList != null && dtList.Count > 0)
                    {
                        List<ItemBalanceData> s = dtList.Where(x => x.BranchId.Equals(branchId)).ToList();
                        if (s != null && s.Count > 0)
                        {
                            return s[0].Balance;
                        }
                    }
                    else
                        return 0;
                }
            }
            return 0;
        }

        /// <summary>
        /// Under an inclusive header, the taxes are stripped out of the discounted gross. The
        /// divisor is 100 plus STRate, STRate's share of EdCessRate and SHEdCessRate, VATRate,
        /// CSTRate and CessRate. Example: GrossMinusDisc 118 with VATRate 9 and STRate 9 divides by
        /// 118 and gives 100. Otherwise it is simply Gross minus TotalDisc.
        /// </summary>
        private decimal GetAssessableValue()
        {
            if (_viewModel._headerData.Inclusive)
            {
                return ((Gross - TotalDisc) * 100) / (100 + STRate + ((STRate * (EdCessRate + SHEdCessRate)) / 100) + VATRate + CSTRate + CessRate);
            }
            else
                return (Gross - TotalDisc);
        }

        /// <summary>
        /// Under an inclusive header the Incl fields are recomputed only when Qty is above 0; with
        /// Qty 0 they keep their previous values. Under an exclusive header they are copied
        /// straight from the ordinary fields.
        /// </summary>
        public void SetInclFields()
        {
            if (_viewModel._headerData.Inclusive)
            {
                if (Qty > 0)
                {
                    // Same divisor as GetAssessableValue, applied to Gross before discounts. Gross
                    // 236 with a divisor of 118 gives InclGross 200, and Qty 4 then gives InclRate
                    // 50.
                    InclGross = (Gross * 100) / (100 + STRate + ((STRate * (EdCessRate + SHEdCessRate)) / 100) + VATRate + CSTRate + CessRate);
                    if (Qty > 0)
                    {
                        InclRate = InclGross / Qty;
                    }
                    else
                    {
                        InclRate = Rate;
                    }
                    // Reads AssVal as it stands when this method is called, so its freshness
                    // depends on the calling branch.
                    InclTotalDisc = InclGross - AssVal;
                    if (Gross > 0)
                    {
                        // Scales Disc by the same ratio as Gross: Disc 23.6 on Gross 236 with
                        // InclGross 200 gives InclDisc 20.
                        InclDisc = InclGross * Disc / Gross;
                    }
                    else
                    {
                        InclDisc = Disc;
                    }
                    InclAddlDiscBase = InclGross - InclDisc;
                    // Scales AddlDisc by InclAddlDiscBase over AddlDiscBase; with no positive
                    // base, AddlDisc is copied unchanged.
                    if (AddlDiscBase > 0)
                    {
                        InclAddlDisc = InclAddlDiscBase * AddlDisc / AddlDiscBase;
                    }
                    else
                    {
                        InclAddlDisc = AddlDisc;
                    }
                }
            }
            else
            {
                InclGross = Gross;
                InclRate = Rate;
                InclTotalDisc = TotalDisc;
                InclDisc = Disc;
                InclAddlDiscBase = AddlDiscBase;
                InclAddlDisc = AddlDisc;
            }
        }

        //ProductTax Bean Class assigned all tax details based on prd code and tax class.
        public void SetTaxRates()
        {
            // Chooses the tax source. It uses the product's own tax list under the header
            // TaxClass, or, when CalculateProductGroupWiseTaxes is on, the tax list of the item
            // found by Product.ParentId. Every other outcome, including a header TaxClass Id of 0,
            // zeroes all six rates, and each zeroing of VATRate, CSTRate, STRate or CessRate
            // reruns the CalcAssVal pass.
            DateTime headerDate = _viewModel._headerData.Date;
            CommonMstData headerTaxClass = _viewModel._headerData.TaxClass;

            if (headerTaxClass.Id > 0)
            {
                List<ItemTaxesData> taxesDataSource = _mph.GetMstTaxesDataByGivenId(Product.Id);

                if (taxesDataSource != null && taxesDataSource.Count > 0)
                {
                    SetProductTaxes(headerDate, headerTaxClass, taxesDataSource);
                }
                else
                {
                    if (LoginUserOptions.CalculateProductGroupWiseTaxes)
                    {
                        // Group-wise fallback: the item looked up by the product's ParentId must
                        // exist with BaseData.Id above 0 and carry at least one tax entry.
                        ItemMstData IMD = new ListHelper().GetProductMstItemMstDataById(Product.ParentId);
                        if (IMD != null && IMD.BaseData.Id > 0)
                        {
                            if (IMD.TaxesDataSource.Count > 0)
                            {
                                SetProductTaxes(headerDate, headerTaxClass, IMD.TaxesDataSource);
                            }
                            else
                            {
                                VATRate = 0;
                                CSTRate = 0;
                                STRate = 0;
                                EdCessRate = 0;
                                SHEdCessRate = 0;
                                CessRate = 0;
                            }
                        }
                        else
                        {
                            VATRate = 0;
                            CSTRate = 0;
                            STRate = 0;
                            EdCessRate = 0;
                            SHEdCessRate = 0;
                            CessRate = 0;
                        }
                    }
                    else
                    {
                        VATRate = 0;
                        CSTRate = 0;
                        STRate = 0;
                        EdCessRate = 0;
                        SHEdCessRate = 0;
                        CessRate = 0;
                    }
                }
            }
            else
            {
                VATRate = 0;
                CSTRate = 0;
                STRate = 0;
                EdCessRate = 0;
                SHEdCessRate = 0;
                CessRate = 0;
            }
        }

        /// <summary>
        /// Takes the newest tax entry effective on or before the header date for the header tax
        /// class, and resolves its rate record from the session cache. GST types set VATRate and
        /// put the surcharge in STRate. IGST types set CSTRate. Both take CessRate from the
        /// record's EdCessRate, and other types set VATRate only. The zero fallbacks below also
        /// clear CessRate.
        /// </summary>
        private void SetProductTaxes(DateTime headerDate, CommonMstData taxClass, List<ItemTaxesData> taxesDataSource)
        {
            // Newest entry first, limited to entries already effective on the header date and
            // belonging to the header tax class; only the first is used below.
            var taxRateCollection = from predicate in taxesDataSource.OrderByDescending(vd => vd.EffectiveFrom)
                                    where predicate.EffectiveFrom <= headerDate
                                    where predicate.TaxClass.Id.Equals(taxClass.Id)
                                    select predicate;

            List<ItemTaxesData> taxList = taxRateCollection.ToList();
            if (taxList != null && taxList.Count > 0)
            {
                // Rate records come from the session's cached list; an empty cache zeroes all
                // rates.
                if (LoginUserSession._taxRatesDataList.Count > 0)
                {
                    // The entry's TaxRates.Id is matched against each cached record's BaseData.Id,
                    // and the first match is used.
                    List<TalleTor.DataModel.TaxRatesData> ratesDataList = LoginUserSession._taxRatesDataList.Where(x => x.BaseData.Id.Equals(taxList[0].TaxRates.Id)).ToList();
                    if (ratesDataList.Count > 0)
                    {
                        TalleTor.DataModel.TaxRatesData taxRate = ratesDataList[0];
                        taxTypeId = taxRate.TaxTypeId;
                        TalleTor.Helpers.GSTHelper _gstHelper = new TalleTor.Helpers.GSTHelper();
                        if (_gstHelper.IsGSTTaxTypeId(taxRate))
                        {
                            decimal surcharge = decimal.Zero;
                            // VATRate is assigned before STRate, so the CalcAssVal pass it
                            // triggers still uses the previous STRate; the assignments that follow
                            // rerun the pass with the final set of rates.
                            VATRate = _gstHelper.SetProductGSTTaxes(taxRate, GrossMinusDisc, Qty, out surcharge);
                            STRate = surcharge;
                            CSTRate = decimal.Zero;
                            CessRate = taxRate.EdCessRate;
                        }
                        else if (_gstHelper.IsIGSTTaxType(taxRate))
                        {
                            // The IGST result goes to CSTRate, while VATRate and STRate are
                            // cleared.
                            CSTRate = _gstHelper.SetProductIGSTTaxes(taxRate, GrossMinusDisc, Qty);
                            VATRate = decimal.Zero;
                            STRate = decimal.Zero;
                            CessRate = taxRate.EdCessRate;
                        }
                        else
                        {
                            // Other tax types use the helper overload without a surcharge output,
                            // and their Cess rate is cleared.
                            VATRate = _gstHelper.SetProductGSTTaxes(taxRate, GrossMinusDisc, Qty);
                            CSTRate = decimal.Zero;
                            STRate = decimal.Zero;
                            CessRate = decimal.Zero;
                        }
                    }
                    else
                    {
                        VATRate = 0;
                        CSTRate = 0;
                        STRate = 0;
                        EdCessRate = 0;
                        SHEdCessRate = 0;
                        CessRate = 0;
                    }
                }
                else
                {
                    VATRate = 0;
                    CSTRate = 0;
                    STRate = 0;
                    EdCessRate = 0;
                    SHEdCessRate = 0;
                    CessRate = 0;
                }
            }
            else
            {
                VATRate = 0;
                CSTRate = 0;
                STRate = 0;
                EdCessRate = 0;
                SHEdCessRate = 0;
                CessRate = 0;
            }
        }

        /// <summary>
        /// With EnableRMA on and the view model's barcode validation accepting this row's
        /// IsSerialNoProduct, the balance comes from a barcode-level lookup keyed on product, bin,
        /// LineInfo, rates and attributes. On that path branchId and locationId are not used. In
        /// every other case it falls back to the exact branch, location and bin balance.
        /// </summary>
        public decimal GetBarcodeProductBalanceByBranchAndLocation(long branchId, long locationId, long storageBinId, CommonMstData givenProduct)
        {
            if (LoginUserOptions.EnableRMA)
            {

                if (_viewModel.bvh.ValidationForAllBarcodeTypes(IsSerialNoProduct))
                {
                    // The header Import value 0 selects the full key, including SalesRate, MRP,
                    // the expiry date, MarginPercentage and SaleDiscPercentage.
                    if (_viewModel._headerData.Import == 0)
                    {
                        // ExpiryDate is passed as yyyy-MM-dd text, matching ExpiryDateAsString.
                        return _mph.GetBarcodeProductMstBalanceDataByGivenId(givenProduct.Id, storageBinId, LineInfo,PRate, SalesRate, MRP, ExpiryDate.ToString("yyyy-MM-dd"), MarginPercentage, SaleDiscPercentage,Color.Id,Size.Id,Rack.Id,StyleNo,UPLUG);
                    }
                    else
                    {
                        // The import variant keys only on product, bin, LineInfo, PRate, Color,
                        // Size, Rack, StyleNo and UPLUG.
                        return _mph.GetBarcodeProductMstBalanceDataByGivenIdForImport(givenProduct.Id, storageBinId, LineInfo,PRate, Color.Id, Size.Id, Rack.Id, StyleNo, UPLUG);
                    }
                }
                else
                    return GetBalanceByBranchAndLocation(branchId, locationId, storageBinId, givenProduct);
            }
            else
                return GetBalanceByBranchAndLocation(branchId, locationId, storageBinId, givenProduct);

        }
    }
}
