/*
 * Holds one editable body row of a stock transfer and keeps its derived values in step as the user
 * edits. Most property setters store the value and call FirePropertyChanges, which first raises
 * PropertyChanged and then runs a cascade chosen by the property name. Setting Product pulls code,
 * description, HSN, weight, stock flags, image path and attribute names from
 * MasterPropertiesHelper, then picks a default unit. Setting Unit resolves the conversion factor
 * and reprices the row. Setting Qty or Rate recomputes base quantity, amounts and weight and
 * refreshes the owning view model's footer. Header values such as branch, location, storage bin,
 * price list, date and exchange rate are read from the StockTransfersViewModel each time a cascade
 * runs, not copied into the row.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using PrivoLia.TransactionsModel;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;

namespace PrivoLia
{
    public class StockTransfersBodyData : INotifyPropertyChanged
    {
        /// <summary>
        /// The owning view model. Cascades read its _headerData for branch, location, storage bin,
        /// EditBinId, price list, date and exchange rate, and call its UpdateFooterData after row
        /// amounts change. Product, Unit, Qty and Rate changes all dereference it, so it must be
        /// set before any of them.
        /// </summary>
        private StockTransfersViewModel _viewModel;
        /// <summary>
        /// Quantity in the row's Unit. The Qty cascade multiplies it by _cf into _qtyInBase, by
        /// _rate into _gross and by _mrp into _mrpAmount.
        /// </summary>
        private decimal _qty = 0;
        /// <summary>
        /// Factor from the row's Unit to the base unit. It starts at 0, so QtyInBase stays 0 until
        /// a Unit change resolves it: 1 for the base unit, or the matching alternative unit's
        /// factor.
        /// </summary>
        private decimal _cf = 0;
        private decimal _qtyInBase = 0;
        private decimal _mrp = 0;
        private decimal _mrpAmount = 0;
        private decimal _rate = 0;
        private decimal _gross = 0;
        private string _lineInfo = String.Empty;
        private string _imagePath = String.Empty;
        private CommonMstData _product = new CommonMstData();
        private string _description = String.Empty;
        private decimal _balance = 0;
        private CommonMstData _color = new CommonMstData();
        private CommonMstData _size = new CommonMstData();
        private CommonMstData _baseUnit = new CommonMstData();
        private CommonMstData _unit = new CommonMstData();
        private CommonMstData _executive = new CommonMstData();
        private string _productGroup = string.Empty;
        private string _productCode = string.Empty;
        private string _productBrand = string.Empty;
        private string _productCategory = string.Empty;
        private string _productSubCategory = string.Empty;
        private string _productType = string.Empty;
        private string _productSubType = string.Empty;
        private string _productStyle = string.Empty;
        private string _productVariant = string.Empty;
        private CommonMstData _storageBin = new CommonMstData();
        private CommonMstData _toStorageBin = new CommonMstData();
        private decimal _unitWeight = 0;
        private decimal _totalWeight = 0;
        private DateTime _date = DateTime.Now;
        private DateTime _refBillDate = DateTime.Now;
        private CommonMstData _voucherType = new CommonMstData();
        private string _lrNo = string.Empty;
        private DateTime _lrDate = DateTime.Now;
        private string _broker = string.Empty;
        private string _waybill = string.Empty;
        private string _vehicle = string.Empty;
        private string _driver = string.Empty;
        private string _remarks = string.Empty;
        private CommonMstData _party = new CommonMstData();
        private CommonMstData _agent = new CommonMstData();
        private CommonMstData _transporter = new CommonMstData();
        private string _refBillNo = string.Empty;
        private DateTime _dueDate = DateTime.Now;
        private string _narration1 = string.Empty;
        private string _narration4 = string.Empty;
        private string _narration5 = string.Empty;
        private CommonMstData _brand = new CommonMstData();
        private CommonMstData _category = new CommonMstData();
        private CommonMstData _subCategory = new CommonMstData();
        private string _consignmentNo = string.Empty;
        private string _partNo2 = string.Empty;
        private decimal _pRate = 0;
        private decimal _ratioWithVAT = 0;
        private decimal _ratioWithoutVAT = 0;
        private decimal _salesRate = 0;
        /// <summary>
        /// The Product cascade writes this field directly, so that assignment raises no
        /// IsNonInventory notification.
        /// </summary>
        private bool _isNonInventory = false;
        /// <summary>
        /// Copied from the product's base data when Product changes.
        /// GetBarcodeProductBalanceByBranchAndLocation hands it to the view model's barcode
        /// validation.
        /// </summary>
        private long _isSerialNoProduct = 0;
        private decimal _exchangeRate = 0;
        private CommonMstData _currency = new CommonMstData();
        /// <summary>
        /// Starts at LoginUserSession._defaultDate rather than the current time like the other date
        /// fields. The barcode balance lookup sends it as yyyy-MM-dd text.
        /// </summary>
        private DateTime _expiryDate = LoginUserSession._defaultDate;
        private string _toolTip = String.Empty;
        /// <summary>
        /// Added to the looked-up stock balance when the header storage bin equals the header
        /// EditBinId. It only takes effect if it is set before Product, because Balance is computed
        /// in the Product cascade.
        /// </summary>
        private decimal _pendingRaisedQty = 0;
        private decimal _marginPercentage = 0;
        private decimal _saleDiscPercentage = 0;

        private CommonMstData _type = new CommonMstData();
        private CommonMstData _subType = new CommonMstData();
        private CommonMstData _style = new CommonMstData();
        private CommonMstData _variant = new CommonMstData();
        private MstType _productsGroupMstType = new MstType();
        private CommonMstData _rack = new CommonMstData();
        private string _styleNo = string.Empty;
        private int _uplug = 0;
        private string _hSN = string.Empty;

        private string _oldConsignmentNo = string.Empty;
        private decimal _oldRWVAT = 0;
        private decimal _oldRWOVAT = 0;
        private CommonMstData _costCentre = new CommonMstData();
        private decimal _schemeQty = 0;
        private decimal _schemeDiscRate = 0;
        /// <summary>
        /// Lookup helper for master data: base unit, preferences, photo, attributes, alternative
        /// units, rates and balances. The constructor creates one per row, and every cascade lookup
        /// goes through it.
        /// </summary>
        private MasterPropertiesHelper _mph;
        /// <summary>
        /// Gross converted with the header exchange rate. Only the Qty/Rate cascade recomputes it.
        /// </summary>
        private decimal _grossInCC = 0;


        /// <summary>
        /// Starts as an empty delegate, so raising the event works before any view subscribes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };

        /// <summary>
        /// Stores the owning view model and creates the row's lookup helper. Neither is replaced
        /// later, and the property cascades depend on both.
        /// </summary>
        public StockTransfersBodyData(StockTransfersViewModel viewModel)
        {
            _viewModel = viewModel;
            _mph = new MasterPropertiesHelper();
        }

        public decimal SchemeDiscRate
        {
            get { return _schemeDiscRate; }
            set
            {
                _schemeDiscRate = value;
                FirePropertyChanges("SchemeDiscRate");
            }
        }
        public decimal SchemeQty
        {
            get { return _schemeQty; }
            set
            {
                _schemeQty = value;
                FirePropertyChanges("SchemeQty");
            }
        }
        public CommonMstData CostCentre
        {
            get { return _costCentre; }
            set
            {
                _costCentre = value;
                FirePropertyChanges("CostCentre");
            }
        }
        public decimal OldRWOVAT
        {
            get { return _oldRWOVAT; }
            set
            {
                _oldRWOVAT = value;
                FirePropertyChanges("OldRWOVAT");
            }
        }
        public decimal OldRWVAT
        {
            get { return _oldRWVAT; }
            set
            {
                _oldRWVAT = value;
                FirePropertyChanges("OldRWVAT");
            }
        }
        public string OldConsignmentNo
        {
            get { return _oldConsignmentNo; }
            set
            {
                _oldConsignmentNo = value;
                FirePropertyChanges("OldConsignmentNo");
            }
        }
        /// <summary>
        /// Filled from the product's base data whenever Product is set. A manual value lasts only
        /// until the next Product change.
        /// </summary>
        public string HSN
        {
            get { return _hSN; }
            set
            {
                _hSN = value;
                FirePropertyChanges("HSN");
            }
        }
        /// <summary>
        /// Not touched by any cascade. The barcode balance lookup is the only reader in this class.
        /// </summary>
        public int UPLUG
        {
            get { return _uplug; }
            set
            {
                _uplug = value;
                FirePropertyChanges("UPLUG");
            }
        }
        /// <summary>
        /// FirePropertyChanges replaces a null assignment with a new MstType, so readers always
        /// find an object.
        /// </summary>
        public MstType ProductsGroupMstType
        {
            get { return _productsGroupMstType; }
            set
            {
                _productsGroupMstType = value; FirePropertyChanges("ProductsGroupMstType");
            }
        }
        public CommonMstData Style
        {
            get { return _style; }
            set
            {
                _style = value;
                FirePropertyChanges("Style");
            }
        }
        public CommonMstData SubType
        {
            get { return _subType; }
            set
            {
                _subType = value;
                FirePropertyChanges("SubType");
            }
        }
        public CommonMstData Type
        {
            get { return _type; }
            set
            {
                _type = value;
                FirePropertyChanges("Type");
            }
        }
        public CommonMstData Variant
        {
            get { return _variant; }
            set
            {
                _variant = value;
                FirePropertyChanges("Variant");
            }
        }
        public decimal MarginPercentage
        {
            get { return _marginPercentage; }
            set
            {
                _marginPercentage = value;
                FirePropertyChanges("MarginPercentage");
            }
        }
        public decimal SaleDiscPercentage
        {
            get { return _saleDiscPercentage; }
            set
            {
                _saleDiscPercentage = value;
                FirePropertyChanges("SaleDiscPercentage");
            }
        }
        public decimal PendingRaisedQty
        {
            get { return _pendingRaisedQty; }
            set
            {
                _pendingRaisedQty = value;
                FirePropertyChanges("PendingRaisedQty");
            }
        }
        public string ToolTip
        {
            get { return _toolTip; }
            set
            {
                _toolTip = value;
                FirePropertyChanges("ToolTip");
            }
        }
        public DateTime ExpiryDate
        {
            get
            {
                return this._expiryDate;
            }
            set
            {
                this._expiryDate = value;
                this.FirePropertyChanges("ExpiryDate");
            }
        }
        /// <summary>
        /// Produces the same yyyy-MM-dd text as ExpiryDateAsyyyyMMdd.
        /// </summary>
        public string ExpiryDateAsString
        {
            get
            {
                return this._expiryDate.ToString("yyyy-MM-dd");

            }
        }
        public string ExpiryDateAsddMMyyyy
        {
            get { return this._expiryDate.ToString("dd-MM-yyyy"); }

        }
        public string ExpiryDateAsMMddyyyy
        {
            get { return this._expiryDate.ToString("MM-dd-yyyy"); }

        }
        public string ExpiryDateAsyyyyMMdd
        {
            get { return this._expiryDate.ToString("yyyy-MM-dd"); }
        }
        /// <summary>
        /// Row-level rate. The GrossInCC calculation in the Qty/Rate cascade uses the header's
        /// ExchangeRate, not this value.
        /// </summary>
        public decimal ExchangeRate
        {
            get
            {
                return this._exchangeRate;
            }
            set
            {
                this._exchangeRate = value; this.FirePropertyChanges("ExchangeRate");
            }
        }
        public CommonMstData Currency
        {
            get
            {
                return this._currency;
            }
            set
            {
                this._currency = value;
                this.FirePropertyChanges("Currency");
            }
        }
        public bool IsNonInventory
        {
            get
            {
                return this._isNonInventory;
            }
            set
            {
                this._isNonInventory = value;
                this.FirePropertyChanges("IsNonInventory");
            }
        }
        public long IsSerialNoProduct
        {
            get
            {
                return this._isSerialNoProduct;
            }
            set
            {
                this._isSerialNoProduct = value;
                this.FirePropertyChanges("IsSerialNoProduct");
            }
        }
        public CommonMstData Brand
        {
            get
            {
                return this._brand;
            }
            set
            {
                this._brand = value;
                this.FirePropertyChanges("Brand");
            }
        }
        public CommonMstData Category
        {
            get
            {
                return this._category;
            }
            set
            {
                this._category = value;
                this.FirePropertyChanges("Category");
            }
        }
        public CommonMstData SubCategory
        {
            get
            {
                return this._subCategory;
            }
            set
            {
                this._subCategory = value;
                this.FirePropertyChanges("SubCategory");
            }
        }
        public string ConsignmentNo
        {
            get
            {
                return this._consignmentNo;
            }
            set
            {
                this._consignmentNo = value;
                this.FirePropertyChanges("ConsignmentNo");
            }
        }
        public string PartNo2
        {
            get
            {
                return this._partNo2;
            }
            set
            {
                this._partNo2 = value;
                this.FirePropertyChanges("PartNo2");
            }
        }
        /// <summary>
        /// SalesRate, PRate, MarginPercentage and SaleDiscPercentage are not changed by any
        /// cascade. Here they are read only by the barcode balance lookup, as part of its key.
        /// </summary>
        public decimal SalesRate
        {
            get
            {
                return this._salesRate;
            }
            set
            {
                this._salesRate = value;
                this.FirePropertyChanges("SalesRate");
            }
        }
        public decimal RatioWithoutVAT
        {
            get
            {
                return this._ratioWithoutVAT;
            }
            set
            {
                this._ratioWithoutVAT = value;
                this.FirePropertyChanges("RatioWithoutVAT");
            }
        }
        public decimal RatioWithVAT
        {
            get
            {
                return this._ratioWithVAT;
            }
            set
            {
                this._ratioWithVAT = value;
                this.FirePropertyChanges("RatioWithVAT");
            }
        }
        public decimal PRate
        {
            get
            {
                return this._pRate;
            }
            set
            {
                this._pRate = value;
                this.FirePropertyChanges("PRate");
            }
        }
        public string Narration1
        {
            get
            {
                return this._narration1;
            }
            set
            {
                this._narration1 = value;
            }
        }
        public string Narration4
        {
            get
            {
                return this._narration4;
            }
            set
            {
                this._narration4 = value;
                this.FirePropertyChanges("Narration4");
            }
        }
        public string Narration5
        {
            get
            {
                return this._narration5;
            }
            set
            {
                this._narration5 = value;
                this.FirePropertyChanges("Narration5");
            }
        }

        public DateTime DueDate
        {
            get
            {
                return this._dueDate;
            }
            set
            {
                this._dueDate = value;
                this.FirePropertyChanges("DueDate");
            }
        }
        public string Remarks
        {
            get
            {
                return this._remarks;
            }
            set
            {
                this._remarks = value; this.FirePropertyChanges("Remarks");
            }
        }
        public string Driver
        {
            get
            {
                return this._driver;
            }
            set
            {
                this._driver = value; this.FirePropertyChanges("Driver");
            }
        }
        public string Vehicle
        {
            get
            {
                return this._vehicle;
            }
            set
            {
                this._vehicle = value; this.FirePropertyChanges("Vehicle");
            }
        }
        public string Waybill
        {
            get
            {
                return this._waybill;
            }
            set
            {
                this._waybill = value; this.FirePropertyChanges("Waybill");
            }
        }
        public string Broker
        {
            get
            {
                return this._broker;
            }
            set
            {
                this._broker = value; this.FirePropertyChanges("Broker");
            }
        }
        public DateTime LRDate
        {
            get
            {
                return this._lrDate;
            }
            set
            {
                this._lrDate = value;
                this.FirePropertyChanges("LRDate");
            }
        }
        public string LRNo
        {
            get
            {
                return this._lrNo;
            }
            set
            {
                this._lrNo = value; this.FirePropertyChanges("LRNo");
            }
        }
        public CommonMstData VoucherType
        {
            get
            {
                return this._voucherType;
            }
            set
            {
                this._voucherType = value; this.FirePropertyChanges("VoucherType");
            }
        }
        public DateTime Date
        {
            get
            {
                return this._date;
            }
            set
            {
                this._date = value;
                this.FirePropertyChanges("Date");
            }
        }
        /// <summary>
        /// Text form of the row date in yyyy-MM-dd order, built on each read from the current
        /// _date.
        /// </summary>
        public string DateAsString
        {
            get
            {
                return this._date.ToString("yyyy-MM-dd");
            }
        }
        public DateTime RefBillDate
        {
            get
            {
                return this._refBillDate;
            }
            set
            {
                this._refBillDate = value;
                this.FirePropertyChanges("RefBillDate");
            }
        }
        /// <summary>
        /// Built on each read from _refBillDate in the same yyyy-MM-dd layout as DateAsString.
        /// </summary>
        public string RefBillDateAsString
        {
            get
            {
                return this._refBillDate.ToString("yyyy-MM-dd");
            }
        }
        public string RefBillNo
        {
            get
            {
                return this._refBillNo;
            }
            set
            {
                this._refBillNo = value; this.FirePropertyChanges("RefBillNo");
            }
        }
        public CommonMstData Party
        {
            get
            {
                return this._party;
            }
            set
            {
                this._party = value;
                this.FirePropertyChanges("Party");
            }
        }
        public CommonMstData Agent
        {
            get
            {
                return this._agent;
            }
            set
            {
                this._agent = value;
                this.FirePropertyChanges("Agent");
            }
        }
        public CommonMstData Transporter
        {
            get
            {
                return this._transporter;
            }
            set
            {
                this._transporter = value;
                this.FirePropertyChanges("Transporter");
            }
        }

        /// <summary>
        /// Set from base data on each Product change. The Qty/Rate cascade multiplies it by
        /// QtyInBase into TotalWeight.
        /// </summary>
        public decimal UnitWeight
        {
            get
            {
                return this._unitWeight;
            }
            set
            {
                this._unitWeight = value;
                this.FirePropertyChanges("UnitWeight");
            }
        }
        /// <summary>
        /// Derived value. A direct assignment is overwritten at the next Qty or Rate change.
        /// </summary>
        public decimal TotalWeight
        {
            get
            {
                return this._totalWeight;
            }
            set
            {
                this._totalWeight = value;
                this.FirePropertyChanges("TotalWeight");
            }
        }

        /// <summary>
        /// Plain auto-property. Setting it raises no change notification and runs no cascade.
        /// </summary>
        public int RNo { get; set; }
        /// <summary>
        /// StorageBin and ToStorageBin have no branch in FirePropertyChanges. A null assigned to
        /// either stays null.
        /// </summary>
        public CommonMstData StorageBin
        {
            get
            {
                return this._storageBin;
            }
            set
            {
                this._storageBin = value;
                FirePropertyChanges("StorageBin");
            }
        }

        public CommonMstData ToStorageBin
        {
            get
            {
                return this._toStorageBin;
            }
            set
            {
                this._toStorageBin = value;
                FirePropertyChanges("ToStorageBin");
            }
        }

        public decimal GrossInCC
        {
            get { return _grossInCC; }
            set { _grossInCC = value; FirePropertyChanges("GrossInCC"); }
        }
        /// <summary>
        /// Setting this runs the largest cascade in FirePropertyChanges. Balance and rates are read
        /// from the header at that moment, so the header's branch, location, bin and price list,
        /// and this row's PendingRaisedQty, should already be in place.
        /// </summary>
        public CommonMstData Product
        {
            get
            {
                return this._product;
            }
            set
            {
                this._product = value;
                this.FirePropertyChanges("Product");
            }
        }
        /// <summary>
        /// Overwritten with the product's own Description on each Product change. It can be edited
        /// afterwards.
        /// </summary>
        public string Description
        {
            get
            {
                return this._description;
            }
            set
            {
                this._description = value;
                this.FirePropertyChanges("Description");
            }
        }
        /// <summary>
        /// The Product cascade fills this only when RMA is disabled. With RMA enabled, that cascade
        /// leaves it unchanged.
        /// </summary>
        public decimal Balance
        {
            get
            {
                return this._balance;
            }
            set
            {
                this._balance = value;
                this.FirePropertyChanges("Balance");
            }
        }
        public CommonMstData Color
        {
            get
            {
                return this._color;
            }
            set
            {
                this._color = value;
                this.FirePropertyChanges("Color");
            }
        }
        public CommonMstData Size
        {
            get
            {
                return this._size;
            }
            set
            {
                this._size = value;
                this.FirePropertyChanges("Size");
            }
        }
        /// <summary>
        /// Assigned last in the Product cascade, from the same base data used to resolve CF.
        /// </summary>
        public CommonMstData BaseUnit
        {
            get
            {
                return this._baseUnit;
            }
            set
            {
                this._baseUnit = value;
                this.FirePropertyChanges("BaseUnit");
            }
        }
        /// <summary>
        /// Setting this resolves CF against the product's units and reprices the row from the
        /// header price list.
        /// </summary>
        public CommonMstData Unit
        {
            get
            {
                return this._unit;
            }
            set
            {
                this._unit = value;
                this.FirePropertyChanges("Unit");
            }
        }
        public CommonMstData Executive
        {
            get
            {
                return this._executive;
            }
            set
            {
                this._executive = value;
                this.FirePropertyChanges("Executive");
            }
        }
        /// <summary>
        /// Setting CF recomputes QtyInBase only. Gross, TotalWeight and the footer wait for the
        /// next Qty or Rate change.
        /// </summary>
        public decimal CF
        {
            get
            {
                return this._cf;
            }
            set
            {
                this._cf = value;
                this.FirePropertyChanges("CF");
            }
        }
        /// <summary>
        /// Setting Qty recomputes QtyInBase, Gross, MRPAmount, GrossInCC and TotalWeight, then
        /// refreshes the footer.
        /// </summary>
        public decimal Qty
        {
            get
            {
                return this._qty;
            }
            set
            {
                this._qty = value;
                this.FirePropertyChanges("Qty");
            }
        }
        /// <summary>
        /// Derived as Qty times CF. Both the CF cascade and the Qty/Rate cascade overwrite it.
        /// </summary>
        public decimal QtyInBase
        {
            get
            {
                return this._qtyInBase;
            }
            set
            {
                this._qtyInBase = value;
                this.FirePropertyChanges("QtyInBase");
            }
        }
        /// <summary>
        /// Setting MRP recomputes MRPAmount only.
        /// </summary>
        public decimal MRP
        {
            get
            {
                return this._mrp;
            }
            set
            {
                this._mrp = value;
                this.FirePropertyChanges("MRP");
            }
        }
        /// <summary>
        /// Derived as Qty times MRP. Both the MRP cascade and the Qty/Rate cascade overwrite it.
        /// </summary>
        public decimal MRPAmount
        {
            get
            {
                return this._mrpAmount;
            }
            set
            {
                this._mrpAmount = value;
                this.FirePropertyChanges("MRPAmount");
            }
        }
        /// <summary>
        /// Setting Rate recomputes all row amounts and refreshes the footer, including when
        /// SetRateMRPAndDiscRateByChangeOfProductOrUnit writes zero.
        /// </summary>
        public decimal Rate
        {
            get
            {
                return this._rate;
            }
            set
            {
                this._rate = value;
                this.FirePropertyChanges("Rate");
            }
        }
        /// <summary>
        /// Derived as Qty times Rate, and the base for GrossInCC.
        /// </summary>
        public decimal Gross
        {
            get
            {
                return this._gross;
            }
            set
            {
                this._gross = value;
                this.FirePropertyChanges("Gross");
            }
        }
        /// <summary>
        /// Not set by any cascade. It is passed to the barcode balance lookup as part of its key.
        /// </summary>
        public string LineInfo
        {
            get
            {
                return this._lineInfo;
            }
            set
            {
                this._lineInfo = value;
                this.FirePropertyChanges("LineInfo");
            }
        }
        public string ImagePath
        {
            get
            {
                return this._imagePath;
            }
            set
            {
                this._imagePath = value;
                this.FirePropertyChanges("ImagePath");
            }
        }
        public string ProductGroup
        {
            get
            {
                return this._productGroup;
            }
            set
            {
                this._productGroup = value;
                this.FirePropertyChanges("ProductGroup");
            }
        }

        /// <summary>
        /// Copied from the Product object's Code on each Product change, not from looked-up master
        /// data.
        /// </summary>
        public string ProductCode
        {
            get
            {
                return this._productCode;
            }
            set
            {
                this._productCode = value;
                this.FirePropertyChanges("ProductCode");
            }
        }
        /// <summary>
        /// The Product* name strings are written by SetProductAttributes. They are separate from
        /// the Brand, Category and similar CommonMstData properties, which no cascade changes.
        /// </summary>
        public string ProductBrand
        {
            get
            {
                return this._productBrand;
            }
            set
            {
                this._productBrand = value;
                this.FirePropertyChanges("ProductBrand");
            }
        }
        public string ProductCategory
        {
            get
            {
                return this._productCategory;
            }
            set
            {
                this._productCategory = value;
                this.FirePropertyChanges("ProductCategory");
            }
        }
        public string ProductSubCategory
        {
            get
            {
                return this._productSubCategory;
            }
            set
            {
                this._productSubCategory = value;
                this.FirePropertyChanges("ProductSubCategory");
            }
        }
        public string ProductType
        {
            get
            {
                return this._productType;
            }
            set
            {
                this._productType = value;
                this.FirePropertyChanges("ProductType");
            }
        }
        public string ProductSubType
        {
            get
            {
                return this._productSubType;
            }
            set
            {
                this._productSubType = value;
                this.FirePropertyChanges("ProductSubType");
            }
        }
        public string ProductStyle
        {
            get
            {
                return this._productStyle;
            }
            set
            {
                this._productStyle = value;
                this.FirePropertyChanges("ProductStyle");
            }
        }
        public string ProductVariant
        {
            get
            {
                return this._productVariant;
            }
            set
            {
                this._productVariant = value;
                this.FirePropertyChanges("ProductVariant");
            }
        }

        public CommonMstData Rack
        {
            get
            {
                return this._rack;
            }
            set
            {
                this._rack = value;
                this.FirePropertyChanges("Rack");
            }
        }

        public string StyleNo
        {
            get
            {
                return this._styleNo;
            }
            set
            {
                this._styleNo = value;
                this.FirePropertyChanges("StyleNo");
            }
        }

        /// <summary>
        /// Raises PropertyChanged for the name, then runs the cascade for that name. Setters inside
        /// a cascade call back into this method, so one change can nest several levels. For
        /// example, Product leads to Unit, then CF, then QtyInBase, then Rate, then the Qty/Rate
        /// branch and the footer. Null or empty names do nothing. Names are compared as exact,
        /// case-sensitive strings, so a setter passing a different spelling skips its cascade.
        /// </summary>
        public void FirePropertyChanges(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                if (!String.IsNullOrEmpty(propertyName))
                {
                    // The event is raised before the cascade. Listeners therefore see the new
                    // value while dependent values such as QtyInBase are still old; the
                    // dependents' own events follow.
                    this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    if (propertyName.Equals("Product"))
                    {
                        // Replacing null re-enters this method for Product. The lookups below then
                        // run for the empty product inside that nested call, and again once it
                        // returns.
                        if (this.Product == null)
                        {
                            this.Product = new CommonMstData();
                        }

                        // Fetched by Product.Id before the other lookups. HSN, weight, the
                        // non-inventory and serial-number flags, the fallback unit and BaseUnit
                        // all come from it.
                        var mstBaseData = _mph.GetMstBaseUnitDataByGivenId(Product.Id);
                        if (this.Product != null)
                        {
                            // Preferences supply the sales unit that is preferred as the row's
                            // default Unit.
                            var mstPreferencesData = _mph.GetMstPreferencesDataByGivenId(Product.Id);
                            ProductCode = this._product.Code;
                            this.Description = this._product.Description;
                            HSN = mstBaseData.HSN;
                            UnitWeight = mstBaseData.Weight;
                            this._isNonInventory = Convert.ToBoolean(mstBaseData.IsNonInventory);
                            IsSerialNoProduct = mstBaseData.IsSerialNoProduct;
                            // Balance is only refreshed when RMA is disabled.
                            if (!LoginUserOptions.EnableRMA)
                            {
                                // Example: the stored balance for the header branch, location and
                                // bin is 10 and PendingRaisedQty is 3. Balance becomes 13 when the
                                // header bin equals EditBinId, and 10 otherwise.
                                if (this._viewModel._headerData.StorageBin.Id == this._viewModel._headerData.EditBinId)
                                    Balance = GetBalanceByBranchAndLocation(_viewModel._headerData.Branch.Id, _viewModel._headerData.Location.Id, _viewModel._headerData.StorageBin.Id, this.Product.Id) + this._pendingRaisedQty;
                                else
                                    Balance = GetBalanceByBranchAndLocation(_viewModel._headerData.Branch.Id, _viewModel._headerData.Location.Id, _viewModel._headerData.StorageBin.Id, this.Product.Id);
                            }
                            ImagePath = _mph.GetMstPhotoDataByGivenId(Product.Id);
                            // Fills the Product* display names from the product's group and
                            // attribute data.
                            SetProductAttributes();
                            // The sales unit wins when its Id is positive; otherwise the base unit
                            // is used. Assigning Unit runs the Unit cascade, which sets CF and
                            // reprices before the next step reprices again.
                            if (mstPreferencesData.SalesUnit.Id > 0)
                            {
                                Unit = mstPreferencesData.SalesUnit;
                            }
                            else
                            {
                                Unit = mstBaseData.BaseUnit;
                            }
                            // A second pricing pass with the same Product and Unit. It yields the
                            // same MRP and Rate and again recomputes amounts and the footer.
                            SetRateMRPAndDiscRateByChangeOfProductOrUnit();
                        }
                        // Assigned after Unit. The Unit cascade compares against its own base-data
                        // lookup, not this property, so this order does not change CF.
                        BaseUnit = mstBaseData.BaseUnit;
                    }
                    else if (propertyName.Equals("Color"))
                    {
                        // Assigning the empty object re-enters this method with a non-null value,
                        // which ends the recursion. The same pattern is used for Size,
                        // VoucherType, Party, Agent, Transporter, Executive, BaseUnit, Currency,
                        // Rack and CostCentre below.
                        if (this.Color == null)
                        {
                            this.Color = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("Size"))
                    {
                        if (this.Size == null)
                        {
                            this.Size = new CommonMstData();
                        }
                    }
                    else if (propertyName == "VoucherType")
                    {
                        if (this.VoucherType == null)
                        {
                            this.VoucherType = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("Party"))
                    {
                        if (this.Party == null)
                        {
                            this.Party = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Agent")
                    {
                        if (this.Agent == null)
                        {
                            this.Agent = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Transporter")
                    {
                        if (this.Transporter == null)
                        {
                            this.Transporter = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("Unit"))
                    {
                        if (this.Unit == null)
                        {
                            this.Unit = new CommonMstData();
                        }
                        else if (this.Unit != null)
                        {
                            // Reads Product.Id, so the Unit cascade looks up the units of whatever
                            // product the row holds at that moment.
                            var mstBaseData = _mph.GetMstBaseUnitDataByGivenId(Product.Id);
                            // The base unit always has factor 1. For any other unit, the first
                            // alternative unit with a matching Id supplies the factor. If none
                            // matches, CF stays 0. Each CF set recomputes QtyInBase.
                            if (this.Unit.Id == mstBaseData.BaseUnit.Id)
                            {
                                this.CF = 1;
                            }
                            else
                            {
                                var mstUnitsData = _mph.GetMstAlternativeUnitsDataListByGivenId(Product.Id);
                                // Writing 0 runs the CF cascade, setting QtyInBase to 0, before a
                                // match is searched. Example: Qty 5 and a matching alternative
                                // unit with factor 12 give CF 12 and QtyInBase 60.
                                this.CF = 0;
                                foreach (var item in mstUnitsData)
                                {
                                    if (item.AlternativeUnit.Id == this._unit.Id)
                                    {
                                        this.CF = item.ConversionFactor;
                                        break;
                                    }
                                }
                            }
                        }
                        // Reprices for the new unit. This runs after CF is set, so QtyInBase is
                        // current when the Rate assignment recomputes TotalWeight.
                        SetRateMRPAndDiscRateByChangeOfProductOrUnit();
                    }
                    else if (propertyName.Equals("CF"))
                    {
                        // Example: Qty 5 with CF 12 gives QtyInBase 60.
                        this.QtyInBase = this._qty * this._cf;
                    }
                    else if (propertyName.Equals("Qty") || propertyName.Equals("Rate"))
                    {
                        // Example: Qty 4, CF 12, Rate 25, MRP 30, UnitWeight 0.5 and header
                        // exchange rate 2 give QtyInBase 48, Gross 100, MRPAmount 120, GrossInCC
                        // 200 and TotalWeight 24.
                        this.QtyInBase = this._qty * this._cf;
                        this.Gross = this._qty * this._rate;
                        this.MRPAmount = this._qty * this._mrp;
                        // Reads _gross, which the line above has just set. Computing this before
                        // Gross would use the previous amount.
                        this.GrossInCC = this._gross * this._viewModel._headerData.ExchangeRate;
                        // Uses the QtyInBase recomputed two lines above, so weight follows the
                        // current unit factor.
                        this.TotalWeight = this.QtyInBase * this.UnitWeight;
                        // Called last, after every row amount is current, so the footer totals see
                        // the final values.
                        this._viewModel.UpdateFooterData();
                    }
                    else if (propertyName == "MRP")
                    {
                        // MRPAmount follows MRP changes here. A later Qty change recomputes it in
                        // the Qty branch.
                        this.MRPAmount = this._qty * this._mrp;
                    }
                    else if (propertyName == "Executive")
                    {
                        if (this.Executive == null)
                        {
                            this.Executive = new CommonMstData();
                        }
                    }
                    else if (propertyName == "BaseUnit")
                    {
                        if (this.BaseUnit == null)
                        {
                            this.BaseUnit = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("Currency"))
                    {
                        if (this.Currency == null)
                        {
                            this.Currency = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("ProductsGroupMstType"))
                    {
                        // MstType, not CommonMstData, is used for the empty replacement here,
                        // matching the property's type.
                        if (this.ProductsGroupMstType == null)
                        {
                            this.ProductsGroupMstType = new MstType();
                        }
                    }
                    else if (propertyName.Equals("Rack"))
                    {
                        if (this.Rack == null)
                        {
                            this.Rack = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("CostCentre"))
                    {
                        if (this.CostCentre == null)
                        {
                            this.CostCentre = new CommonMstData();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns 0 when the product or bin Id is not positive, when the product has no balance
        /// rows, or when no row matches all three of branch, location and bin. Otherwise it returns
        /// the first matching row's Balance. Example: rows (branch 1, location 2, bin 5, balance
        /// 40) and (1, 2, 6, 7). A call with 1, 2, 6 returns 7; with bin 9 it returns 0.
        /// </summary>
        public decimal GetBalanceByBranchAndLocation(long branchId, long locationId, long storageBinId, long givenProductId)
        {
            if (givenProductId > 0 && storageBinId > 0)
            {
                var data = _mph.GetProductMstBalanceDataByGivenId(givenProductId);
                if (data != null && data.Count > 0)
                {
                    // All three Ids must match. If several rows match, only the first in the
                    // helper's returned order is used.
                    var balance = data.Where(x => x.BranchId.Equals(branchId) && x.LocationId.Equals(locationId) && x.StorageBinId.Equals(storageBinId)).ToList();
                    if (balance != null && balance.Count > 0)
                    {
                        return balance[0].Balance;
                    }
                }
                else
                    return 0;
            }
            return 0;
        }

        /// <summary>
        /// Sets MRP and Rate from the latest rate entry that is effective on or before the header
        /// date, for the header price list and this row's current Unit. Both become 0 when the
        /// price list Id is not positive, the product has no rates, or no entry matches. It writes
        /// only MRP and Rate. Because the filter reads _unit, it must run after Unit is set.
        /// </summary>
        public void SetRateMRPAndDiscRateByChangeOfProductOrUnit()
        {
            var headerDate = this._viewModel._headerData.Date;
            var headerPriceListId = _viewModel._headerData.PriceList.Id;
            if (headerPriceListId > 0)
            {
                var rates = new List<ItemRatesData>();
                rates = _mph.GetMstRatesDataByGivenId(this.Product.Id);
                if (rates.Count > 0)
                {
                    // Where keeps the descending order, so the first element is the latest
                    // qualifying entry. Example: entries effective on day 10 (Rate 50) and day 20
                    // (Rate 55). A header date of day 15 yields Rate 50; day 25 yields 55.
                    var d = rates
                        .OrderByDescending(rd => rd.EffectiveFrom)
                        .Where(rd => rd.EffectiveFrom <= headerDate)
                        .Where(rd => rd.PriceList.Id.Equals(headerPriceListId))
                        .Where(rd => rd.Unit.Id.Equals(this._unit.Id));

                    var ls = d.ToList();
                    if (ls.Count > 0)
                    {
                        // MRP is set first and updates MRPAmount. Rate then runs the Qty/Rate
                        // cascade, which recomputes every amount and refreshes the footer.
                        this.MRP = ls[0].MRP;
                        Rate = ls[0].Rate;
                    }
                    else
                    {
                        // Zeroing also goes through the setters, so amounts drop to 0 and the
                        // footer is refreshed.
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

        /// <summary>
        /// Fills the Product* display strings, one notification each. The group name comes from the
        /// Product object's own Group; the others come from the attributes lookup by Product.Id.
        /// The CommonMstData properties such as Brand and Category are not touched.
        /// </summary>
        private void SetProductAttributes()
        {
            var mstAttrData = _mph.GetMstAttributesDataByGivenId(Product.Id);
            this.ProductGroup = this._product.Group.Name;
            this.ProductBrand = mstAttrData.Brand.Name;
            this.ProductCategory = mstAttrData.Category.Name;
            this.ProductSubCategory = mstAttrData.SubCategory.Name;
            this.ProductType = mstAttrData.Type.Name;
            this.ProductSubType = mstAttrData.SubType.Name;
            this.ProductStyle = mstAttrData.Style.Name;
            this.ProductVariant = mstAttrData.Variant.Name;
        }

        /// <summary>
        /// With RMA enabled, if the view model's barcode validation accepts IsSerialNoProduct, it
        /// returns the helper's barcode balance. Otherwise it falls back to
        /// GetBalanceByBranchAndLocation. The barcode lookup is keyed by product, bin and this
        /// row's line info, rates, expiry, margin, discount, color, size, rack, style number and
        /// UPLUG. It takes no branch or location.
        /// </summary>
        public decimal GetBarcodeProductBalanceByBranchAndLocation(long branchId, long locationId, long storageBinId, CommonMstData givenProduct)
        {
            if (LoginUserOptions.EnableRMA)
            {
                if (_viewModel.bvh.ValidationForAllBarcodeTypes(IsSerialNoProduct))
                {
                    // Color, Size and Rack are dereferenced here. The cascade replaces a null
                    // assignment to any of them with an empty object, which keeps an Id readable.
                    return _mph.GetBarcodeProductMstBalanceDataByGivenId(givenProduct.Id, storageBinId, this.LineInfo, this.PRate, this.SalesRate, this.MRP, this.ExpiryDate.ToString("yyyy-MM-dd"), this.MarginPercentage, this.SaleDiscPercentage, this.Color.Id, this.Size.Id, this.Rack.Id, this.StyleNo, this.UPLUG);
                }
                else
                    return GetBalanceByBranchAndLocation(branchId, locationId, storageBinId, givenProduct.Id);
            }
            else return GetBalanceByBranchAndLocation(branchId, locationId, storageBinId, givenProduct.Id);
        }
    }
}
