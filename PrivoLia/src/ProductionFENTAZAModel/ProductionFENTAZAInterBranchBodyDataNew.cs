/*
 * Holds one body row of an inter-branch production voucher as a bindable object and keeps its
 * derived amounts in step whenever a field is set. Each property setter stores its value and calls
 * FirePropertyChanged, which raises PropertyChanged and then, by property name, recomputes
 * dependent fields, replaces a null master reference with an empty CommonMstData, or reloads
 * product data. The recomputed fields are themselves set through their properties, so one change
 * cascades: Qty feeds Gross, AssVal, VAT, Net and finally the owning view model's footer. Header
 * settings, sibling rows and the footer refresh come from that view model, and product masters,
 * rates, taxes, balances and size sets come through MasterPropertiesHelper and database XML calls.
 */
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml.Linq;

namespace PrivoLia.ProductionFENTAZAModel
{
    public class ProductionFENTAZAInterBranchBodyDataNew : INotifyPropertyChanged, IInterBranchBodyData
    {
        //2020-03-22 Added because of Sheet calls when Product feild change causes exception
        private ProductionFENTAZAInterBranchViewModel _viewModel;
        /// <summary>
        /// Master-data lookups keyed by product id: preferences, base and alternative units, rates,
        /// taxes, attributes, photo and balances. Created in the constructor and used by the
        /// cascade steps below.
        /// </summary>
        private MasterPropertiesHelper _mph;

        /// <summary>
        /// Each CommonMstData field starts as an empty instance, and field initializers write
        /// backing fields directly, so no cascade runs during construction. Setters do not compare
        /// old and new values, so assigning the same value again still raises the event and reruns
        /// the matching cascade branch.
        /// </summary>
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

        private decimal mrp = 0;
        /// <summary>
        /// Stored and notified only; no branch of FirePropertyChanged reacts to a change here.
        /// </summary>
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

        private CommonMstData baseUnit = new CommonMstData();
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
        /// Multiplier applied to Qty to give QtyInBase. Starts at 1 so QtyInBase equals Qty until
        /// the Unit branch sets it from the base or alternative unit data.
        /// </summary>
        private decimal cf = 1;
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

        /// <summary>
        /// Setting Qty, or Rate, starts the main amount cascade in FirePropertyChanged.
        /// SetSizeWiseQtys and SetSizeWiseDataSourceForMRFromProduction also write it as the sum of
        /// the size rows.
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
        /// Written by SetRateMRPAndDiscRateByChangeOfProductOrUnit from the price-list rates when
        /// the header's GetPRate is 0. Any change reruns the same cascade as a change to Qty.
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
        /// <summary>
        /// Recomputed as Qty * CF whenever Qty, Rate or CF changes; for example, 10 * 12 gives 120.
        /// </summary>
        private decimal qtyInBase = 0;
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
        /// Recomputed as Qty * Rate, for example 10 * 5 = 50. It is the base from which the
        /// discount, assessable value and inclusive amounts are derived.
        /// </summary>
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

        /// <summary>
        /// Gross multiplied by the header's ExchangeRate, set in the Qty/Rate branch; for example,
        /// 50 * 2 = 100.
        /// </summary>
        private decimal grossInCC = 0;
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

        private decimal balanceAtRate = 0;
        public decimal BalanceAtRate
        {
            get
            {
                return balanceAtRate;
            }
            set
            {
                balanceAtRate = value;
                FirePropertyChanged("BalanceAtRate");
            }
        }

        private DateTime expectedDate = DateTime.Now;
        /// <summary>
        /// Like the other DateTime fields here, it defaults to the moment the row object is
        /// created.
        /// </summary>
        public DateTime ExpectedDate
        {
            get
            {
                return expectedDate;
            }
            set
            {
                expectedDate = value;
                FirePropertyChanged("ExpectedDate");
            }
        }
        private CommonMstData executive = new CommonMstData();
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
        private CommonMstData storageBin = new CommonMstData();
        public CommonMstData StorageBin
        {
            get
            {
                return storageBin;
            }
            set
            {
                storageBin = value;
                FirePropertyChanged("StorageBin");
            }
        }

        private string lineInfo = string.Empty;
        /// <summary>
        /// String fields default to an empty string rather than null.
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
                FirePropertyChanged("LineInfo");
            }
        }

        private string narration1 = string.Empty;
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

        private string pendingVNo = string.Empty;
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

        private long pendingId = 0;
        /// <summary>
        /// Zero makes a NoofPacks change rebuild sizes with SetSizeWiseQtys; any other value makes
        /// it run SetSizeWiseDataSourceForMRFromProduction instead.
        /// </summary>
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

        private decimal pendingQty = 0;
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

        private decimal pendingBalanceQty = 0;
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
        /// An auto-property: unlike the others, it raises no PropertyChanged and triggers no
        /// cascade.
        /// </summary>
        public int RNo { get; set; }

        private CommonMstData fromLocation = new CommonMstData();
        /// <summary>
        /// When this row's FromLocation has an Id above 0, the StorageBin and Product branches
        /// recompute Balance for every body row using each row's own FromLocation.
        /// </summary>
        public CommonMstData FromLocation
        {
            get
            {
                return fromLocation;
            }
            set
            {
                fromLocation = value;
                FirePropertyChanged("FromLocation");
            }
        }
        private CommonMstData toLocation = new CommonMstData();
        public CommonMstData ToLocation
        {
            get
            {
                return toLocation;
            }
            set
            {
                toLocation = value;
                FirePropertyChanged("ToLocation");
            }
        }
        private CommonMstData toStorageBin = new CommonMstData();
        public CommonMstData ToStorageBin
        {
            get
            {
                return toStorageBin;
            }
            set
            {
                toStorageBin = value;
                FirePropertyChanged("ToStorageBin");
            }
        }
        private CommonMstData transitBin = new CommonMstData();
        /// <summary>
        /// Unlike the other CommonMstData properties, no cascade branch replaces a null assigned
        /// here, so it can hold null.
        /// </summary>
        public CommonMstData TransitBin
        {
            get
            {
                return transitBin;
            }
            set
            {
                transitBin = value;
                FirePropertyChanged("TransitBin");
            }
        }
        private decimal unitCost = 0;
        public decimal UnitCost
        {
            get
            {
                return unitCost;
            }
            set
            {
                unitCost = value;
                FirePropertyChanged("UnitCost");
            }
        }
        private decimal balance = 0;
        /// <summary>
        /// Filled by GetBalanceByBranchAndLocation for every row of the view model's body whenever
        /// a row's StorageBin or Product changes. It is 0 when no matching balance record exists.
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

        private DateTime date = DateTime.Now;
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

        private DateTime refBillDate = DateTime.Now;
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

        private CommonMstData voucherType = new CommonMstData();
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

        private string lrNo = string.Empty;
        public string LRNo
        {
            get
            {
                return lrNo;
            }
            set
            {
                lrNo = value;
                FirePropertyChanged("LRNo");
            }
        }

        private DateTime lrDate = DateTime.Now;
        public DateTime LRDate
        {
            get
            {
                return lrDate;
            }
            set
            {
                lrDate = value;
                FirePropertyChanged("LRDate");
            }
        }


        private string broker = string.Empty;
        public string Broker
        {
            get
            {
                return broker;
            }
            set
            {
                broker = value;
                FirePropertyChanged("Broker");
            }
        }

        private string waybill = string.Empty;
        public string Waybill
        {
            get
            {
                return waybill;
            }
            set
            {
                waybill = value;
                FirePropertyChanged("Waybill");
            }
        }

        private string vehicle = string.Empty;
        public string Vehicle
        {
            get
            {
                return vehicle;
            }
            set
            {
                vehicle = value;
                FirePropertyChanged("Vehicle");
            }
        }

        private string driver = string.Empty;
        public string Driver
        {
            get
            {
                return driver;
            }
            set
            {
                driver = value;
                FirePropertyChanged("Driver");
            }
        }
        private string remarks = string.Empty;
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

        private CommonMstData party = new CommonMstData();
        public CommonMstData Party
        {
            get
            {
                return party;
            }
            set
            {
                party = value;
                FirePropertyChanged("Party");
            }
        }

        private CommonMstData agent = new CommonMstData();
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

        private CommonMstData transporter = new CommonMstData();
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

        private string refBillNo = string.Empty;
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

        private DateTime dueDate = DateTime.Now;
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

        private int rowCount = 0;
        public int RowCount
        {
            get
            {
                return rowCount;
            }
            set
            {
                rowCount = value;
                FirePropertyChanged("RowCount");
            }
        }

        private CommonMstData color = new CommonMstData();
        /// <summary>
        /// Color, Size, Brand, Category and SubCategory only get a null value replaced with an
        /// empty instance; nothing else is derived from them.
        /// </summary>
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

        private string productBrand = string.Empty;
        /// <summary>
        /// The Product* text fields are filled by SetProductAttributes from the attribute master
        /// when Product changes. They are separate from the Brand/Category/SubCategory objects
        /// above.
        /// </summary>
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

        private string productCategory = string.Empty;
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

        private string productSubCategory = string.Empty;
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

        private string productType = string.Empty;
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

        private string productSubType = string.Empty;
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

        private string productStyle = string.Empty;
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

        private string productVariant = string.Empty;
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

        private string consignmentNo = string.Empty;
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
        private string partNo2 = string.Empty;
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

        private decimal pRate = 0;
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

        private decimal sRate = 0;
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

        private decimal ratioWithVAT = 0;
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

        private decimal ratioWithoutVAT = 0;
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

        private decimal salesRate = 0;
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

        private string imagePath = string.Empty;
        /// <summary>
        /// Loaded from the photo master for the selected product in the Product branch.
        /// </summary>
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

        private string code = string.Empty;
        /// <summary>
        /// Code and Description are copied from the selected Product in the Product branch.
        /// </summary>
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
        private string description = string.Empty;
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
        private string productGroup = string.Empty;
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

        private decimal vatRate = 0;
        /// <summary>
        /// A percentage set by SetTaxRates. A change recomputes AssVal, and that in turn recomputes
        /// VAT and Net.
        /// </summary>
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
        private decimal vat = 0;
        /// <summary>
        /// Rounded to 2 places from the assessable value: 100 * 18 / 100 gives 18.00.
        /// </summary>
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
        private decimal net = 0;
        /// <summary>
        /// Assessable value plus VAT, rounded to 2 places, for example 100 + 18 = 118.00. Set only
        /// in the AssVal branch.
        /// </summary>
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
        private decimal discRate = 0;
        /// <summary>
        /// No branch of FirePropertyChanged reacts to a change here.
        /// </summary>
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
        private decimal disc = 0;
        /// <summary>
        /// A change recomputes AddlDiscBase, TotalDisc, GrossMinusDisc, AssVal and the inclusive
        /// fields.
        /// </summary>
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
        private decimal grossMinusDisc = 0;
        /// <summary>
        /// Gross minus TotalDisc, for example 100 - 15 = 85.
        /// </summary>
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
        private decimal assVal = 0;
        /// <summary>
        /// Rounded to 2 places. Setting it triggers VAT, Net and the footer refresh; that branch
        /// recomputes the unrounded assessable value instead of reading this field.
        /// </summary>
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
        private decimal totalDisc = 0;
        /// <summary>
        /// Disc + AddlDisc, recomputed when Qty, Rate or Disc change.
        /// </summary>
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
        private decimal addlDisc = 0;
        /// <summary>
        /// No branch reacts to it directly. It is read when Qty, Rate or Disc change.
        /// </summary>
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
        private decimal stRate = 0;
        /// <summary>
        /// STRate, EdCessRate, SHEdCessRate and CSTRate come from SetProductTaxes and only enter
        /// the inclusive divisor. Changing one does not by itself trigger a recalculation.
        /// </summary>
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
        private decimal edCessRate = 0;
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
        private decimal shEdCessRate = 0;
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
        private decimal cstRate = 0;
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

        private decimal inclGross = 0;
        /// <summary>
        /// The Incl* fields are written only by SetInclFields. In inclusive mode they hold amounts
        /// with the tax percentages divided out; otherwise they are copies of the plain amounts.
        /// </summary>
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
        private decimal inclRate = 0;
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
        private decimal inclTotalDisc = 0;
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
        private decimal inclDisc = 0;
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
        private decimal inclAddlDiscBase = 0;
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
        private decimal inclAddlDisc = 0;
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
        private decimal addlDiscBase = 0;
        /// <summary>
        /// Gross minus Disc, set in the Disc branch. SetInclFields uses it as the divisor when it
        /// scales AddlDisc proportionally.
        /// </summary>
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

        private long currencyId = 0;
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
        private decimal exchangeRate = 0;
        /// <summary>
        /// GrossInCC uses the header's ExchangeRate, not this row value.
        /// </summary>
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
        /// <summary>
        /// A public field, so it raises no notification. SetSizeWiseQtys rebuilds it and
        /// SetSizeWiseDataSourceForMRFromProduction adjusts its rows in place; in both, Qty is then
        /// set to the sum of the row quantities.
        /// </summary>
        public List<ProductsSizeWiseQtyData> SizesDataSource = new List<ProductsSizeWiseQtyData>();
        private CommonMstData sizeSet = new CommonMstData();
        /// <summary>
        /// A change rebuilds the size rows through SetSizeWiseQtys, which acts only under its own
        /// conditions.
        /// </summary>
        public CommonMstData SizeSet
        {
            get
            {
                return sizeSet;
            }
            set
            {
                sizeSet = value;
                FirePropertyChanged("SizeSet");
            }
        }

        private string pendingVDate = string.Empty;
        public string PendingVDate
        {
            get
            {
                return pendingVDate;
            }
            set
            {
                pendingVDate = value;
                FirePropertyChanged("PendingVDate");
            }
        }

        private long salesOrderTransId = 0;
        public long SalesOrderTransId
        {
            get
            {
                return salesOrderTransId;
            }
            set
            {
                salesOrderTransId = value;
                FirePropertyChanged("SalesOrderTransId");
            }
        }
        private long miTransId = 0;
        public long MITransId
        {
            get
            {
                return miTransId;
            }
            set
            {
                miTransId = value;
                FirePropertyChanged("MITransId");
            }
        }

        private long planningPendingId = 0;
        public long PlanningPendingId
        {
            get
            {
                return planningPendingId;
            }
            set
            {
                planningPendingId = value;
                FirePropertyChanged("PlanningPendingId");
            }
        }
        private List<ProductionFENTAZABarcodesData> barcodesDataList = new List<ProductionFENTAZABarcodesData>();
        /// <summary>
        /// Notification is raised only when the list itself is replaced, not when items are added
        /// or removed.
        /// </summary>
        public List<ProductionFENTAZABarcodesData> BarcodesDataList
        {
            get
            {
                return barcodesDataList;
            }
            set
            {
                barcodesDataList = value;
                FirePropertyChanged("BarcodesDataList");
            }
        }

        private decimal originalOrderPendingQty = 0;
        public decimal OriginalOrderPendingQty
        {
            get
            {
                return originalOrderPendingQty;
            }
            set
            {
                originalOrderPendingQty = value;
                FirePropertyChanged("OriginalOrderPendingQty");
            }
        }
        private decimal sizesQtyPerPack = 0;
        /// <summary>
        /// Row-level value. The allocation in SetSizeWiseDataSourceForMRFromProduction uses the
        /// SizesQtyPerPack of each size row instead.
        /// </summary>
        public decimal SizesQtyPerPack
        {
            get
            {
                return sizesQtyPerPack;
            }
            set
            {
                sizesQtyPerPack = value;
                FirePropertyChanged("SizesQtyPerPack");
            }
        }
        private decimal noofPacks = 0;
        /// <summary>
        /// A change triggers size-wise quantity filling. Which method runs depends on PendingId.
        /// </summary>
        public decimal NoofPacks
        {
            get
            {
                return noofPacks;
            }
            set
            {
                noofPacks = value;
                FirePropertyChanged("NoofPacks");
            }
        }

        private decimal pendingPacks = 0;
        public decimal PendingPacks
        {
            get
            {
                return pendingPacks;
            }
            set
            {
                pendingPacks = value;
                FirePropertyChanged("PendingPacks");
            }
        }
        private long isPacksWiseOrder = 0;
        /// <summary>
        /// A long flag. Only the exact value 1 turns on the size-wise logic in both size methods.
        /// </summary>
        public long IsPacksWiseOrder
        {
            get
            {
                return isPacksWiseOrder;
            }
            set
            {
                isPacksWiseOrder = value;
                FirePropertyChanged("IsPacksWiseOrder");
            }
        }
        private decimal pendingBalancePacks = 0;
        /// <summary>
        /// Upper limit for NoofPacks in SetSizeWiseDataSourceForMRFromProduction; when NoofPacks
        /// exceeds it, the size rows are left as they are.
        /// </summary>
        public decimal PendingBalancePacks
        {
            get
            {
                return pendingBalancePacks;
            }
            set
            {
                pendingBalancePacks = value;
                FirePropertyChanged("PendingBalancePacks");
            }
        }
        private decimal receivedBalancePacks = 0;
        public decimal ReceivedBalancePacks
        {
            get
            {
                return receivedBalancePacks;
            }
            set
            {
                receivedBalancePacks = value;
                FirePropertyChanged("ReceivedBalancePacks");
            }
        }

        private int menuItemId = 0;
        /// <summary>
        /// Not read here; SetSizeWiseQtys checks the view model's _menuItemId instead.
        /// </summary>
        public int MenuItemId
        {
            get
            {
                return menuItemId;
            }
            set
            {
                menuItemId = value;
                FirePropertyChanged("MenuItemId");
            }
        }

        /// <summary>
        /// Initialised with an empty handler, so the event starts non-null and can be raised with
        /// no subscribers.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };

        //2020-03-22 Added because of Sheet calls when Product feild change causes exception
        public ProductionFENTAZAInterBranchBodyDataNew(ProductionFENTAZAInterBranchViewModel viewModel)
        {
            // The view model supplies header values, sibling rows and the footer refresh. Most
            // cascade branches dereference it, so it must be a live instance before any notifying
            // setter runs.
            _viewModel = viewModel;
            _mph = new PrivoLia.MasterPropertiesHelper();
        }

        /// <summary>
        /// Central recalculation hook called by every notifying setter. Branches run by property
        /// name, and each derived field is written through its own setter, so the branches chain
        /// into one another.
        /// </summary>
        public void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!String.IsNullOrEmpty(propertyName))
                {
                    // The event is raised before any recalculation. Listeners therefore see the
                    // changed property first, then a separate notification for each derived field
                    // set below.
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    decimal amt = 0;
                    // Example with Qty 10, Rate 5, CF 12 and header exchange rate 2: QtyInBase
                    // 120, Gross 50, GrossInCC 100. Then the assessable value, discounts and
                    // inclusive fields follow.
                    if (propertyName.Equals("Qty") || propertyName.Equals("Rate"))
                    {
                        QtyInBase = qty * cf;
                        Gross = qty * rate;
                        // Reads the gross field just written by the Gross setter on the line
                        // above.
                        GrossInCC = gross * _viewModel._headerData.ExchangeRate;

                        // Built from gross and the totalDisc field as it is at this point. Setting
                        // AssVal runs the AssVal branch, which sets VAT and Net and refreshes the
                        // footer.
                        amt = GetAssessableValue();
                        AssVal = Math.Round(amt, 2);
                        TotalDisc = disc + addlDisc;
                        GrossMinusDisc = gross - totalDisc;
                        // Runs last so it reads the updated gross and assVal.
                        SetInclFields();
                    }
                    else if (propertyName.Equals("CF"))
                    {
                        // Only QtyInBase depends on CF; Gross is based on Qty, not on the base
                        // quantity.
                        QtyInBase = qty * cf;
                    }
                    else if (propertyName == "BaseUnit")
                    {
                        // Assigning the replacement re-enters the setter and this method under the
                        // same name. The second pass sees a non-null value and stops, and the same
                        // pattern is used in the branches below.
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
                        else if (StorageBin != null)
                        {
                            // A bin with a positive Id refreshes Balance for every row of the view
                            // model's body, not just this row.
                            if (StorageBin.Id > 0)
                            {
                                if (FromLocation != null && FromLocation.Id > 0)
                                {
                                    // The guard tests this row's FromLocation, but each row's
                                    // balance uses that row's own FromLocation and StorageBin ids.
                                    foreach (var it in _viewModel._bodyDataSource)
                                    {
                                        it.Balance = GetBalanceByBranchAndLocation(_viewModel._headerData.Branch.Id, it.FromLocation.Id, it.StorageBin.Id, it.Product);
                                    }
                                }
                                // When the header has a location, every row's balance is
                                // recomputed with the header location id. If both conditions hold,
                                // these are the values that remain.
                                if (_viewModel._headerData.Location != null && _viewModel._headerData.Location.Id > 0)
                                {
                                    foreach (var it in _viewModel._bodyDataSource)
                                    {
                                        it.Balance = GetBalanceByBranchAndLocation(_viewModel._headerData.Branch.Id, _viewModel._headerData.Location.Id, it.StorageBin.Id, it.Product);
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
                    else if (propertyName == "Color")
                    {
                        if (Color == null)
                        {
                            Color = new CommonMstData();
                        }
                    }
                    else if (propertyName == "SizeSet")
                    {
                        if (SizeSet == null)
                        {
                            SizeSet = new CommonMstData();
                        }
                        SetSizeWiseQtys();
                    }
                    else if (propertyName == "Size")
                    {
                        if (Size == null)
                        {
                            Size = new CommonMstData();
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

                        // Preferences and base-unit data are fetched once here and used both for
                        // the unit choice and for BaseUnit.
                        ItemPreferencesData preferencesData = _mph.GetMstPreferencesDataByGivenId(Product.Id);
                        MstBaseUnitData baseUnitsData = _mph.GetMstBaseUnitDataByGivenId(Product.Id);
                        if (Product != null)
                        {
                            if (FromLocation != null && FromLocation.Id > 0)
                            {
                                foreach (var it in _viewModel._bodyDataSource)
                                {
                                    it.Balance = GetBalanceByBranchAndLocation(_viewModel._headerData.Branch.Id,
                                        it.FromLocation.Id, it.StorageBin.Id, it.Product);
                                }
                            }
                            if (_viewModel._headerData.Location != null && _viewModel._headerData.Location.Id > 0)
                            {
                                foreach (var it in _viewModel._bodyDataSource)
                                {
                                    // In this loop every row uses the header's StorageBin id, not
                                    // its own bin.
                                    it.Balance = GetBalanceByBranchAndLocation(_viewModel._headerData.Branch.Id,
                                        _viewModel._headerData.Location.Id, _viewModel._headerData.StorageBin.Id, it.Product);
                                }
                            }

                            // Product details are copied before IsPacksWiseOrder and SizeSet are
                            // set.
                            ImagePath = _mph.GetMstPhotoDataByGivenId(product.Id);
                            Code = product.Code;
                            Description = product.Description;
                            ProductGroup = product.Group.Name;
                            // The result is 1 when the product's orders are packs-wise. Both size
                            // methods act only when this is exactly 1; the SizeSet assignment
                            // below runs them, so it is set first.
                            IsPacksWiseOrder = CheckProductOrdersArePacksWiseOrNot();
                            SizeSet = preferencesData.SizeSets;

                            // Fills the Product* text fields from the attribute master.
                            SetProductAttributes();

                            // The sales unit is preferred when it has a positive Id; otherwise the
                            // base unit is used. Assigning Unit runs the Unit branch, which sets
                            // CF and re-resolves Rate.
                            if (preferencesData.SalesUnit.Id > 0)
                            {
                                Unit = preferencesData.SalesUnit;
                            }
                            else
                            {
                                Unit = baseUnitsData.BaseUnit;
                            }

                            // Rate is resolved again against the unit now in place.
                            SetRateMRPAndDiscRateByChangeOfProductOrUnit();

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
                        // The Unit branch did its own base-unit lookup, so assigning BaseUnit
                        // afterwards does not change CF.
                        BaseUnit = baseUnitsData.BaseUnit;
                        // Runs last. The VATRate it sets recomputes AssVal, and through it VAT,
                        // Net and the footer.
                        SetTaxRates();
                    }
                    else if (propertyName.Equals("NoofPacks"))
                    {
                        // PendingId decides whether quantities come from the size-set definition
                        // or from the pending balances in SizesDataSource.
                        if (PendingId == 0)
                        {
                            SetSizeWiseQtys();
                        }
                        else
                        {
                            SetSizeWiseDataSourceForMRFromProduction();
                        }
                    }
                    else if (propertyName == "Unit")
                    {
                        if (Unit == null)
                        {
                            Unit = new CommonMstData();
                        }
                        // The base unit is looked up again by product. If the Ids match, CF is 1.
                        MstBaseUnitData baseUnitsData = _mph.GetMstBaseUnitDataByGivenId(Product.Id);
                        if (baseUnitsData.BaseUnit.Id == Unit.Id)
                        {
                            CF = 1;
                        }
                        else
                        {
                            // The first alternative unit whose Id matches supplies CF, for example
                            // 12. If none matches, CF keeps its previous value.
                            List<ItemAlternativeUnitsData> alternativeUnitsList = _mph.GetMstAlternativeUnitsDataListByGivenId(Product.Id);
                            foreach (var au in alternativeUnitsList)
                            {
                                if (au.AlternativeUnit.Id == Unit.Id)
                                {
                                    CF = au.ConversionFactor;
                                    break;
                                }
                            }
                        }
                        // Price-list rates are filtered by unit, so a unit change re-resolves
                        // Rate.
                        SetRateMRPAndDiscRateByChangeOfProductOrUnit();
                    }
                    else if (propertyName.Equals("VATRate"))
                    {
                        // In inclusive mode the assessable value depends on the VAT rate, so it is
                        // rebuilt here. The AssVal setter then recomputes VAT and Net.
                        amt = GetAssessableValue();
                        AssVal = Math.Round(amt, 2);
                    }
                    else if (propertyName.Equals("AssVal"))
                    {
                        amt = GetAssessableValue();
                        // Example: assessable 100 at VATRate 18 gives VAT 18.00 and Net 118.00.
                        // Net reads the vat field just written.
                        VAT = Math.Round(((amt * vatRate / 100)), 2);
                        Net = Math.Round(amt + vat, 2);

                        // The footer is refreshed only after VAT and Net are final for this row.
                        _viewModel.UpdateFooterData();
                    }
                    else if (propertyName.Equals("Disc"))
                    {
                        // Example: Gross 100, Disc 10, AddlDisc 5 gives AddlDiscBase 90, TotalDisc
                        // 15 and GrossMinusDisc 85. The assessable value in exclusive mode is then
                        // 85.
                        AddlDiscBase = gross - disc;
                        TotalDisc = disc + addlDisc;
                        GrossMinusDisc = gross - totalDisc;
                        amt = GetAssessableValue();
                        AssVal = Math.Round(amt, 2);
                        SetInclFields();
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the size rows from the size-set definition and sets Qty to their total. It acts
        /// only for packs-wise products, outside pending-data and edit-mode filling, and only on
        /// the inter-branch menu item.
        /// </summary>
        private void SetSizeWiseQtys()
        {
            if (IsPacksWiseOrder == 1 && _viewModel._pendingMRData == false && _viewModel._editModeFilling == false)
            {
                if (_viewModel._menuItemId == Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.ProductionFENTAZAInterBranch))
                {
                    if (SizeSet != null && SizeSet.Id > 0)
                    {
                        // The request carries only the size set id and is sent through the shared
                        // XML procedure under the FlSizesData transaction type.
                        XElement xProductsData = new XElement("ProductsData",
                                                             new XAttribute("SizeSetId", SizeSet.Id));
                        string dataString = new TalleTor.Helpers.DataConnHelper().GetResultFromDataBase(SPName.SpUiXml.ToString(),
                            xProductsData, TransType.FlSizesData.ToString());
                        if (!string.IsNullOrEmpty(dataString))
                        {
                            XElement sizeSetSizesXml = XElement.Parse(dataString);
                            if (sizeSetSizesXml != null)
                            {
                                // Old rows are cleared only after a non-empty result is parsed, so
                                // an empty reply leaves the previous rows in place.
                                SizesDataSource.Clear();
                                foreach (XElement xSizeData in sizeSetSizesXml.Elements())
                                {
                                    ProductsSizeWiseQtyData ssdata = new ProductsSizeWiseQtyData(new ProductsSizeWiseQtyViewModel());
                                    if (xSizeData.Attribute("SizeId") != null)
                                        ssdata.Size = new ListHelper().GetMasterDataFromDataBaseUsingMstId(xSizeData.Attribute("SizeId").Value);
                                    // Each row's Qty is NoofPacks times the element's Sequence
                                    // value. For example, 3 packs with values 2 and 4 give 6 and
                                    // 12.
                                    if (xSizeData.Attribute("Sequence") != null)
                                        ssdata.Qty = noofPacks * Convert.ToDecimal(xSizeData.Attribute("Sequence").Value);
                                    SizesDataSource.Add(ssdata);
                                }
                                // The total, 18 in that example, goes through the Qty setter and
                                // reruns the amount cascade.
                                Qty = SizesDataSource.Sum(x => x.Qty);
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Asks the database whether the product's orders are packs-wise. Returns 0 when there is
        /// no product with a positive Id or the reply is empty; otherwise it returns the flag from
        /// the reply.
        /// </summary>
        private long CheckProductOrdersArePacksWiseOrNot()
        {
            long isPacksOrder = 0;
            if (Product != null && Product.Id > 0)
            {
                XElement xProductsData = new XElement("ProductsData",
                                                     new XAttribute("ProductId", Product.Id),
                                                     new XAttribute("TypeId", Convert.ToInt32(MstTypeId.PACKS)));
                string dataString = new TalleTor.Helpers.DataConnHelper().GetResultFromDataBase(SPName.SpUiXml.ToString(),
                    xProductsData, TransType.FlPacksWiseOrderData.ToString());
                if (!string.IsNullOrEmpty(dataString))
                {
                    XElement packsOrderSizesXml = XElement.Parse(dataString);
                    if (packsOrderSizesXml.HasElements)
                    {
                        foreach (XElement xRate in packsOrderSizesXml.Elements())
                        {
                            // When several elements carry the attribute, the last one wins. A
                            // non-numeric value makes Convert.ToInt64 throw.
                            if (xRate.Attribute("IsPacksWiseOrder") != null)
                                isPacksOrder = Convert.ToInt64(xRate.Attribute("IsPacksWiseOrder").Value);
                        }
                    }
                }
            }
            return isPacksOrder;
        }

        /// <summary>
        /// Splits NoofPacks worth of quantity across existing size rows, taking pending balances in
        /// list order, and then sets Qty to the total of all size rows.
        /// </summary>
        private void SetSizeWiseDataSourceForMRFromProduction()
        {
            if (IsPacksWiseOrder == 1)
            {
                // When more packs are requested than PendingBalancePacks, the rows and Qty are
                // left unchanged.
                if (noofPacks <= pendingBalancePacks)
                {
                    // Rows whose Size Id is 0 are not in this list, so their Qty is left as it is.
                    List<long> sizesList = SizesDataSource.Where(x => x.Size.Id > 0).Select(x => x.Size.Id).Distinct().ToList();
                    if (sizesList != null && sizesList.Count > 0)
                    {
                        foreach (var sizeId in sizesList)
                        {
                            List<ProductsSizeWiseQtyData> sizesDataList = SizesDataSource.Where(x => x.Size.Id.Equals(sizeId)).ToList();
                            if (sizesDataList != null && sizesDataList.Count > 0)
                            {
                                bool isAssigned = false;
                                decimal sizeWiseTotalBalPackQty = 0;
                                foreach (ProductsSizeWiseQtyData sPackQty in sizesDataList)
                                {
                                    if (isAssigned)
                                    {
                                        sPackQty.Qty = 0;
                                    }
                                    else
                                    {
                                        // Target per size is SizesQtyPerPack * NoofPacks. Example:
                                        // 2 packs at 5 per pack give 10; rows pending 4, 8, 3 get
                                        // 4, then 6 (capping at 10), then 0.
                                        if (sPackQty.PendingBalQty > ((sPackQty.SizesQtyPerPack * noofPacks) - sizeWiseTotalBalPackQty))
                                        {
                                            sPackQty.Qty = (sPackQty.SizesQtyPerPack * noofPacks) - sizeWiseTotalBalPackQty;
                                            isAssigned = true;
                                        }
                                        else
                                        {
                                            sPackQty.Qty = sPackQty.PendingBalQty;
                                            // Running total of quantity already taken for this
                                            // size, used to shrink what later rows may take.
                                            sizeWiseTotalBalPackQty = sizeWiseTotalBalPackQty + sPackQty.Qty;

                                        }
                                    }
                                }
                            }
                        }
                        // Qty goes through its setter, so the amounts are recalculated for the new
                        // total.
                        Qty = SizesDataSource.Sum(x => x.Qty);
                    }
                }
            }
        }

        private void SetProductAttributes()
        {
            // The attribute master is looked up by product id; each name is copied into the
            // matching Product* text field.
            ItemAttributesData attributesData = _mph.GetMstAttributesDataByGivenId(Product.Id);
            ProductGroup = product.Group.Name;
            ProductBrand = attributesData.Brand.Name;
            ProductCategory = attributesData.Category.Name;
            ProductSubCategory = attributesData.SubCategory.Name;
            ProductType = attributesData.Type.Name;
            ProductSubType = attributesData.SubType.Name;
            ProductStyle = attributesData.Style.Name;
            ProductVariant = attributesData.Variant.Name;
        }

        public void SetRateMRPAndDiscRateByChangeOfProductOrUnit()
        {
            // A header GetPRate other than 0 leaves Rate untouched.
            if (_viewModel._headerData.GetPRate == 0)
            {
                DateTime vdate = _viewModel._headerData.Date;
                long vPriceListId = _viewModel._headerData.PriceList.Id;

                if (vPriceListId > 0)
                {
                    List<ItemRatesData> rateData = new List<ItemRatesData>();
                    rateData = _mph.GetMstRatesDataByGivenId(Product.Id);

                    if (rateData.Count > 0)
                    {
                        // Keeps rates effective on or before the voucher date for the header price
                        // list and the current unit. The descending sort is preserved by the
                        // filters, so the first item is the latest.
                        var modal = rateData.OrderByDescending(rd => rd.EffectiveFrom)
                            .Where(rd => rd.EffectiveFrom <= vdate)
                            .Where(rd => rd.PriceList.Id.Equals(vPriceListId))
                            .Where(rd => rd.Unit.Id.Equals(unit.Id));

                        List<ItemRatesData> aData = modal.ToList();
                        if (aData.Count > 0)
                        {
                            // Example: rates effective on two earlier dates resolve to the more
                            // recent one. With no match, Rate becomes 0.
                            Rate = aData[0].Rate;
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
        }

        /// <summary>
        /// Returns the stock balance of a product at a branch, location and storage bin. Returns 0
        /// if any of the four ids is not positive or no record matches.
        /// </summary>
        public decimal GetBalanceByBranchAndLocation(Int64 branchId, Int64 locationId, Int64 storageBinId, CommonMstData givenProduct)
        {
            if (givenProduct.Id > 0 && storageBinId > 0 && branchId > 0 && locationId > 0)
            {
                List<ItemBalanceData> dataSource = _mph.GetProductMstBalanceDataByGivenId(givenProduct.Id);

                if (dataSource != null && dataSource.Count > 0)
                {
                    // All three ids must match. When several records match, the first in the list
                    // returned by the helper is used.
                    var balance = dataSource
                        .Where(x => x.BranchId.Equals(branchId) && x.LocationId.Equals(locationId) && x.StorageBinId.Equals(storageBinId));
                    List<ItemBalanceData> balList = balance.ToList();
                    if (balList != null && balList.Count > 0)
                    {
                        return balList[0].Balance;
                    }
                }
                else
                    return 0;

            }
            return 0;
        }

        private decimal GetAssessableValue()
        {
            // In inclusive mode the tax percentages are divided out. Example: gross 118, no
            // discount, VATRate 18 and the other rates 0 give 118 * 100 / 118 = 100.
            if (_viewModel._headerData.Inclusive)
            {
                return ((gross - totalDisc) * 100) / (100 + stRate + ((stRate * (edCessRate + shEdCessRate)) / 100) + vatRate + cstRate);
            }
            else
                return gross - totalDisc;
        }

        public void SetInclFields()
        {
            if (_viewModel._headerData.Inclusive)
            {
                // In inclusive mode, when Qty is 0 or less, the inclusive fields keep their
                // previous values.
                if (qty > 0)
                {
                    // Divisor is 100 + ST + ST*(Ed+SHEd)/100 + VAT + CST. Example: ST 10, EdCess
                    // 2, SHEdCess 1, VAT 5, CST 0 gives 115.3, so gross 115.3 yields InclGross
                    // 100.
                    InclGross = gross * 100 / (100 + stRate + ((stRate * (edCessRate + shEdCessRate)) / 100) + vatRate + cstRate);
                    if (qty > 0)
                    {
                        InclRate = inclGross / qty;
                    }
                    else
                    {
                        InclRate = rate;
                    }
                    // The inclusive total discount is the difference between the inclusive gross
                    // and the already rounded assessable value.
                    InclTotalDisc = inclGross - assVal;
                    if (gross > 0)
                    {
                        // Disc is scaled by the same ratio as gross. Example: InclGross 100, Gross
                        // 115.3, Disc 11.53 gives InclDisc 10.
                        InclDisc = inclGross * disc / gross;
                    }
                    else
                    {
                        InclDisc = disc;
                    }
                    InclAddlDiscBase = inclGross - inclDisc;

                    if (addlDiscBase > 0)
                    {
                        // AddlDisc is scaled by the ratio of the inclusive base to AddlDiscBase.
                        // If that base is 0 or less, AddlDisc is copied unchanged.
                        InclAddlDisc = inclAddlDiscBase * addlDisc / addlDiscBase;
                    }
                    else
                    {
                        InclAddlDisc = addlDisc;
                    }
                }
            }
            else
            {
                // In exclusive mode the inclusive fields simply mirror the plain amounts.
                InclGross = gross;
                InclRate = rate;
                InclTotalDisc = totalDisc;
                InclDisc = disc;
                InclAddlDiscBase = addlDiscBase;
                InclAddlDisc = addlDisc;
            }
        }

        /// <summary>
        /// Sets the five tax rates from the header's tax class and date. It first uses the
        /// product's own tax data, then, if the login option allows, the tax data of the parent
        /// item; otherwise all five rates are zeroed.
        /// </summary>
        public void SetTaxRates()
        {
            DateTime headerDate = _viewModel._headerData.Date;
            CommonMstData taxClass = _viewModel._headerData.TaxClass;

            // With no tax class on the header, every rate becomes 0.
            if (taxClass.Id > 0)
            {
                List<ItemTaxesData> taxes = _mph.GetMstTaxesDataByGivenId(Product.Id);
                if (taxes != null && taxes.Count > 0)
                {
                    SetProductTaxes(headerDate, taxClass, taxes);
                }
                else
                {
                    if (LoginUserOptions.CalculateProductGroupWiseTaxes)
                    {
                        // Group-wise taxes are read from the item master found by the product's
                        // ParentId.
                        ItemMstData itemData = new ListHelper().GetProductMstItemMstDataById(Product.ParentId);
                        if (itemData != null)
                        {
                            if (itemData.BaseData.Id > 0)
                            {
                                if (itemData.TaxesDataSource.Count > 0)
                                {
                                    SetProductTaxes(headerDate, taxClass, itemData.TaxesDataSource);
                                }
                                else
                                {
                                    VATRate = 0; CSTRate = 0; STRate = 0; EdCessRate = 0; SHEdCessRate = 0;
                                }
                            }
                            else
                            {
                                VATRate = 0; CSTRate = 0; STRate = 0; EdCessRate = 0; SHEdCessRate = 0;
                            }
                        }
                        else
                        {
                            VATRate = 0; CSTRate = 0; STRate = 0; EdCessRate = 0; SHEdCessRate = 0;
                        }
                    }
                    else
                    {
                        VATRate = 0; CSTRate = 0; STRate = 0; EdCessRate = 0; SHEdCessRate = 0;
                    }
                }
            }
            else
            {
                VATRate = 0; CSTRate = 0; STRate = 0; EdCessRate = 0; SHEdCessRate = 0;
            }
        }

        private void SetProductTaxes(DateTime headerDate, CommonMstData taxClass, List<ItemTaxesData> taxesDataSource)
        {
            // Keeps tax entries effective on or before the header date for the header tax class,
            // newest first.
            var modal = taxesDataSource.OrderByDescending(vd => vd.EffectiveFrom)
                                        .Where(vd => vd.EffectiveFrom <= headerDate)
                                        .Where(vd => vd.TaxClass.Id.Equals(taxClass.Id));
            List<ItemTaxesData> taxList = modal.ToList();
            // The newest entry's TaxRates id is resolved against the session's tax rate list. If
            // that list is empty or nothing matches, all five rates become 0.
            if (taxList != null && taxList.Count > 0 && LoginUserSession._taxRatesDataList.Count > 0)
            {
                List<TalleTor.DataModel.TaxRatesData> taxRatesData = LoginUserSession._taxRatesDataList.Where(x => x.BaseData.Id.Equals(taxList[0].TaxRates.Id)).ToList();
                if (taxRatesData.Count > 0)
                {
                    TalleTor.DataModel.TaxRatesData taxRates = taxRatesData[0];
                    // Each assignment goes through its setter. Setting VATRate recomputes AssVal,
                    // VAT and Net, while the other four rates only notify.
                    VATRate = taxRates.VATRate;
                    CSTRate = taxRates.CSTRate;
                    STRate = taxRates.STRate;
                    EdCessRate = taxRates.EdCessRate;
                    SHEdCessRate = taxRates.SHEdCessRate;
                }
                else
                {
                    VATRate = 0; CSTRate = 0; STRate = 0; EdCessRate = 0; SHEdCessRate = 0;
                }
            }
            else
            {
                VATRate = 0; CSTRate = 0; STRate = 0; EdCessRate = 0; SHEdCessRate = 0;
            }
        }
    }
}
