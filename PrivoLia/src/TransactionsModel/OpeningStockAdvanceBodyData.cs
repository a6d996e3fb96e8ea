/*
 * Holds one editable row of an opening-stock voucher grid and keeps its dependent values in step
 * whenever a property changes. Most setters store their field and call FirePropertyChanges, which
 * raises PropertyChanged and then runs follow-up logic chosen by property name. A product change
 * loads master data, barcode mode, stock balance, unit and price-list rates. A unit change
 * resolves the conversion factor, and quantity and rate changes recompute base quantity, gross and
 * weight. Rate, MRP, margin and discount changes cascade into SalesRate, MarginPercentage,
 * SalesDiscAmount and NetSaleRate. The row reads header state from its owning view model and calls
 * it back for footer totals and attribute-based lookups, while three boolean flags keep the margin
 * and discount cascades from looping.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System;
using System.Collections.Generic;
using System.Linq;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using TalleTor;
using System.Collections.ObjectModel;

namespace PrivoLia.TransactionsModel
{
    public class OpeningStockAdvanceBodyData : INotifyPropertyChanged
    {
        #region Variable

        /// <summary>
        /// Owning view model, assigned once by the constructor. The row reads its _headerData
        /// (branch, location, storage bin, price list, date, exchange rate and several switches),
        /// its _menuItemId and bvh, and calls back UpdateFooterData and the MRP and scheme lookups.
        /// It must therefore be non-null, with header data in place, before Product, Qty, Rate or
        /// the sales-rate properties are set.
        /// </summary>
        public OpeningStockAdvanceViewModel _viewModel;
        /// <summary>
        /// Master-data helper created per row by the constructor; every product, unit, rate,
        /// attribute, photo, preference and balance lookup in this class goes through it, mostly
        /// keyed by Product.Id.
        /// </summary>
        private MasterPropertiesHelper _mph;

        /// <summary>
        /// Quantity in the row's selected unit; multiplied by cf it gives qtyInBase, which in turn
        /// drives totalWeight.
        /// </summary>
        private decimal qty = 0;
        /// <summary>
        /// Conversion factor from the selected unit to the base unit. It starts at 0 and is set
        /// only by the Unit branch, so a Qty entered before any unit is resolved gives QtyInBase 0.
        /// </summary>
        private decimal cf = 0;
        private decimal qtyInBase = 0;
        private decimal mrp = 0;
        private decimal mrpAmount = 0;
        private decimal rate = 0;
        private decimal gross = 0;
        private string lineInfo = string.Empty;
        private string imagePath = string.Empty;
        private CommonMstData product = new CommonMstData();
        private String description = String.Empty;
        private decimal balance = 0;
        private CommonMstData color = new CommonMstData();
        private CommonMstData size = new CommonMstData();
        private CommonMstData unit = new CommonMstData();
        private CommonMstData baseUnit = new CommonMstData();
        private CommonMstData executive = new CommonMstData();

        private String productGroup = String.Empty;
        private String productCode = String.Empty;
        private String productBrand = String.Empty;
        private String productCategory = String.Empty;
        private String productSubCategory = String.Empty;
        private String productType = String.Empty;
        private String productSubType = String.Empty;
        private String productStyle = String.Empty;
        private String productVariant = String.Empty;
        private String barcodeNumber = String.Empty;
        private CommonMstData storageBin = new CommonMstData();

        private ObservableCollection<RMAData> rmaDataSource = new ObservableCollection<RMAData>();

        private decimal grossInCC = 0;
        private decimal unitWeight = 0;
        private decimal totalWeight = 0;

        /// <summary>
        /// Date fields start at the moment the row is constructed; DateAsString and
        /// RefBillDateAsString format them as yyyy-MM-dd.
        /// </summary>
        private DateTime date = DateTime.Now;
        private DateTime refBillDate = DateTime.Now;
        private CommonMstData voucherType = new CommonMstData();
        private String lrNo = String.Empty;
        private DateTime lrDate = DateTime.Now;
        private String broker = String.Empty;
        private String waybill = String.Empty;
        private String vehicle = String.Empty;
        private String driver = String.Empty;
        private String remarks = String.Empty;

        private CommonMstData party = new CommonMstData();
        private CommonMstData agent = new CommonMstData();
        private CommonMstData transporter = new CommonMstData();
        private String refBillNo = String.Empty;
        private DateTime dueDate = DateTime.Now;

        private int manualBarcode = 0;
        private int isUnique = 0;

        private String narration1 = String.Empty;
        private String narration4 = string.Empty;
        private String narration5 = string.Empty;

        private String consignmentNo = String.Empty;
        private String partNo2 = String.Empty;

        private CommonMstData brand = new CommonMstData();
        private CommonMstData category = new CommonMstData();
        private CommonMstData subCategory = new CommonMstData();
        private CommonMstData type = new CommonMstData();
        private CommonMstData subType = new CommonMstData();
        private CommonMstData style = new CommonMstData();
        private CommonMstData variant = new CommonMstData();

        private decimal pRate = 0;
        private decimal ratioWithVAT = 0;
        private decimal ratioWithoutVAT = 0;
        private decimal sRate = 0;
        private decimal salesRate = 0;
        private decimal saleDiscPercentage = 0;
        private decimal salesDiscAmount = 0;
        int add = 0;

        private decimal availableQty = 0;
        /// <summary>
        /// Starts at 1 rather than 0; no follow-up logic in FirePropertyChanges reacts to changes
        /// of this value.
        /// </summary>
        private decimal qtyIssued = 1;
        private bool isBarcodeEditable = true;
        private bool isNonInventory = false;
        private Int64 isSerialNoProduct = 0;

        private Int64 currencyId = 0;
        private decimal exchangeRate = 0;

        /// <summary>
        /// Defaults to the session's default date, not to DateTime.Now; it is passed as yyyy-MM-dd
        /// to the barcode balance lookup.
        /// </summary>
        private DateTime expiryDate = LoginUserSession._defaultDate;
        private String expiryDateString = String.Empty;

        private decimal salesRateInCC = 0;
        private decimal addlCommissionRate = 0;

        private CommonMstData account = new CommonMstData();
        private decimal validAvailableQty = 0;
        private decimal previousQty = 0;
        private decimal pendingRaisedQty = 0;
        private decimal marginPercentage = 0;
        private int addNewRowInModify = 0;
        private decimal currentRowSoldQty = 0;
        private CommonMstData rack = new CommonMstData();
        private String styleNo = String.Empty;
        private String hSN = String.Empty;
        /// <summary>
        /// Plain public field without change notification; the shown methods neither read nor write
        /// it.
        /// </summary>
        public bool IsDuplicate = false;

        private CommonMstData supplier = new CommonMstData();
        decimal qtyToPrint = 0;

        /// <summary>
        /// Gate for FetchLatestMRPByAttributes, on by default; together with the header's FetchMRP
        /// switch it decides whether attribute changes overwrite MRP.
        /// </summary>
        private bool isMRPFill = true;
        decimal schemeQty = 0;
        decimal schemeDiscRate = 0;
        /// <summary>
        /// Gate for FetchLatestSchemeQtyByAttributes, combined with the header's FillSR switch in
        /// the same way.
        /// </summary>
        bool isSchemeQtyFill = true;

        decimal netSaleRate = 0;
        #endregion

        #region Properties

        public bool IsSchemeQtyFill
        {
            get { return isSchemeQtyFill; }
            set
            {
                isSchemeQtyFill = value;
                FirePropertyChanges("IsSchemeQtyFill");
            }
        }

        public decimal SchemeDiscRate
        {
            get { return schemeDiscRate; }
            set
            {
                schemeDiscRate = value;
                FirePropertyChanges("SchemeDiscRate");
            }
        }

        public decimal SchemeQty
        {
            get { return schemeQty; }
            set
            {
                schemeQty = value;
                FirePropertyChanges("SchemeQty");
            }
        }

        public bool IsMRPFill
        {
            get { return isMRPFill; }
            // Unlike most properties here, this setter only stores the flag: it raises no
            // PropertyChanged and runs no follow-up logic.
            set { isMRPFill = value; }
        }


        public decimal QtyToPrint
        {
            get { return qtyToPrint; }
            set
            {
                qtyToPrint = value;
                FirePropertyChanges("QtyToPrint");
            }
        }

        public CommonMstData Supplier
        {
            get { return supplier; }
            set
            {
                supplier = value;
                FirePropertyChanges("Supplier");
            }
        }

        public String HSN
        {
            get { return hSN; }
            set
            {
                hSN = value;
                FirePropertyChanges("HSN");
            }
        }

        public decimal CurrentRowSoldQty
        {
            get { return currentRowSoldQty; }
            set
            {
                currentRowSoldQty = value;
                FirePropertyChanges("CurrentRowSoldQty");
            }
        }

        public int AddNewRowInModify
        {
            get { return addNewRowInModify; }
            set
            {
                addNewRowInModify = value;
                FirePropertyChanges("AddNewRowInModify");
            }
        }
        public decimal MarginPercentage
        {
            get { return marginPercentage; }
            set
            {
                marginPercentage = value;
                FirePropertyChanges("MarginPercentage");
            }
        }

        public decimal NetSaleRate
        {
            get { return netSaleRate; }
            set
            {
                netSaleRate = value;
                FirePropertyChanges("NetSaleRate");
            }
        }


        /// <summary>
        /// Added on top of the stock balance by the Product branch when the header's storage bin
        /// equals its EditBinId; with any other bin the plain balance is shown.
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

        public Int64 CurrencyId
        {
            get { return currencyId; }
            set
            {
                currencyId = value;
                FirePropertyChanges("CurrencyId");
            }
        }
        public decimal ExchangeRate
        {
            get { return exchangeRate; }
            set
            {
                exchangeRate = value;
                FirePropertyChanges("ExchangeRate");
            }
        }

        /// <summary>
        /// Assigning a product starts the largest cascade in FirePropertyChanges: master lookups,
        /// barcode mode, balance, unit, price-list rates, then MRP and scheme refresh. A null
        /// assignment is replaced by an empty CommonMstData.
        /// </summary>
        public CommonMstData Product
        {
            get { return product; }
            set
            {
                product = value;
                FirePropertyChanges("Product");
            }
        }

        public CommonMstData Color
        {
            get { return color; }
            set
            {
                color = value;
                FirePropertyChanges("Color");
            }
        }
        public CommonMstData Size
        {
            get { return size; }
            set
            {
                size = value;
                FirePropertyChanges("Size");
            }
        }
        public CommonMstData BaseUnit
        {
            get { return baseUnit; }
            set
            {
                baseUnit = value;
                FirePropertyChanges("BaseUnit");
            }
        }
        /// <summary>
        /// Setting the unit resolves CF against the product's base and alternative units, then
        /// reloads MRP and Rate from the price list for that unit, because rates are stored per
        /// unit.
        /// </summary>
        public CommonMstData Unit
        {
            get { return unit; }
            set
            {
                unit = value;
                FirePropertyChanges("Unit");
            }
        }

        public CommonMstData Account
        {
            get { return account; }
            set
            {
                account = value;
                FirePropertyChanges("Account");
            }
        }

        //ProductAttributes

        public String ProductGroup
        {
            get { return productGroup; }
            set
            {
                productGroup = value;
                FirePropertyChanges("ProductGroup");
            }
        }

        public String ProductCode
        {
            get { return productCode; }
            set
            {
                productCode = value;
                FirePropertyChanges("ProductCode");
            }
        }

        public String ProductBrand
        {
            get { return productBrand; }
            set
            {
                productBrand = value;
                FirePropertyChanges("ProductBrand");
            }
        }

        public String ProductCategory
        {
            get { return productCategory; }
            set
            {
                productCategory = value;
                FirePropertyChanges("ProductCategory");
            }
        }

        public String ProductSubCategory
        {
            get { return productSubCategory; }
            set
            {
                productSubCategory = value;
                FirePropertyChanges("ProductSubCategory");
            }
        }

        public String ProductType
        {
            get { return productType; }
            set
            {
                productType = value;
                FirePropertyChanges("ProductType");
            }
        }

        public String ProductSubType
        {
            get { return productSubType; }
            set
            {
                productSubType = value;
                FirePropertyChanges("ProductSubType");
            }
        }

        public String ProductStyle
        {
            get { return productStyle; }
            set
            {
                productStyle = value;
                FirePropertyChanges("ProductStyle");
            }
        }

        public String ProductVariant
        {
            get { return productVariant; }
            set
            {
                productVariant = value;
                FirePropertyChanges("ProductVariant");
            }
        }

        public String BarcodeNumber
        {
            get { return barcodeNumber; }
            set
            {
                barcodeNumber = value;
                FirePropertyChanges("BarcodeNumber");
            }
        }

        /// <summary>
        /// Brand, Category, Size and PartNo2 are the attribute changes that refetch MRP and scheme
        /// quantity; the remaining attribute properties only have null replaced with an empty
        /// object.
        /// </summary>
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

        public CommonMstData Type
        {
            get { return type; }
            set
            {
                type = value;
                FirePropertyChanges("Type");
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

        public CommonMstData Style
        {
            get { return style; }
            set
            {
                style = value;
                FirePropertyChanges("Style");
            }
        }

        public CommonMstData Variant
        {
            get { return variant; }
            set
            {
                variant = value;
                FirePropertyChanges("Variant");
            }
        }

        public String ConsignmentNo
        {
            get { return consignmentNo; }
            set
            {
                consignmentNo = value;
                FirePropertyChanges("ConsignmentNo");
            }
        }

        public String PartNo2
        {
            get { return partNo2; }
            set
            {
                partNo2 = value;
                FirePropertyChanges("PartNo2");
            }
        }

        /// <summary>
        /// Changing CF recomputes QtyInBase only; Gross, TotalWeight and the footer are refreshed
        /// by the Qty branch.
        /// </summary>
        public decimal CF
        {
            get { return cf; }
            set
            {
                cf = value;
                FirePropertyChanges("CF");
            }
        }
        /// <summary>
        /// Setting Qty recomputes QtyInBase, QtyToPrint, Gross, GrossInCC and TotalWeight, then
        /// asks the view model to refresh footer totals.
        /// </summary>
        public decimal Qty
        {
            get { return qty; }
            set
            {
                qty = value;
                FirePropertyChanges("Qty");
            }
        }

        public decimal QtyInBase

        {
            get { return qtyInBase; }
            set
            {
                qtyInBase = value;
                FirePropertyChanges("QtyInBase");
            }
        }

        /// <summary>
        /// This setter raises no notification. The ManualBarcode and IsUnique branches replace the
        /// collection through it, while the Product branch clears the existing instance in place.
        /// </summary>
        public ObservableCollection<RMAData> RMADataSource
        {
            get { return rmaDataSource; }
            set { rmaDataSource = value; }
        }

        public String LineInfo
        {
            get { return lineInfo; }
            set
            {
                lineInfo = value;
                FirePropertyChanges("LineInfo");
            }
        }

        /// <summary>
        /// Whenever this or IsUnique is assigned, even with an unchanged value, the RMA collection
        /// is replaced by an empty one and LineInfo is cleared.
        /// </summary>
        public int ManualBarcode
        {
            get { return manualBarcode; }
            set
            {
                manualBarcode = value;
                FirePropertyChanges("ManualBarcode");
            }
        }
        public int IsUnique
        {
            get { return isUnique; }
            set
            {
                isUnique = value;
                FirePropertyChanges("IsUnique");
            }
        }
        /// <summary>
        /// Setting Rate may copy it into PRate, recomputes Gross and GrossInCC, may derive
        /// SalesRate from it, and refreshes footer totals.
        /// </summary>
        public decimal Rate
        {
            get { return rate; }
            set
            {
                rate = value;
                FirePropertyChanges("Rate");
            }
        }

        /// <summary>
        /// A PRate change re-derives SalesRate through SetSalesRateBasedOnPRate unless the
        /// additional-margin-per-sales-rate option is on and ratio-wise calculations are off.
        /// </summary>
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
        /// Setting MRP can copy it into SalesRate for opening stock purchase, then zeroes SalesRate
        /// if it exceeds a positive MRP and the header's AMLTSR switch is off.
        /// </summary>
        public decimal MRP
        {
            get { return mrp; }
            set
            {
                mrp = value;
                FirePropertyChanges("MRP");
            }
        }
        public decimal MRPAmount
        {
            get { return mrpAmount; }
            set
            {
                mrpAmount = value;
                FirePropertyChanges("MRPAmount");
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
        public decimal RatioWithoutVAT
        {
            get { return ratioWithoutVAT; }
            set
            {
                ratioWithoutVAT = value;
                FirePropertyChanges("RatioWithoutVAT");
            }
        }


        public decimal SRate
        {
            get { return sRate; }
            set
            {
                sRate = value;
                FirePropertyChanges("SRate");
            }

        }
        /// <summary>
        /// Setting SalesRate refreshes SalesRateInCC, may reset itself to 0 when above MRP, may
        /// recompute MarginPercentage, and then recalculates discount amount and net rate.
        /// </summary>
        public decimal SalesRate
        {
            get { return salesRate; }
            set
            {
                salesRate = value;
                FirePropertyChanges("SalesRate");
            }
        }

        /// <summary>
        /// SaleDiscPercentage and SalesDiscAmount form a pair: setting either one recomputes the
        /// other and NetSaleRate, with guard flags stopping the pair from recursing.
        /// </summary>
        public decimal SaleDiscPercentage
        {
            get { return saleDiscPercentage; }
            set
            {
                saleDiscPercentage = value;
                FirePropertyChanges("SaleDiscPercentage");
            }
        }

        public decimal SalesDiscAmount
        {
            get { return salesDiscAmount; }
            set
            {
                salesDiscAmount = value;
                FirePropertyChanges("SalesDiscAmount");
            }
        }


        public decimal SalesRateInCC
        {
            get { return salesRateInCC; }
            set
            {
                salesRateInCC = value;
                FirePropertyChanges("SalesRateInCC");
            }
        }
        /// <summary>
        /// Written by the Qty and Rate branches as qty × rate; assigning it directly triggers no
        /// follow-up.
        /// </summary>
        public decimal Gross
        {
            get { return gross; }
            set
            {
                gross = value;
                FirePropertyChanges("Gross");
            }
        }
        /// <summary>
        /// Gross multiplied by the header's exchange rate, recomputed whenever Qty or Rate changes
        /// but not when the header rate alone changes.
        /// </summary>
        public decimal GrossInCC
        {
            get { return grossInCC; }
            set
            {
                grossInCC = value;
                FirePropertyChanges("GrossInCC");
            }
        }

        public decimal ValidAvailableQty
        {
            get { return validAvailableQty; }
            set
            {
                validAvailableQty = value;
                FirePropertyChanges("ValidAvailableQty");
            }
        }

        public decimal PreviousQty
        {
            get { return previousQty; }
            set
            {
                previousQty = value;
                FirePropertyChanges("PreviousQty");
            }
        }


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
        /// Read-only views of expiryDate; this one and ExpiryDateAsyyyyMMdd produce the same
        /// yyyy-MM-dd text.
        /// </summary>
        public String ExpiryDateAsString
        {
            get { return expiryDate.ToString("yyyy-MM-dd"); }
        }

        public String ExpiryDateAsddMMyyyy
        {
            get { return expiryDate.ToString("dd-MM-yyyy"); }
        }

        public String ExpiryDateAsMMddyyyy
        {
            get { return expiryDate.ToString("MM-dd-yyyy"); }
        }

        public String ExpiryDateAsyyyyMMdd
        {
            get { return expiryDate.ToString("yyyy-MM-dd"); }
        }

        /// <summary>
        /// Stored independently of ExpiryDate; setting one does not update the other.
        /// </summary>
        public String ExpiryDateString
        {
            get { return expiryDateString; }
            set
            {
                expiryDateString = value;
                FirePropertyChanges("ExpiryDateString");
            }
        }

        /// <summary>
        /// The Product branch writes the backing field directly, so a product change updates this
        /// value without raising IsNonInventory.
        /// </summary>
        public Boolean IsNonInventory
        {
            get { return isNonInventory; }
            set
            {
                isNonInventory = value;
                FirePropertyChanges("IsNonInventory");
            }
        }

        /// <summary>
        /// Barcode type id copied from the product's base-unit master data; the RMA logic and
        /// GetBarcodeProductBalanceByBranchAndLocation compare it against barcode type ids.
        /// </summary>
        public Int64 IsSerialNoProduct
        {
            get { return isSerialNoProduct; }
            set
            {
                isSerialNoProduct = value;
                FirePropertyChanges("IsSerialNoProduct");
            }
        }

        public Boolean IsBarcodeEditable
        {
            get { return isBarcodeEditable; }
            set
            {
                isBarcodeEditable = value;
                FirePropertyChanges("IsBarcodeEditable");
            }
        }

        public Decimal QtyIssued
        {
            get { return qtyIssued; }
            set
            {
                qtyIssued = value;
                FirePropertyChanges("QtyIssued");
            }
        }

        public decimal AvailableQty
        {
            get { return availableQty; }
            set
            {
                availableQty = value;
                FirePropertyChanges("AvailableQty");
            }
        }

        public int Add
        {
            get { return add; }
            set
            {
                add = value;
                FirePropertyChanges("Add");
            }
        }

        public String Narration1
        {
            get { return narration1; }
            set
            {
                narration1 = value;
                FirePropertyChanges("Narration1");
            }
        }

        public String Narration4
        {
            get { return narration4; }
            set
            {
                narration4 = value;
                FirePropertyChanges("Narration4");
            }
        }

        public String Narration5
        {
            get { return narration5; }
            set
            {
                narration5 = value;
                FirePropertyChanges("Narration5");
            }
        }

        public decimal AddlCommissionRate
        {
            get { return addlCommissionRate; }
            set
            {
                addlCommissionRate = value;
                FirePropertyChanges("AddlCommissionRate");
            }
        }

        /*
         * VOUCHER BODY DATA && HEADER DATA
         */
        public String DateAsString
        {
            get { return date.ToString("yyyy-MM-dd"); }
        }

        public String RefBillDateAsString
        {
            get { return refBillDate.ToString("yyyy-MM-dd"); }
        }

        public DateTime DueDate
        {
            get { return dueDate; }
            set
            {
                dueDate = value;
                FirePropertyChanges("DueDate");
            }
        }

        public String Remarks
        {
            get { return remarks; }
            set
            {
                remarks = value;
                FirePropertyChanges("Remarks");
            }
        }

        public String Driver
        {
            get { return driver; }
            set
            {
                driver = value;
                FirePropertyChanges("Driver");
            }
        }

        public String Vehicle
        {
            get { return vehicle; }
            set
            {
                vehicle = value;
                FirePropertyChanges("Vehicle");
            }
        }

        public String Waybill
        {
            get { return waybill; }
            set
            {
                waybill = value;
                FirePropertyChanges("Waybill");
            }
        }

        public String Broker
        {
            get { return broker; }
            set
            {
                broker = value;
                FirePropertyChanges("Broker");
            }
        }

        public DateTime LRDate
        {
            get { return lrDate; }
            set
            {
                lrDate = value;
                FirePropertyChanges("LRDate");
            }
        }

        public String LRNo
        {
            get { return lrNo; }
            set
            {
                lrNo = value;
                FirePropertyChanges("LRNo");
            }
        }

        public CommonMstData VoucherType
        {
            get { return voucherType; }
            set
            {
                voucherType = value;
                FirePropertyChanges("VoucherType");
            }
        }

        public DateTime Date
        {
            get { return date; }
            set
            {
                date = value;
                FirePropertyChanges("Date");
            }
        }
        public DateTime RefBillDate
        {
            get { return refBillDate; }
            set
            {
                refBillDate = value;
                FirePropertyChanges("RefBillDate");
            }
        }
        public String RefBillNo
        {
            get { return refBillNo; }
            set
            {
                refBillNo = value;
                FirePropertyChanges("RefBillNo");
            }
        }

        public CommonMstData Party
        {
            get { return party; }
            set
            {
                party = value;
                FirePropertyChanges("Party");
            }
        }

        public CommonMstData Agent
        {
            get { return agent; }
            set
            {
                agent = value;
                FirePropertyChanges("Agent");
            }
        }

        public CommonMstData Transporter
        {
            get { return transporter; }
            set
            {
                transporter = value;
                FirePropertyChanges("Transporter");
            }
        }

        public CommonMstData Executive
        {
            get { return executive; }
            set
            {
                executive = value;
                FirePropertyChanges("Executive");
            }
        }

        public decimal UnitWeight
        {
            get { return unitWeight; }
            set
            {
                unitWeight = value;
                FirePropertyChanges("UnitWeight");
            }
        }

        public decimal TotalWeight
        {
            get { return totalWeight; }
            set
            {
                totalWeight = value;
                FirePropertyChanges("TotalWeight");
            }
        }

        /// <summary>
        /// Auto-property without change notification.
        /// </summary>
        public int RNo { get; set; }

        public CommonMstData StorageBin
        {
            get { return storageBin; }
            set
            {
                storageBin = value;
                FirePropertyChanges("StorageBin");
            }
        }

        public String Description
        {
            get { return description; }
            set
            {
                description = value;
                FirePropertyChanges("Description");
            }
        }

        public decimal Balance
        {
            get { return balance; }
            set
            {
                balance = value;
                FirePropertyChanges("Balance");
            }
        }


        public String ImagePath
        {
            get { return imagePath; }
            set
            {
                imagePath = value;
                FirePropertyChanges("ImagePath");
            }
        }

        public String StyleNo
        {
            get { return styleNo; }
            set
            {
                styleNo = value;
                FirePropertyChanges("StyleNo");
            }
        }

        public CommonMstData Rack
        {
            get { return rack; }
            set
            {
                rack = value;
                FirePropertyChanges("Rack");
            }
        }

        #endregion


        /// <summary>
        /// Initialised with an empty delegate, so the null check in FirePropertyChanges passes and
        /// the follow-up logic runs even before any view subscribes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };

        #region Constructor
        /// <summary>
        /// Only stores the view model and creates the helper; all master-data loading happens
        /// later, when Product is assigned.
        /// </summary>
        public OpeningStockAdvanceBodyData(OpeningStockAdvanceViewModel viewModel)
        {
            _viewModel = viewModel;
            _mph = new MasterPropertiesHelper();
        }
        #endregion

        #region FirePropertyChanges

        /// <summary>
        /// Central change handler called by the property setters. It raises PropertyChanged and
        /// then dispatches on the name, so assigning a property inside a branch re-enters this
        /// method for that property; cascades therefore chain through here rather than through
        /// separate methods.
        /// </summary>
        public void FirePropertyChanges(String propertyName)
        {
            if (PropertyChanged != null)
            {
                // A null or empty name raises nothing and runs no follow-up logic.
                if (!String.IsNullOrEmpty(propertyName))
                {
                    // The event fires before the follow-up logic, so listeners see the new value
                    // while dependent properties still hold old values; those then raise their own
                    // notifications as the branch assigns them.
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    if (propertyName.Equals("Product"))
                    {
                        // Assigning through the setter re-enters this method for Product, so the
                        // lookups below run for the empty replacement in the nested call and then
                        // again here.
                        if (Product == null)
                        {
                            Product = new CommonMstData();
                        }

                        // Base-unit master data for the product supplies the inventory and
                        // barcode-type flags, HSN, unit weight and base unit used below.
                        MstBaseUnitData mstBaseUnitData = _mph.GetMstBaseUnitDataByGivenId(Product.Id);
                        // Writes the field rather than the property, so no IsNonInventory
                        // notification is raised, while IsSerialNoProduct on the next line goes
                        // through its setter.
                        isNonInventory = Convert.ToBoolean(mstBaseUnitData.IsNonInventory);
                        IsSerialNoProduct = mstBaseUnitData.IsSerialNoProduct;
                        if (Product != null)
                        {
                           
                            // Barcode mode is resolved only when RMA is enabled. Each
                            // ManualBarcode or IsUnique assignment below re-enters the
                            // ManualBarcode/IsUnique branch, which replaces the serial collection
                            // and clears LineInfo.
                            if (LoginUserOptions.EnableRMA)
                            {
                                RMADataSource.Clear();
                                // Barcode type SuperMinYesNo gives automatic, unique barcodes:
                                // ManualBarcode 0 and IsUnique 1.
                                if (mstBaseUnitData.IsSerialNoProduct.Equals(Convert.ToInt32(PrivoLia.BarcodeTypeId.SuperMinYesNo)))
                                {
                                    ManualBarcode = 0;
                                    IsUnique = 1;
                                }
                                else if (mstBaseUnitData.IsSerialNoProduct.Equals(Convert.ToInt32(PrivoLia.BarcodeTypeId.AdvanceBarcode)))
                                {
                                    // AdvanceBarcode makes barcodes manual; uniqueness follows the
                                    // DoNotAllowDuplicateBarcode option, e.g. option on gives
                                    // ManualBarcode 1 and IsUnique 1, option off gives 1 and 0.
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
                                else if (_viewModel.bvh.ValidationForBatchBarcodeTypes(mstBaseUnitData.IsSerialNoProduct))
                                {
                                    ManualBarcode = 0;
                                    IsUnique = 0;
                                }
                                else
                                {
                                    ManualBarcode = 0;
                                    IsUnique = 0;
                                }
                            }

                            // Code and description come from the product object itself; HSN and
                            // unit weight come from base-unit master data.
                            ProductCode = product.Code;
                            Description = product.Description;
                            HSN = mstBaseUnitData.HSN;
                            UnitWeight = mstBaseUnitData.Weight;

                            // Stock balance is filled only when neither garments nor footwear mode
                            // is on; in those modes Balance keeps its previous value.
                            if (!LoginUserOptions.EnableGarments && !LoginUserOptions.EnableFootwear)
                            {
                                // When the header's bin equals its EditBinId the pending raised
                                // quantity is added, e.g. stored balance 40 and PendingRaisedQty 5
                                // give Balance 45; any other bin shows 40.
                                if (_viewModel._headerData.StorageBin.Id == _viewModel._headerData.EditBinId)
                                    Balance = GetBalanceByBranchAndLocation(_viewModel._headerData.Branch.Id, _viewModel._headerData.Location.Id, _viewModel._headerData.StorageBin.Id, Product) + pendingRaisedQty;
                                else
                                    Balance = GetBalanceByBranchAndLocation(_viewModel._headerData.Branch.Id, _viewModel._headerData.Location.Id, _viewModel._headerData.StorageBin.Id, Product);
                            }

                            // In ratio-wise mode Type is taken from the attributes master; its
                            // setter only normalises null.
                            if (LoginUserOptions.EnableRatioWiseCalculations)
                            {
                                ItemAttributesData itemAttributesData = _mph.GetMstAttributesDataByGivenId(Product.Id);
                                Type = itemAttributesData.Type;
                            }
                            // Photo path, attribute names and preferences are loaded on every
                            // product change, even when the product keeps the same Id.
                            ImagePath = _mph.GetMstPhotoDataByGivenId(Product.Id);
                            SetProductAttributes();
                            ItemPreferencesData mstPreferencesData = _mph.GetMstPreferencesDataByGivenId(Product.Id);

                            // The preferences' sales unit wins when its Id is positive; otherwise
                            // the base unit is used. Either assignment runs the Unit branch, which
                            // sets CF and reloads rates.
                            if ((mstPreferencesData.SalesUnit.Id) > 0)
                            {
                                Unit = mstPreferencesData.SalesUnit;
                            }
                            else
                            {
                                Unit = mstBaseUnitData.BaseUnit;
                            }



                            // Repeats the price-list lookup with the final product and unit, after
                            // the Unit branch has already run it once.
                            SetRateMRPAndDiscRateByChangeOfProductOrUnit();
                            // Runs after the price-list lookup so that, when the header's FetchMRP
                            // and IsMRPFill are both on, the attribute-based MRP overwrites the
                            // price-list MRP.
                            FetchLatestMRPByAttributes();
                            FetchLatestSchemeQtyByAttributes();
                        }
                        // Set after the product block, so BaseUnit follows the master data even
                        // when the lookups above changed other values.
                        BaseUnit = mstBaseUnitData.BaseUnit;
                    }
                    else if (propertyName.Equals("Brand"))
                    {
                        // Brand and Category changes normalise null and then refetch MRP and
                        // scheme quantity for the new attribute combination.
                        if (Brand == null)
                        {
                            Brand = new CommonMstData();
                        }
                        FetchLatestMRPByAttributes();
                        FetchLatestSchemeQtyByAttributes();
                    }
                    else if (propertyName.Equals("Category"))
                    {
                        if (Category == null)
                        {
                            Category = new CommonMstData();
                        }
                        FetchLatestMRPByAttributes();
                        FetchLatestSchemeQtyByAttributes();
                    }
                    else if (propertyName.Equals("SubCategory"))
                    {
                        // SubCategory, Type, SubType, Style, Variant and Color only replace null
                        // with an empty object; they trigger no refetch.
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
                    else if (propertyName.Equals("Color"))
                    {
                        if (Color == null)
                        {
                            Color = new CommonMstData();
                        }


                    }
                    else if (propertyName.Equals("Size"))
                    {
                        // Size, unlike Color, refetches MRP and scheme quantity after null
                        // normalisation.
                        if (Size == null)
                        {
                            Size = new CommonMstData();
                        }
                        
                        FetchLatestMRPByAttributes();
                        FetchLatestSchemeQtyByAttributes();
                    }
                    else if (propertyName == "VoucherType")
                    {
                        // Header-style references such as VoucherType, Party, Agent and
                        // Transporter are only normalised from null to an empty object.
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

                    else if (propertyName.Equals("Unit"))
                    {
                        // A null unit is replaced by an empty object, whose nested Unit
                        // notification then runs the CF lookup below with that empty unit.
                        if (Unit == null)
                        {
                            Unit = new CommonMstData();
                        }
                        else if (Unit != null)
                        {
                            // Requires Product to be non-null; the Product branch guarantees this
                            // for its own assignments of Unit.
                            MstBaseUnitData mstBaseUnitData = _mph.GetMstBaseUnitDataByGivenId(Product.Id);
                            // Base unit gives CF 1; otherwise the product's alternative units are
                            // searched.
                            if (Unit.Id == mstBaseUnitData.BaseUnit.Id)
                            {
                                CF = 1;
                            }
                            else
                            {
                                //ConversionFactor
                                List<ItemAlternativeUnitsData> mstAlternativeUnitsDataList = _mph.GetMstAlternativeUnitsDataListByGivenId(Product.Id);
                                // First alternative unit whose Id matches wins, e.g. a unit with
                                // conversion factor 12 gives CF 12, and Qty 3 then yields
                                // QtyInBase 36. With no match, CF keeps its previous value.
                                foreach (ItemAlternativeUnitsData itemAlternativeUnitsData in mstAlternativeUnitsDataList)
                                {
                                    if (itemAlternativeUnitsData.AlternativeUnit.Id == unit.Id)
                                    {
                                        // Assigning CF re-enters the CF branch, which recomputes
                                        // QtyInBase with the new factor.
                                        CF = itemAlternativeUnitsData.ConversionFactor;
                                        break;
                                    }
                                }
                            }
                        }


                        // Rates are stored per unit, so MRP and Rate are reloaded for the new unit
                        // even when CF is unchanged.
                        SetRateMRPAndDiscRateByChangeOfProductOrUnit();
                    }
                    else if (propertyName.Equals("CF"))
                    {
                        //GetQtyInBase
                        QtyInBase = qty * cf;
                    }
                    else if (propertyName.Equals("Qty"))
                    {
                        //GetQtyInBase
                        QtyInBase = qty * cf;
                        // Order matters: QtyInBase and Gross are assigned before GrossInCC and
                        // TotalWeight read their backing fields. Example: qty 3, cf 12, rate 50,
                        // header exchange rate 2, unit weight 0.5 give QtyInBase 36, Gross 150,
                        // GrossInCC 300, TotalWeight 18.
                        QtyToPrint = qty;
                        //GetGross
                        Gross = qty * rate;

                        ////GetGrossInCC
                        GrossInCC = gross * _viewModel._headerData.ExchangeRate;
                        //GetTotalWeight
                        TotalWeight = qtyInBase * unitWeight;

                        // Footer totals are refreshed only after all row values above are current.
                        _viewModel.UpdateFooterData();
                    }
                    else if (propertyName.Equals("Rate"))
                    {
                        // PRate mirrors Rate only when RMA is on, DoNotCopyPRateFromRate is off
                        // and the screen is opening stock purchase or sales; the PRate assignment
                        // then runs the PRate branch.
                        if (LoginUserOptions.EnableRMA 
                            && !LoginUserOptions.DoNotCopyPRateFromRate
                            && (_viewModel._menuItemId == Convert.ToInt32(LandevelEnums.MenuItemId.OpeningStockPurchase) 
                            || _viewModel._menuItemId == Convert.ToInt32(LandevelEnums.MenuItemId.OpeningStockSales)))
                        {
                            // PRate is assigned before Gross, so any SalesRate derived from PRate
                            // is already in place when the footer is refreshed at the end of this
                            // branch.
                            PRate = rate;
                        }

                        //GetGross
                        Gross = qty * rate;

                        ////GetGrossInCC
                        GrossInCC = gross * _viewModel._headerData.ExchangeRate;


                        // This condition is the exact complement of the one in the PRate branch,
                        // so for any option combination SalesRate follows either Rate or PRate,
                        // not both.
                        if (LoginUserOptions.AdditionalMarginCalculationPerSalesRate && !LoginUserOptions.EnableRatioWiseCalculations)
                        {
                            SetSalesRateBasedOnRate();
                        }

                        // Refreshes totals after Gross, GrossInCC and any SalesRate change from
                        // this branch.
                        _viewModel.UpdateFooterData();
                    }
                    else if (propertyName == "Executive")
                    {
                        if (Executive == null)
                        {
                            Executive = new CommonMstData();
                        }

                    }
                    else if (propertyName == "Supplier")
                    {
                        if (Supplier == null)
                        {
                            Supplier = new CommonMstData();
                        }
                    }
                    else if (propertyName == "BaseUnit")
                    {
                        if (BaseUnit == null)
                        {
                            BaseUnit = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("ManualBarcode") || propertyName.Equals("IsUnique"))
                    {
                        // A fresh empty collection replaces the old one rather than clearing it,
                        // and LineInfo is emptied, so serial entries made under the previous
                        // barcode mode are dropped.
                        RMADataSource = new ObservableCollection<RMAData>();
                        LineInfo = String.Empty;
                    }
                    else if (propertyName == "QtyIssued")
                    {
                        
                    }
                    else if (propertyName == "PRate")
                    {
                        // Runs when additional margin per sales rate is off, or when ratio-wise
                        // calculations are on.
                        if (!LoginUserOptions.AdditionalMarginCalculationPerSalesRate || LoginUserOptions.EnableRatioWiseCalculations)
                        SetSalesRateBasedOnPRate();
                    }
                    else if (propertyName == "RatioWithoutVAT" || propertyName == "RatioWithVAT")
                    {
                        // While the header reports IsRatioPropertiesFill, ratio changes are stored
                        // without recomputing SalesRate or the footer.
                        if (!_viewModel._headerData.IsRatioPropertiesFill)
                        {
                            if (LoginUserOptions.AdditionalMarginCalculationPerSalesRate && !LoginUserOptions.EnableRatioWiseCalculations)
                            {
                                SetSalesRateBasedOnRate();
                            }
                            else
                            {
                                SetSalesRateBasedOnPRate();
                            }
                            _viewModel.UpdateFooterData();
                        }
                    }
                    else if (propertyName.Equals("SalesRate"))
                    {
                        //GetSalesRateInCC
                        if (LoginUserOptions.CopySalesRateToSalesRateIncc)
                        {
                            // With CopySalesRateToSalesRateIncc the value is copied unchanged;
                            // otherwise it is multiplied by the header's exchange rate, e.g. 100
                            // at rate 2 gives 200.
                            SalesRateInCC = salesRate; 
                        }
                        else
                        {
                            SalesRateInCC = salesRate * _viewModel._headerData.ExchangeRate;
                        }

                        // A sales rate above a positive MRP is reset to 0 unless the header's
                        // AMLTSR switch is on, e.g. MRP 100 and SalesRate 120 give 0. The reset
                        // re-enters this branch with 0.
                        if (MRP > 0 && SalesRate > MRP && !_viewModel._headerData.AMLTSR)
                            SalesRate = 0;

                        // Margin is recomputed from SalesRate only without SMarkUp, outside the
                        // additional-margin mode (or with ratio-wise on), in garments or footwear
                        // mode, and when no margin update is already in progress.
                        if (!_viewModel._headerData.SMarkUp)
                        {
                            if (!LoginUserOptions.AdditionalMarginCalculationPerSalesRate || LoginUserOptions.EnableRatioWiseCalculations)
                            {
                                if ((LoginUserOptions.EnableGarments || LoginUserOptions.EnableFootwear) && !marginpercentageHit)
                                {
                                    marginpercentageHit = true;
                                    // Example: PRate 80 and SalesRate 100 give MarginPercentage
                                    // 25. A zero PRate or non-positive SalesRate gives 0. The flag
                                    // stops the MarginPercentage branch from recomputing SalesRate
                                    // in turn.
                                    if (PRate != 0 && SalesRate > 0)
                                        MarginPercentage = ((salesRate - pRate) / pRate) * 100;
                                    else
                                        MarginPercentage = 0;
                                    marginpercentageHit = false;
                                }
                            }
                        }
                        // Discount amount and net rate depend on SalesRate, so they are
                        // recalculated after every sales-rate change that reaches this point.
                        SalesDiscAmountData();
                    }
                    else if (propertyName.Equals("MRP"))
                    {
                        // MRP is copied into SalesRate only on the opening stock purchase screen
                        // with CopyMRPToSRate enabled; the SalesRate branch then runs for the
                        // copied value.
                        if (LoginUserOptions.CopyMRPToSRate && _viewModel._menuItemId.Equals(Convert.ToInt32(LandevelEnums.MenuItemId.OpeningStockPurchase)))
                        {
                            SalesRate = mrp;
                        }

                        // Repeats the MRP cap for the case where MRP is lowered below an existing
                        // SalesRate.
                        if (MRP > 0 && SalesRate > MRP && !_viewModel._headerData.AMLTSR)
                            SalesRate = 0;
                    }
                    else if (propertyName == "MarginPercentage")
                    {
                        // Three paths: the additional-margin mode derives SalesRate from Rate,
                        // SMarkUp uses the markup-on-selling-price formula, and otherwise garments
                        // or footwear mode applies the margin to PRate.
                        if (LoginUserOptions.AdditionalMarginCalculationPerSalesRate && !LoginUserOptions.EnableRatioWiseCalculations)
                        {
                            SetSalesRateBasedOnRate();
                        }
                        else if (_viewModel._headerData.SMarkUp)
                        {
                            // The flag check skips this when the margin was just written by a
                            // sales-rate calculation, so the two never feed each other endlessly.
                            if (!marginpercentageHit)
                            {
                                MarginPercentageCalculationsForSMarkUp();
                            }
                        }

                        else
                        {
                            if (!marginpercentageHit)
                            {
                                if (LoginUserOptions.EnableGarments || LoginUserOptions.EnableFootwear)
                                {
                                    // The flag is raised before any assignment so the re-entered
                                    // MarginPercentage and SalesRate branches skip their margin
                                    // work.
                                    marginpercentageHit = true;
                                    VoucherDataHelper dataHelper = new VoucherDataHelper();
                                    // Despite its name, dateformat holds the user's numeric format
                                    // string built from the quantity decimal places. The margin is
                                    // rounded by formatting and re-parsing, e.g. 12.3456 with two
                                    // places becomes 12.35, and is kept unchanged if parsing
                                    // fails.
                                    String dateformat = dataHelper.GetUserPreferedNumericFormatString(LoginUserSession._qtyDecimalPlaces);
                                    decimal roundedMarginPercentage = 0;
                                    bool isMarginPercentageFormated = Decimal.TryParse(marginPercentage.ToString(dateformat), out roundedMarginPercentage);
                                    if (isMarginPercentageFormated)
                                        MarginPercentage = roundedMarginPercentage;
                                    // Example: PRate 80 and margin 25 give SalesRate 100. A zero
                                    // margin sets SalesRate to 0.
                                    if (marginPercentage != 0)
                                    {
                                        SalesRate = pRate * marginPercentage / 100 + pRate;
                                        // SalesRate can come back as 0 when PRate is 0 or when the
                                        // MRP cap in the SalesRate branch reset it; the margin is
                                        // then cleared to match.
                                        if (SalesRate == 0)
                                            MarginPercentage = 0;
                                    }
                                    else
                                        SalesRate = 0;
                                    marginpercentageHit = false;
                                }
                            }
                        }
                    }
                    else if (propertyName.Equals("SaleDiscPercentage"))
                    {
                        // The flag marks that the percentage is the source, so the SalesDiscAmount
                        // notification raised inside SalesDiscAmountData does not recompute the
                        // percentage.
                        isSaleDiscPercentageHit = true;
                        SalesDiscAmountData();
                        isSaleDiscPercentageHit = false;
                    }
                    else if (propertyName.Equals("SalesDiscAmount"))
                    {
                        // Mirror of the previous branch: the amount is the source, and
                        // SaleDiscPercentageData derives the percentage.
                        isSalesDiscAmountHit = true;
                        SaleDiscPercentageData();
                        isSalesDiscAmountHit = false;
                    }
                    else if (propertyName.Equals("Rack"))
                    {
                        if (Rack == null)
                        {
                            Rack = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("PartNo2"))
                    {
                        // PartNo2 takes part in the attribute lookups, so its change refetches MRP
                        // and scheme quantity.
                        FetchLatestMRPByAttributes();
                        FetchLatestSchemeQtyByAttributes();
                    }
                }
            }
        }

        /// <summary>
        /// Asks the view model for the latest MRP matching this row's attributes. The MRP setter
        /// then runs the MRP branch, which may copy the value into SalesRate or cap SalesRate.
        /// </summary>
        private void FetchLatestMRPByAttributes()
        {
            // Both the header's FetchMRP switch and this row's IsMRPFill flag must be on;
            // otherwise MRP is left untouched.
            if (_viewModel._headerData.FetchMRP && IsMRPFill)
                MRP =_viewModel.FetchLatestMRPByAttributes(this);
        }

        /// <summary>
        /// Passes the row to the view model, which does the filling; nothing is assigned here. Runs
        /// only when the header's FillSR switch and IsSchemeQtyFill are both on.
        /// </summary>
        private void FetchLatestSchemeQtyByAttributes()
        {
            if (_viewModel._headerData.FillSR && IsSchemeQtyFill)
                _viewModel.FetchLatestSchemeQtyByAttributes(this);
        }

        /// <summary>
        /// Derives SalesRate from PRate. The steps run in order, so a later step overwrites an
        /// earlier result when several options apply.
        /// </summary>
        private void SetSalesRateBasedOnPRate()
        {
            // Ratio-wise mode: PRate 100 with RatioWithVAT 1.18 gives SalesRate 118.
            if (LoginUserOptions.EnableRatioWiseCalculations)
                SalesRate = pRate * ratioWithVAT;

            // SMarkUp treats the margin as a share of the selling price: PRate 80 with margin 20
            // gives 80 × 100 / 80 = 100.
            if (_viewModel._headerData.SMarkUp)
            {
                // A margin of 100 or more would divide by zero or give a negative rate, so
                // SalesRate is left as it was.
                if (100 - marginPercentage > 0)
                    SalesRate = pRate * 100 / (100 - marginPercentage);
            }
            else if (LoginUserOptions.EnableGarments || LoginUserOptions.EnableFootwear)
            {
                // Garments or footwear: a positive margin is added on cost, e.g. PRate 80 and
                // margin 25 give 100. The SalesRate branch then recomputes the same 25 percent.
                if (marginPercentage > 0)
                    SalesRate = pRate * marginPercentage / 100 + pRate;
                else if (salesRate > 0)
                {
                    // With no positive margin, an existing sales rate is kept and the margin is
                    // derived from it instead, e.g. PRate 80 and SalesRate 90 give 12.5; the flag
                    // keeps the MarginPercentage branch from changing SalesRate again.
                    if (PRate != 0 && SalesRate > 0)
                    {
                        marginpercentageHit = true;
                        MarginPercentage = ((salesRate - pRate) / pRate) * 100;
                        marginpercentageHit = false;
                    }
                }
            }
        }

        /// <summary>
        /// Derives SalesRate from Rate for the additional-margin mode. When neither RatioWithoutVAT
        /// nor MarginPercentage exceeds 0.01, SalesRate keeps its current value.
        /// </summary>
        private void SetSalesRateBasedOnRate()
        {
            String zeroValue = "0.01";
            decimal zero = Convert.ToDecimal(zeroValue);
            if (RatioWithoutVAT > zero || MarginPercentage > zero)
            {
                decimal nonTaxAmount = 0;
                // The ratio is added as a percentage of Rate, e.g. Rate 100 with RatioWithoutVAT
                // 12 gives 112; a ratio of 0.01 or less leaves Rate as the base.
                if (RatioWithoutVAT > zero)
                    nonTaxAmount = Rate + (Rate * RatioWithoutVAT / 100);
                else
                    nonTaxAmount = Rate;
                // Margin is added on top and rounded to a whole number, midpoints away from zero:
                // base 112 with margin 10 gives 123.2, stored as 123, while 122.5 would become
                // 123.
                SalesRate = Math.Round((nonTaxAmount + ((nonTaxAmount * MarginPercentage) / 100)),0,MidpointRounding.AwayFromZero);
            }
        }

        /// <summary>
        /// SMarkUp variant of the margin handler. It rounds the margin to the user's numeric
        /// format, then sets SalesRate from PRate as a markup on selling price. The flag is held
        /// for the whole method so the nested notifications skip margin recalculation.
        /// </summary>
        private void MarginPercentageCalculationsForSMarkUp()
        {
            marginpercentageHit = true;
            VoucherDataHelper dataHelper = new VoucherDataHelper();
            String dateformat = dataHelper.GetUserPreferedNumericFormatString(LoginUserSession._qtyDecimalPlaces);
            decimal roundedMarginPercentage = 0;
            bool isMarginPercentageFormated = Decimal.TryParse(marginPercentage.ToString(dateformat), out roundedMarginPercentage);
            if (isMarginPercentageFormated)
                MarginPercentage = roundedMarginPercentage;
            // Example: PRate 75 and margin 25 give 75 × 100 / 75 = 100. A margin of 100 or more
            // leaves SalesRate unchanged, and a zero margin sets SalesRate to 0.
            if (marginPercentage != 0)
            {
                if (100 - marginPercentage > 0)
                    SalesRate = pRate * 100 / (100 - marginPercentage);
            }
            else
                SalesRate = 0;
            marginpercentageHit = false;
        }

        #endregion

        #region SetProductAttributes
        /// <summary>
        /// Copies display names of the product's group and attributes into the string properties.
        /// It expects Group and every attribute object from the master lookup to be non-null.
        /// </summary>
        private void SetProductAttributes()
        {
            ItemAttributesData itemAttributesData = _mph.GetMstAttributesDataByGivenId(Product.Id);
            // Group comes from the product object; all other names come from the attributes master
            // record.
            ProductGroup = product.Group.Name;
            ProductBrand = itemAttributesData.Brand.Name;
            ProductCategory = itemAttributesData.Category.Name;
            ProductSubCategory = itemAttributesData.SubCategory.Name;
            ProductType = itemAttributesData.Type.Name;
            ProductSubType = itemAttributesData.SubType.Name;
            ProductStyle = itemAttributesData.Style.Name;
            ProductVariant = itemAttributesData.Variant.Name;
        }
        #endregion

        #region GetBalanceByBranchAndLocation
        /// <summary>
        /// Returns the stored stock balance of a product for one branch, location and storage bin.
        /// </summary>
        public decimal GetBalanceByBranchAndLocation(Int64 branchId, Int64 locationId, Int64 storageBinId, CommonMstData givenProduct)
        {
            // Any non-positive id, including that of an empty product or bin, gives 0 without
            // touching master data.
            if (givenProduct.Id > 0 && storageBinId > 0 && branchId > 0 && locationId > 0)
            {
                List<ItemBalanceData> productBalances = _mph.GetProductMstBalanceDataByGivenId(givenProduct.Id);
                if (productBalances != null && productBalances.Count > 0)
                {
                    // All three ids must match. An empty or null balance list, or no matching row,
                    // ends in 0.
                    List<ItemBalanceData> selectedProductBalance = productBalances.Where(x => x.BranchId.Equals(branchId) && x.LocationId.Equals(locationId) && x.StorageBinId.Equals(storageBinId)).ToList();
                    if (selectedProductBalance != null && selectedProductBalance.Count > 0)
                    {
                        // When several rows match, only the first one in the helper's list order
                        // counts.
                        return selectedProductBalance[0].Balance;
                    }
                }
                else
                    return 0;
            }
            return 0;

        }
        #endregion

        #region SetRateMRPAndDiscRateByChangeOfProductOrUnit

        /// <summary>
        /// Loads MRP and Rate from the header's price list for the current product and unit; each
        /// fallback case sets both to 0. MRP is assigned before Rate, so Rate's cascade, which may
        /// set SalesRate from Rate, runs last.
        /// </summary>
        public void SetRateMRPAndDiscRateByChangeOfProductOrUnit()
        {
            DateTime headerDate = _viewModel._headerData.Date;
            Int64 headerPriceListId = _viewModel._headerData.PriceList.Id;
            // Without a positive price-list id on the header there is no lookup and both values
            // become 0.
            if (headerPriceListId > 0)
            {
                List<ItemRatesData> r = new List<ItemRatesData>();
                r = _mph.GetMstRatesDataByGivenId(Product.Id);

                if (r.Count > 0)
                {
                    // Newest first, then only rates already effective on the header date, for the
                    // header's price list and the row's unit. Example: rates effective on day 10
                    // and day 40 with header date day 30 leave only the day-10 rate.
                    var selectedProductRate = r.OrderByDescending(rd => rd.EffectiveFrom)
                        .Where(rd => rd.EffectiveFrom <= headerDate)
                        .Where(rd => rd.PriceList.Id.Equals(headerPriceListId))
                        .Where(rd => rd.Unit.Id.Equals(unit.Id));
                       
                    
                    List<ItemRatesData> selectedProductRates = selectedProductRate.ToList();

                    if (selectedProductRates.Count > 0)
                    {
                        // The first remaining entry is the most recent effective rate; its MRP and
                        // Rate are applied through the setters and trigger their branches.
                        MRP = selectedProductRates[0].MRP;
                        Rate = selectedProductRates[0].Rate;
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
        #endregion

        /// <summary>
        /// Returns the stock balance used for barcode checks. With RMA on and a barcode type
        /// accepted by bvh, it queries by this row's full attribute set; otherwise it falls back to
        /// the plain bin balance.
        /// </summary>
        public decimal GetBarcodeProductBalanceByBranchAndLocation(Int64 branchId, Int64 locationId, Int64 storageBinId, CommonMstData givenProduct)
        {
            // With RMA off the plain branch, location and bin balance is returned.
            if (LoginUserOptions.EnableRMA)
            {
                if (_viewModel.bvh.ValidationForAllBarcodeTypes(IsSerialNoProduct))
                {
                    //changes according to Wholesale (Products will be secured based on SaleRate also)
                    if (LoginUserOptions.EnableSM && LoginUserOptions.EnableItemWiseRateInSM)
                        return GetBalanceByBranchAndLocation(branchId, locationId, storageBinId, givenProduct);
                    else
                        return _mph.GetBarcodeProductMstBalanceDataByGivenId(givenProduct.Id, storageBinId, LineInfo, PRate, SalesRate, MRP, ExpiryDate.ToString("yyyy-MM-dd"), MarginPercentage, SaleDiscPercentage, Color.Id, Size.Id, Rack.Id, StyleNo,0);
                }
                else return GetBalanceByBranchAndLocation(branchId, locationId, storageBinId, givenProduct);
            }
            else return GetBalanceByBranchAndLocation(branchId, locationId, storageBinId, givenProduct);
        }

        /// <summary>
        /// Guard flags for the re-entrant cascades. marginpercentageHit marks that the margin is
        /// being written by a sales-rate calculation, or the reverse.
        /// </summary>
        bool marginpercentageHit = false;
        /// <summary>
        /// isSalesDiscAmountHit and isSaleDiscPercentageHit mark which side of the discount pair is
        /// the source, so the derived side does not call back into it.
        /// </summary>
        bool isSalesDiscAmountHit = false;
        bool isSaleDiscPercentageHit = false;
        #region SalesDiscAmountData
        /// <summary>
        /// Recomputes discount amount and NetSaleRate from SaleDiscPercentage and SalesRate, then
        /// refreshes footer totals.
        /// </summary>
        public void SalesDiscAmountData()
        {
            // Skipped while SaleDiscPercentageData is running, since the percentage is then being
            // derived from the amount.
            if (!isSalesDiscAmountHit)
            {
                // Raised before SalesDiscAmount is assigned, so the re-entered SalesDiscAmount
                // branch finds it set and skips SaleDiscPercentageData.
                isSaleDiscPercentageHit = true;
                // The value left in SalesDiscAmount is salesRate × percentage / 100. Example:
                // SalesRate 200 at 10 percent gives SalesDiscAmount 20 and NetSaleRate 180.
                if (saleDiscPercentage > 0 && salesRate > 0)
                {
                    SalesDiscAmount = salesRate - Math.Round((salesRate * saleDiscPercentage) / 100,2);
                    SalesDiscAmount = (salesRate * saleDiscPercentage) / 100;
                    NetSaleRate = (salesRate - salesDiscAmount);
                }
                else
                {
                    // A zero or negative percentage or sales rate sets both the amount and
                    // NetSaleRate to 0, so NetSaleRate is 0 rather than the undiscounted rate.
                    SalesDiscAmount = 0;
                    NetSaleRate = 0;
                }
                _viewModel.UpdateFooterData();
                isSaleDiscPercentageHit = false;
            }

        }
        #endregion

        #region SaleDiscPercentageData
        /// <summary>
        /// Recomputes SaleDiscPercentage and NetSaleRate from SalesDiscAmount and SalesRate, then
        /// refreshes footer totals.
        /// </summary>
        public void SaleDiscPercentageData()
        {
            if (!isSaleDiscPercentageHit)
            {
                // Raised before SaleDiscPercentage is assigned, so the re-entered
                // SaleDiscPercentage branch calls SalesDiscAmountData, which returns at once.
                isSalesDiscAmountHit = true;
                if (salesDiscAmount > 0 && salesRate > 0)
                {
                    // Example: amount 30 on SalesRate 200 gives 15 percent and NetSaleRate 170.
                    SaleDiscPercentage = (salesDiscAmount / (salesRate)) * 100;
                    NetSaleRate = (salesRate - salesDiscAmount);
                }
                else
                {
                    // A zero or negative amount or sales rate sets both the percentage and
                    // NetSaleRate to 0.
                    SaleDiscPercentage = 0;
                    NetSaleRate = 0;
                }
                _viewModel.UpdateFooterData();

                isSalesDiscAmountHit = false;
            }
        }
        #endregion
    }
}
