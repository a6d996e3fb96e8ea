/*
 * Holds one editable line of a medicines opening-stock voucher and keeps its derived values in
 * step with each edit. Each notifying setter stores its field and then calls FirePropertyChanges.
 * That method raises PropertyChanged and, for selected property names, recomputes dependent values
 * through other setters, so one edit can nest several levels deep. Master data (units, conversion
 * factors, price-list rates, balances, attributes and photos) comes from a MasterPropertiesHelper.
 * Header values, menu id, barcode checks, MRP and scheme lookups and footer totals come from the
 * owning HSPMedicinesOpeningStockViewModel, and switches come from the static LoginUserOptions.
 * Three private flags stop the sales-rate/margin pair and the discount amount/percentage pair from
 * recomputing each other without end.
 */
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;

namespace PrivoLia.HospitalManagementModel
{
    /// <summary>
    /// Row object for data binding. The Qty, Rate, ratio and discount cascades push each edit back
    /// to the owning view model through UpdateFooterData.
    /// </summary>
    public class MedicinesOpeningStockBodyData : INotifyPropertyChanged
    {
        /// <summary>
        /// Owning view model. Its _headerData supplies date, price list, exchange rate, branch,
        /// location, storage bin and mode flags, and its menu id and bvh helper steer barcode and
        /// purchase rules. It is also called to refresh footer totals and to look up MRP and scheme
        /// quantity for this row.
        /// </summary>
        public HSPMedicinesOpeningStockViewModel _viewModel;
        /// <summary>
        /// Master-data lookup helper created once per row in the constructor. Every product, unit,
        /// rate, balance, attribute and photo query in this class goes through it.
        /// </summary>
        private MasterPropertiesHelper _mph;

        /// <summary>
        /// Base-unit quantity and price state. Qty is ConversionQty × CF, QtyInBase holds the same
        /// product, and Gross is Qty × Rate. CF stays 0 until the Unit branch resolves it.
        /// </summary>
        private decimal qty = decimal.Zero,
           cf = decimal.Zero,
           qtyInBase = decimal.Zero,
           mrp = decimal.Zero,
           mrpAmount = decimal.Zero,
           rate = decimal.Zero,
           gross = decimal.Zero;

        private string lineInfo = string.Empty;

        private string imagePath = string.Empty;

        /// <summary>
        /// Starts as an empty record rather than null. The Product branch also replaces an assigned
        /// null with an empty record.
        /// </summary>
        private CommonMstData product = new CommonMstData();

        private string description = string.Empty;

        private decimal balance = decimal.Zero;

        private CommonMstData color = new CommonMstData();

        private CommonMstData size = new CommonMstData();

        private CommonMstData unit = new CommonMstData();

        private CommonMstData baseUnit = new CommonMstData();

        private CommonMstData executive = new CommonMstData();

        private string productGroup = string.Empty;

        private string productBrand = string.Empty;

        private string productCategory = string.Empty;

        private string productSubCategory = string.Empty;

        private string productType = string.Empty;

        private string productSubType = string.Empty;

        private string productStyle = string.Empty;

        private string productVariant = string.Empty;

        private string barcodeNumber = string.Empty;

        private CommonMstData storageBin = new CommonMstData();

        /// <summary>
        /// RMA lines collected for this row. They are cleared in place when the product changes
        /// with RMA on, and replaced by a new collection when a barcode flag changes.
        /// </summary>
        private ObservableCollection<RMAData> rmaDataSource = new ObservableCollection<RMAData>();

        /// <summary>
        /// Gross × the header exchange rate, written by the Qty and Rate branches.
        /// </summary>
        private decimal grossInCC = decimal.Zero;

        /// <summary>
        /// UnitWeight comes from the product's base-unit master, and TotalWeight = QtyInBase ×
        /// UnitWeight, recomputed only in the Qty branch.
        /// </summary>
        private decimal unitWeight = decimal.Zero,
            totalWeight = decimal.Zero;

        /// <summary>
        /// Date fields default to the moment the row object is created.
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

        /// <summary>
        /// ManualBarcode and IsUnique are 0/1 flags that the Product branch sets from the product's
        /// barcode type when RMA is enabled.
        /// </summary>
        private int manualBarcode = 0;

        private int isUnique = 0;

        private string narration1 = string.Empty, narration4 = string.Empty, narration5 = string.Empty;

        private string consignmentNo = string.Empty;

        private string partNo2 = string.Empty;

        private CommonMstData brand = new CommonMstData();

        private CommonMstData category = new CommonMstData();

        private CommonMstData subCategory = new CommonMstData();

        private CommonMstData type = new CommonMstData();

        private CommonMstData subType = new CommonMstData();

        private CommonMstData style = new CommonMstData();

        private CommonMstData variant = new CommonMstData();

        /// <summary>
        /// PRate is the purchase rate. RatioWithVAT is used as a plain multiplier in ratio-wise
        /// mode, and RatioWithoutVAT as a percentage in SetSalesRateBasedOnRate.
        /// </summary>
        private decimal pRate = decimal.Zero,
            ratioWithVAT = decimal.Zero,
            ratioWithoutVAT = decimal.Zero,
            salesRate = decimal.Zero;

        private int add = 0;

        private decimal sRate = decimal.Zero;

        private decimal availableQty = decimal.Zero;

        /// <summary>
        /// Issued quantity starts at 1, not 0.
        /// </summary>
        private decimal qtyIssued = 1M;

        private bool isBarcodeEditable = true;

        /// <summary>
        /// The Product branch writes this field directly, so no IsNonInventory notification is
        /// raised then.
        /// </summary>
        private bool isNonInventory = false;

        /// <summary>
        /// Barcode type code of the product, compared with BarcodeTypeId values and handed to the
        /// view model's barcode helper.
        /// </summary>
        private long isSerialNoProduct = 0;

        private long currencyId = 0;

        private decimal exchangeRate = decimal.Zero;

        /// <summary>
        /// Expiry starts at the session's default date rather than the current date.
        /// </summary>
        private DateTime expiryDate = LoginUserSession._defaultDate;
        private string expiryDateString = string.Empty;

        private decimal salesRateInCC = decimal.Zero;

        private decimal addlCommissionRate = decimal.Zero;

        private CommonMstData account = new CommonMstData();

        private decimal validAvailableQty = decimal.Zero;

        private decimal previousQty = decimal.Zero;

        /// <summary>
        /// Added to Balance in the Product branch when the header's storage bin equals its
        /// EditBinId.
        /// </summary>
        private decimal pendingRaisedQty = decimal.Zero;

        private decimal marginPercentage = decimal.Zero;

        private decimal saleDiscPercentage = decimal.Zero;

        private decimal salesDiscAmount = decimal.Zero;

        private int addNewRowInModify = 0;

        private decimal currentRowSoldQty = decimal.Zero;

        private CommonMstData rack = new CommonMstData();

        private string styleNo = string.Empty;

        private string hSN = string.Empty;

        public bool IsDuplicate = false;
        private CommonMstData supplier = new CommonMstData();
        private decimal qtyToPrint = decimal.Zero;
        /// <summary>
        /// When false, FetchLatestMRPByAttributes leaves MRP alone.
        /// </summary>
        private bool isMRPFill = true;
        private decimal schemeQty = decimal.Zero;
        private decimal schemeDiscRate = decimal.Zero;
        /// <summary>
        /// When false, scheme-quantity lookups are skipped for this row.
        /// </summary>
        private bool isSchemeQtyFill = true;
        /// <summary>
        /// Values in the selected unit. The ConversionRate, ConversionSalesRate and ConversionMRP
        /// branches divide by CF to give base-unit values, e.g. ConversionRate 120 with CF 12 gives
        /// Rate 10.
        /// </summary>
        private decimal conversionQty = decimal.Zero;
        private decimal conversionRate = decimal.Zero;
        private decimal conversionPRate = decimal.Zero;
        private decimal conversionSalesRate = decimal.Zero;
        private decimal conversionMRP = decimal.Zero;
        /// <summary>
        /// SalesRate minus SalesDiscAmount, or 0 when there is no positive discount and rate. Only
        /// the two discount methods write it.
        /// </summary>
        private decimal netSaleRate = decimal.Zero;

        /// <summary>
        /// Starts with a no-op handler, so raising the event needs no subscriber.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };

        /// <summary>
        /// Binds the row to its view model before any property can cascade. FirePropertyChanges
        /// dereferences _viewModel and _mph in most branches.
        /// </summary>
        public MedicinesOpeningStockBodyData(HSPMedicinesOpeningStockViewModel viewModel)
        {
            _viewModel = viewModel;
            _mph = new MasterPropertiesHelper();
        }

        /// <summary>
        /// Re-entrancy guards. marginpercentageHit stops SalesRate and MarginPercentage from
        /// recomputing each other, and the two discount flags stop SalesDiscAmount and
        /// SaleDiscPercentage from doing the same.
        /// </summary>
        bool marginpercentageHit = false;
        bool isSalesDiscAmountHit = false;
        bool isSaleDiscPercentageHit = false;

        /// <summary>
        /// Central change hub called by every notifying setter after its field is stored. It raises
        /// PropertyChanged first, so listeners see the new value before dependents move, then runs
        /// the branch for propertyName. Branches assign other properties through their setters,
        /// which call back in here, so changes nest: Unit sets CF, CF sets Qty, and Qty sets Gross
        /// and refreshes the footer. A null or empty name raises nothing, and a name with no branch
        /// only raises the event.
        /// </summary>
        public void FirePropertyChanges(string propertyName)
        {

            // PropertyChanged starts as a no-op delegate, so this check passes even when no view
            // has subscribed.
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    if (propertyName.Equals("Product"))
                    {
                        // A null product is swapped for an empty record. That assignment re-enters
                        // this method for "Product" and runs the whole product cascade on the
                        // empty record before the outer call carries on.
                        if (Product == null) { Product = new CommonMstData(); }



                        // The base-unit master record supplies the inventory flag, barcode type,
                        // HSN, unit weight and base unit used below.
                        MstBaseUnitData itemMstBaseUnitData = _mph.GetMstBaseUnitDataByGivenId(Product.Id);
                        // Written to the field, so no IsNonInventory notification is raised here.
                        isNonInventory = Convert.ToBoolean(itemMstBaseUnitData.IsNonInventory);
                        IsSerialNoProduct = itemMstBaseUnitData.IsSerialNoProduct;
                        if (Product != null)
                        {
                            // Barcode mode is chosen only with RMA enabled, and any RMA lines
                            // already collected for the row are emptied first.
                            if (LoginUserOptions.EnableRMA)
                            {
                                RMADataSource.Clear();
                                // Automatic unique serial numbers mean no manual entry and
                                // uniqueness on. Setting ManualBarcode and IsUnique each re-enters
                                // this method, which replaces RMADataSource again and clears
                                // LineInfo.
                                if (itemMstBaseUnitData.IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.UniqueSerialNoEnabled)))
                                {
                                    ManualBarcode = 0;
                                    IsUnique = 1;
                                }
                                else if (itemMstBaseUnitData.IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.UniqueSerialNoEnabled_Manual)))
                                {
                                    // With manual serial numbers, uniqueness follows the
                                    // DoNotAllowDuplicateBarcode option, while manual entry is on
                                    // either way.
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
                                else if (_viewModel.bvh.ValidationForBatchBarcodeTypes(itemMstBaseUnitData.IsSerialNoProduct))
                                {
                                    // Batch barcode types and every other type end with the same
                                    // values: manual entry off and uniqueness off.
                                    ManualBarcode = 0;
                                    IsUnique = 0;
                                }
                                else
                                {
                                    ManualBarcode = 0;
                                    IsUnique = 0;
                                }
                            }
                            // Description is copied from the product record itself, while HSN and
                            // UnitWeight come from the base-unit master. UnitWeight later feeds
                            // TotalWeight in the Qty branch.
                            Description = product.Description;
                            HSN = itemMstBaseUnitData.HSN;
                            UnitWeight = itemMstBaseUnitData.Weight;
                            // Stock balance is looked up only with RMA off. With RMA on, Balance
                            // keeps whatever value it had.
                            if (!LoginUserOptions.EnableRMA)
                            {
                                // When the header bin equals its EditBinId, PendingRaisedQty is
                                // added, e.g. a stored balance of 50 plus 5 shows 55. Any
                                // non-positive branch, location, bin or product id gives 0 plus
                                // that amount.
                                if (_viewModel._headerData.StorageBin.Id == _viewModel._headerData.EditBinId)
                                    Balance = GetBalanceByBranchAndLocation(_viewModel._headerData.Branch.Id, _viewModel._headerData.Location.Id, _viewModel._headerData.StorageBin.Id, Product) + pendingRaisedQty;
                                else
                                    Balance = GetBalanceByBranchAndLocation(_viewModel._headerData.Branch.Id, _viewModel._headerData.Location.Id, _viewModel._headerData.StorageBin.Id, Product);
                            }

                            //For Ratio wise Calculation set Attribute %
                            if (LoginUserOptions.EnableRatioWiseCalculations)
                            {
                                // In ratio-wise mode the product's Type attribute is copied into
                                // the row. That assignment re-enters this method only to guard
                                // against null.
                                ItemAttributesData itemAttributesData = _mph.GetMstAttributesDataByGivenId(Product.Id);
                                Type = itemAttributesData.Type;
                            }

                            //Fetching Image Path By Product Id
                            ImagePath = _mph.GetMstPhotoDataByGivenId(Product.Id);
                            // Fills the display names for group, brand, category and the rest. It
                            // reads Product.Id and Product.Group, so it must run with the product
                            // in place.
                            SetProductAttributes();
                            // Preferences choose the starting unit: the sales unit when its Id is
                            // positive, otherwise the base unit.
                            ItemPreferencesData itemPreferencesData = _mph.GetMstPreferencesDataByGivenId(Product.Id);
                            //For Setting Unit By Sales Unit
                            if (itemPreferencesData.SalesUnit.Id > 0)
                            {
                                // Assigning Unit runs the Unit branch, which resolves CF and loads
                                // MRP and Rate for that unit before control returns here.
                                Unit = itemPreferencesData.SalesUnit;
                            }
                            else
                            {
                                Unit = itemMstBaseUnitData.BaseUnit;
                            }
                            // Loads MRP and Rate from the header's price list for the chosen
                            // product and unit, as of the header date.
                            SetRateMRPAndDiscRateByChangeOfProductOrUnit();
                            // Each lookup runs only when its header flag and the row's fill flag
                            // are both true. An MRP found here replaces the price-list MRP just
                            // loaded.
                            FetchLatestMRPByAttributes();
                            FetchLatestSchemeQtyByAttributes();
                        }
                        // BaseUnit is set from the base-unit master after the unit cascade has
                        // finished.
                        BaseUnit = itemMstBaseUnitData.BaseUnit;
                    }
                    else if (propertyName.Equals("Brand"))
                    {
                        // Brand, Category, Size and PartNo2 changes re-run the MRP and
                        // scheme-quantity lookups for this row. The other attribute branches below
                        // only replace a null value with an empty record.
                        if (Brand == null) { Brand = new CommonMstData(); }
                        FetchLatestMRPByAttributes();
                        FetchLatestSchemeQtyByAttributes();
                    }
                    else if (propertyName.Equals("Category"))
                    {
                        if (Category == null) { Category = new CommonMstData(); }
                        FetchLatestMRPByAttributes();
                        FetchLatestSchemeQtyByAttributes();
                    }
                    else if (propertyName.Equals("SubCategory"))
                    {
                        if (SubCategory == null) { SubCategory = new CommonMstData(); }
                    }
                    else if (propertyName.Equals("Type"))
                    {
                        if (Type == null) { Type = new CommonMstData(); }
                    }
                    else if (propertyName.Equals("SubType"))
                    {
                        if (SubType == null) { SubType = new CommonMstData(); }
                    }
                    else if (propertyName.Equals("Style"))
                    {
                        if (Style == null) { Style = new CommonMstData(); }
                    }
                    else if (propertyName.Equals("Variant"))
                    {
                        if (Variant == null) { Variant = new CommonMstData(); }
                    }
                    else if (propertyName.Equals("Color"))
                    {
                        if (Color == null) { Color = new CommonMstData(); }
                    }
                    else if (propertyName.Equals("Size"))
                    {
                        // Size is one of the attributes that re-runs both lookups, like Brand and
                        // Category.
                        if (Size == null) { Size = new CommonMstData(); }
                        FetchLatestMRPByAttributes();
                        FetchLatestSchemeQtyByAttributes();
                    }
                    else if (propertyName == "VoucherType")
                    {
                        if (VoucherType == null) { VoucherType = new CommonMstData(); }
                    }
                    else if (propertyName.Equals("Party"))
                    {
                        if (Party == null) { Party = new CommonMstData(); }
                    }
                    else if (propertyName == "Agent")
                    {
                        if (Agent == null) { Agent = new CommonMstData(); }
                    }
                    else if (propertyName == "Transporter")
                    {
                        if (Transporter == null) { Transporter = new CommonMstData(); }
                    }
                    else if (propertyName.Equals("Unit"))
                    {
                        // A null unit becomes an empty record, whose own notification resolves CF
                        // and reloads rates. The outer call then reloads rates again at the end of
                        // this branch.
                        if (Unit == null) { Unit = new CommonMstData(); }
                        else if (Unit != null)
                        {
                            // Reads the product's base unit from master data, not the row's
                            // BaseUnit property. That lets this branch run before the Product
                            // branch sets BaseUnit.
                            MstBaseUnitData itemMstBaseUnitData = _mph.GetMstBaseUnitDataByGivenId(Product.Id);
                            if (Unit.Id == itemMstBaseUnitData.BaseUnit.Id)
                            {
                                // The selected unit is the base unit, so one selected unit equals
                                // one base unit, e.g. ConversionQty 4 gives Qty 4.
                                CF = 1M;
                            }
                            else
                            {
                                // The first alternative unit with the same Id supplies the factor.
                                // If none matches, CF keeps its previous value, and Qty is
                                // rescaled only when CF actually gets assigned.
                                List<ItemAlternativeUnitsData> _mstalternativeUnitsDatas = _mph.GetMstAlternativeUnitsDataListByGivenId(Product.Id);
                                foreach (ItemAlternativeUnitsData itemAlternativeUnitsData in _mstalternativeUnitsDatas)
                                {
                                    if (itemAlternativeUnitsData.AlternativeUnit.Id == Unit.Id)
                                    {
                                        CF = itemAlternativeUnitsData.ConversionFactor;
                                        break;
                                    }
                                }
                            }
                        }
                        // Rates are reloaded after CF is settled, so a Rate or MRP change in that
                        // lookup sees the new factor.
                        SetRateMRPAndDiscRateByChangeOfProductOrUnit();
                    }
                    else if (propertyName.Equals("CF"))
                    {
                        // Rescales quantities, e.g. ConversionQty 3 with CF 12 gives Qty 36 and
                        // QtyInBase 36. Qty goes first and its branch already writes the qtyInBase
                        // field. The QtyInBase assignment then notifies and re-derives Rate.
                        Qty = ConversionQty * CF;
                        QtyInBase = ConversionQty * CF;
                    }
                    else if (propertyName.Equals("ConversionQty"))
                    {
                        // Only Qty is assigned here. The Qty branch writes qtyInBase without a
                        // QtyInBase notification, so Rate is not re-derived on this path.
                        Qty = ConversionQty * CF;
                    }
                    else if (propertyName.Equals("QtyInBase"))
                    {
                        // Rate follows the per-unit rate, e.g. ConversionRate 120 with CF 12 gives
                        // 10. Either value at zero or below leaves Rate unchanged.
                        if (ConversionRate > decimal.Zero && CF > decimal.Zero) Rate = ConversionRate / CF;
                    }
                    else if (propertyName.Equals("Qty"))
                    {
                        // Recomputes qtyInBase from ConversionQty × CF and mirrors qty into
                        // QtyToPrint. Example: Qty 36, Rate 10, header exchange rate 1 and unit
                        // weight 0.5 give Gross 360, GrossInCC 360 and TotalWeight 18. The footer
                        // is refreshed last so it includes the new Gross.
                        qtyInBase = ConversionQty * CF;
                        QtyToPrint = qty;
                        Gross = qty * rate;
                        GrossInCC = gross * _viewModel._headerData.ExchangeRate;
                        TotalWeight = qtyInBase * unitWeight;
                        _viewModel.UpdateFooterData();
                    }
                    else if (propertyName.Equals("ConversionRate"))
                    {
                        // Rate = ConversionRate / CF, while a zero CF sets Rate to 0 instead of
                        // dividing. With RMA on and copying allowed, the purchase rate follows:
                        // ConversionRate 120 with CF 12 sets ConversionPRate 120 and PRate 10.
                        if (CF != decimal.Zero)
                        {
                            Rate = ConversionRate / CF;
                            if (LoginUserOptions.EnableRMA)
                            {
                                if (!LoginUserOptions.DoNotCopyPRateFromRate)
                                {
                                    ConversionPRate = ConversionRate;
                                    PRate = conversionPRate / CF;
                                }
                            }
                        }
                        else
                        {
                            Rate = decimal.Zero;
                        }
                    }
                    else if (propertyName.Equals("Rate"))
                    {
                        // PRate mirrors Rate only when RMA is on, copying is allowed and the menu
                        // is purchase bill or purchase return. Its assignment runs the PRate
                        // branch before Gross is updated.
                        if (LoginUserOptions.EnableRMA && !LoginUserOptions.DoNotCopyPRateFromRate
                                             && (_viewModel._menuItemId == Convert.ToInt32(MenuItemId.PURCHASE_BILL)
                                             || _viewModel._menuItemId == Convert.ToInt32(MenuItemId.PURCHASE_RETURN)))
                        {
                            PRate = rate;
                        }
                        // Example: Qty 36 and Rate 10 give Gross 360, and with a header exchange
                        // rate of 80, GrossInCC is 28800.
                        Gross = qty * rate;
                        GrossInCC = gross * _viewModel._headerData.ExchangeRate;
                        // In additional-margin mode, unless ratio-wise calculations are on, the
                        // sales rate is rebuilt from the new Rate.
                        if (LoginUserOptions.AdditionalMarginCalculationPerSalesRate
                            && !LoginUserOptions.EnableRatioWiseCalculations)
                        {
                            SetSalesRateBasedOnRate();
                        }
                        // The footer is refreshed after Gross and any sales-rate change so it sees
                        // both.
                        _viewModel.UpdateFooterData();
                    }
                    else if (propertyName == "Executive")
                    {
                        // Executive, Supplier and BaseUnit changes only replace a null value with
                        // an empty record.
                        if (Executive == null) { Executive = new CommonMstData(); }
                    }
                    else if (propertyName == "Supplier")
                    {
                        if (Supplier == null) { Supplier = new CommonMstData(); }
                    }
                    else if (propertyName == "BaseUnit")
                    {
                        if (BaseUnit == null) { BaseUnit = new CommonMstData(); }
                    }
                    else if (propertyName.Equals("ManualBarcode") || propertyName.Equals("IsUnique"))
                    {
                        //For Clearing the RMaDataSource While the IsManualBarcode/ IsUnique is Changed.
                        RMADataSource = new ObservableCollection<RMAData>();
                        // Any set of either barcode flag, even to the same value, discards the
                        // collected RMA lines and clears LineInfo. The RMADataSource setter itself
                        // raises no notification.
                        LineInfo = string.Empty;
                    }
                    else if (propertyName == "QtyIssued") { }
                    else if (propertyName == "PRate")
                    {
                        // PRate drives the sales rate unless additional-margin mode is on without
                        // ratio-wise calculations, in which case Rate drives it instead.
                        if (!LoginUserOptions.AdditionalMarginCalculationPerSalesRate
                                                || LoginUserOptions.EnableRatioWiseCalculations)
                            SetSalesRateBasedOnPRate();

                    }
                    else if (propertyName == "RatioWithoutVAT" || propertyName == "RatioWithVAT")
                    {
                        // Ratio edits recompute the sales rate and the footer only while the
                        // header's IsRatioPropertiesFill is false.
                        if (!_viewModel._headerData.IsRatioPropertiesFill)
                        {
                            if (LoginUserOptions.AdditionalMarginCalculationPerSalesRate
                                              && !LoginUserOptions.EnableRatioWiseCalculations)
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
                    else if (propertyName.Equals("ConversionSalesRate"))
                    {
                        // SalesRate = ConversionSalesRate / CF, e.g. 240 / 12 = 20. A value above
                        // a positive ConversionMRP is reset to 0, which re-enters this branch and
                        // zeroes SalesRate too.
                        if (CF != decimal.Zero)
                        {
                            SalesRate = ConversionSalesRate / CF;
                            if (ConversionMRP > decimal.Zero && ConversionSalesRate > ConversionMRP)
                                ConversionSalesRate = decimal.Zero;
                        }
                        else
                        {
                            SalesRate = decimal.Zero;
                        }
                    }
                    else if (propertyName.Equals("SalesRate"))
                    {
                        // SalesRateInCC is either a plain copy or SalesRate × the header exchange
                        // rate, e.g. 20 × 80 = 1600.
                        if (LoginUserOptions.CopySalesRateToSalesRateIncc)
                        {
                            SalesRateInCC = salesRate;
                        }
                        else
                        {
                            SalesRateInCC = salesRate * _viewModel._headerData.ExchangeRate;
                        }
                        // A sales rate above a positive MRP is zeroed unless the header's AMLTSR
                        // flag is set. The zeroing re-enters this branch, and conversionSalesRate
                        // is cleared through its field without a notification.
                        if (MRP > decimal.Zero && SalesRate > MRP && !_viewModel._headerData.AMLTSR)
                        {
                            SalesRate = decimal.Zero;
                            conversionSalesRate = decimal.Zero;
                        }
                        // Margin is back-calculated only without SMarkUp, outside
                        // additional-margin mode (or with ratio-wise on), for garments or
                        // footwear, and when not already inside a margin calculation.
                        if (!_viewModel._headerData.SMarkUp)
                        {
                            if (!LoginUserOptions.AdditionalMarginCalculationPerSalesRate
                                                || LoginUserOptions.EnableRatioWiseCalculations)
                            {
                                if ((LoginUserOptions.EnableGarments || LoginUserOptions.EnableFootwear)
                                    && !marginpercentageHit)
                                {
                                    // The guard stays set while MarginPercentage is assigned, so
                                    // its branch does not recompute SalesRate. Example: PRate 80
                                    // and SalesRate 100 give (100 − 80) / 80 × 100 = 25. A zero
                                    // PRate or a non-positive SalesRate gives 0.
                                    marginpercentageHit = true;
                                    if (PRate != decimal.Zero && SalesRate > decimal.Zero)
                                        MarginPercentage = ((salesRate - pRate) / pRate) * 100;
                                    else
                                        MarginPercentage = decimal.Zero;
                                    marginpercentageHit = false;
                                }
                            }
                        }
                        // Discount amount and net sale rate follow the new sales rate. This call
                        // also refreshes the footer.
                        SalesDiscAmountData();
                    }
                    else if (propertyName == "MarginPercentage")
                    {
                        // With additional-margin mode the sales rate is rebuilt from Rate. With
                        // SMarkUp it is priced as margin on selling price. Otherwise, for garments
                        // or footwear, it is markup on PRate. The last two paths ignore margins
                        // written while the guard is set.
                        if (LoginUserOptions.AdditionalMarginCalculationPerSalesRate
                                               && !LoginUserOptions.EnableRatioWiseCalculations)
                        {
                            SetSalesRateBasedOnRate();
                        }
                        else if (_viewModel._headerData.SMarkUp)
                        {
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
                                    // The guard is set before rounding, because assigning the
                                    // rounded MarginPercentage re-enters this branch.
                                    marginpercentageHit = true;

                                    // Rounds the margin by formatting it with the user's numeric
                                    // format for quantity decimals and parsing it back. If parsing
                                    // fails, the margin stays unrounded.
                                    string numericFormat = new VoucherDataHelper().GetUserPreferedNumericFormatString(LoginUserSession._qtyDecimalPlaces);
                                    decimal marginValue = new decimal();
                                    bool isConvertable = decimal.TryParse(marginPercentage.ToString(numericFormat), out marginValue);
                                    if (isConvertable) MarginPercentage = marginValue;

                                    if (marginPercentage != decimal.Zero)
                                    {
                                        // Markup on purchase rate, e.g. PRate 80 with margin 25
                                        // gives 80 × 25 / 100 + 80 = 100. If the result is 0
                                        // (PRate 0), the margin is cleared too, and a zero margin
                                        // clears SalesRate.
                                        SalesRate = ((pRate * marginPercentage) / 100) + pRate;
                                        if (SalesRate == decimal.Zero) MarginPercentage = decimal.Zero;
                                    }
                                    else SalesRate = decimal.Zero;

                                    // Released only after SalesRate and its own cascade, discount
                                    // update included, have finished.
                                    marginpercentageHit = false;
                                }
                            }
                        }
                    }
                    else if (propertyName.Equals("ConversionMRP"))
                    {
                        // MRP = ConversionMRP / CF, e.g. 600 / 12 = 50. A per-unit sales rate
                        // above a positive ConversionMRP is reset to 0.
                        MRP = ConversionMRP / CF;
                        if (ConversionMRP > decimal.Zero && ConversionSalesRate > ConversionMRP)
                            ConversionSalesRate = decimal.Zero;
                    }
                    else if (propertyName.Equals("MRP"))
                    {
                        // With CopyMRPToSRate on in a purchase bill, a new MRP becomes the sales
                        // rate. Afterwards any sales rate above a positive MRP is zeroed unless
                        // AMLTSR is set.
                        if (LoginUserOptions.CopyMRPToSRate && _viewModel._menuItemId.Equals(Convert.ToInt32(MenuItemId.PURCHASE_BILL)))
                        {
                            SalesRate = mrp;
                        }
                        if (MRP > decimal.Zero && SalesRate > MRP && !_viewModel._headerData.AMLTSR) SalesRate = decimal.Zero;
                    }
                    else if (propertyName.Equals("SaleDiscPercentage"))
                    {
                        // The percentage drives the amount. While the flag is set,
                        // SaleDiscPercentageData does nothing.
                        isSaleDiscPercentageHit = true;
                        SalesDiscAmountData();
                        isSaleDiscPercentageHit = false;
                    }
                    else if (propertyName.Equals("SalesDiscAmount"))
                    {
                        // The amount drives the percentage. While the flag is set,
                        // SalesDiscAmountData does nothing.
                        isSalesDiscAmountHit = true;
                        SaleDiscPercentageData();
                        isSalesDiscAmountHit = false;
                    }
                    else if (propertyName.Equals("Rack"))
                    {
                        // Rack, like the other record-valued properties, is never left null after
                        // a change.
                        if (Rack == null) { Rack = new CommonMstData(); }
                    }
                    else if (propertyName.Equals("PartNo2"))
                    {
                        FetchLatestMRPByAttributes();
                        FetchLatestSchemeQtyByAttributes();
                    }
                }
            }
        }

        /// <summary>
        /// Replaces MRP with the view model's latest MRP for this row only when the header's
        /// FetchMRP and the row's IsMRPFill are both true. The assignment runs the MRP branch,
        /// including the sales-rate cap.
        /// </summary>
        private void FetchLatestMRPByAttributes()
        {
            if (_viewModel._headerData.FetchMRP && IsMRPFill) MRP = _viewModel.FetchLatestMRPByAttributes(this);
        }

        /// <summary>
        /// Hands this row to the view model for a scheme-quantity lookup when the header's FillSR
        /// and the row's IsSchemeQtyFill are both true. Nothing is assigned here from the call.
        /// </summary>
        private void FetchLatestSchemeQtyByAttributes()
        {
            if (_viewModel._headerData.FillSR && IsSchemeQtyFill)
                _viewModel.FetchLatestSchemeQtyByAttributes(this);
        }

        /// <summary>
        /// Ratio-wise mode first sets SalesRate to PRate × RatioWithVAT (80 × 1.25 = 100). SMarkUp
        /// then overrides it as margin on selling price. Otherwise garments and footwear use markup
        /// on PRate, or back-calculate the margin from an existing sales rate when there is none.
        /// Outside these cases SalesRate is left alone.
        /// </summary>
        private void SetSalesRateBasedOnPRate()
        {
            if (LoginUserOptions.EnableRatioWiseCalculations) SalesRate = pRate * ratioWithVAT;
            if (_viewModel._headerData.SMarkUp)
            {
                // Example: PRate 80 and margin 20 give 80 × 100 / 80 = 100. A margin of 100 or
                // more would divide by zero or give a negative rate, so SalesRate is left
                // unchanged then.
                if ((100 - marginPercentage) > decimal.Zero) SalesRate = pRate * 100 / (100 - marginPercentage);
            }
            else if (LoginUserOptions.EnableGarments || LoginUserOptions.EnableFootwear)
            {
                // Markup on purchase rate, e.g. 80 with 25 gives 100. A non-positive margin falls
                // through to deriving the margin instead.
                if (marginPercentage > decimal.Zero)
                    SalesRate = ((pRate * marginPercentage) / 100) + pRate;
                else if (salesRate > decimal.Zero)
                {
                    if (PRate != decimal.Zero && SalesRate > decimal.Zero)
                    {
                        // The guard stops the MarginPercentage branch from recomputing SalesRate
                        // from the margin just derived.
                        marginpercentageHit = true;
                        MarginPercentage = ((salesRate - pRate) / pRate) * 100;
                        marginpercentageHit = false;
                    }
                }
            }
        }

        /// <summary>
        /// Additional-margin pricing from Rate, acting only when RatioWithoutVAT or
        /// MarginPercentage exceeds 0.01. Example: Rate 100, ratio 12 and margin 10 give 112, then
        /// 123.2, rounded to 123. ConversionRate 1200 gives 1344, then 1478.4, rounded to 1478.
        /// Rounding is to whole units with halves away from zero.
        /// </summary>
        private void SetSalesRateBasedOnRate()
        {
            string gereterThanValue = "0.01";
            decimal convertedValue = Convert.ToDecimal(gereterThanValue);
            // Ratios and margins at or below 0.01 count as not entered, so with both at that level
            // no rate changes.
            if (RatioWithoutVAT > convertedValue || MarginPercentage > convertedValue)
            {
                decimal totalRate = decimal.Zero;
                decimal convTotalRate = decimal.Zero;
                // The ratio adds a percentage on top of the rate, in base and selected units
                // alike.
                if (RatioWithoutVAT > convertedValue)
                {
                    totalRate = Rate + (Rate * RatioWithoutVAT / 100);
                    convTotalRate = ConversionRate + (ConversionRate * RatioWithoutVAT / 100);
                }
                else
                {
                    totalRate = Rate;
                    convTotalRate = ConversionRate;
                }
                if (MarginPercentage > convertedValue)
                {
                    SalesRate = Decimal.Round((totalRate + (totalRate * MarginPercentage / 100)), 0, MidpointRounding.AwayFromZero);
                    // ConversionSalesRate is assigned after SalesRate, and its branch resets
                    // SalesRate to ConversionSalesRate / CF when CF is non-zero. With CF 12 and
                    // 1478, SalesRate ends near 123.17, unless the MRP cap clears it.
                    ConversionSalesRate = Decimal.Round((convTotalRate + (convTotalRate * MarginPercentage / 100)), 0, MidpointRounding.AwayFromZero);
                }
                else
                {
                    // A margin at or below 0.01 falls back to a fixed 1% uplift, e.g. 112 gives
                    // 113.12, rounded to 113.
                    SalesRate = Decimal.Round((totalRate + (totalRate / 100)), 0, MidpointRounding.AwayFromZero);
                    ConversionSalesRate = Decimal.Round((convTotalRate + (convTotalRate / 100)), 0, MidpointRounding.AwayFromZero);
                }
            }
        }

        /// <summary>
        /// Prices from a margin on selling price. Example: PRate 80 and margin 20 give 80 × 100 /
        /// 80 = 100. A zero margin clears SalesRate, and a margin of 100 or more leaves it
        /// unchanged. The guard is held throughout so the nested MarginPercentage and SalesRate
        /// notifications do not recompute each other.
        /// </summary>
        private void MarginPercentageCalculationsForSMarkUp()
        {
            marginpercentageHit = true;
            string numericFormat = new VoucherDataHelper().GetUserPreferedNumericFormatString(LoginUserSession._qtyDecimalPlaces);
            decimal marginValue = new decimal();
            // The same format-and-parse rounding as the markup path, with the margin kept
            // unrounded if parsing fails.
            bool isConvertable = decimal.TryParse(marginPercentage.ToString(numericFormat), out marginValue);
            if (isConvertable) MarginPercentage = marginValue;

            if (marginPercentage != decimal.Zero)
            {
                if ((100 - marginPercentage) > decimal.Zero) SalesRate = pRate * 100 / (100 - marginPercentage);
            }
            else SalesRate = decimal.Zero;

            marginpercentageHit = false;
        }

        /// <summary>
        /// Copies attribute names for display. The group comes from the product record itself and
        /// the rest from the attributes master for Product.Id.
        /// </summary>
        private void SetProductAttributes()
        {
            ItemAttributesData itemAttributesData = _mph.GetMstAttributesDataByGivenId(Product.Id);
            ProductGroup = product.Group.Name;
            ProductBrand = itemAttributesData.Brand.Name;
            ProductCategory = itemAttributesData.Category.Name;
            ProductSubCategory = itemAttributesData.SubCategory.Name;
            ProductType = itemAttributesData.Type.Name;
            ProductSubType = itemAttributesData.SubType.Name;
            ProductStyle = itemAttributesData.Style.Name;
            ProductVariant = itemAttributesData.Variant.Name;
        }

        /// <summary>
        /// Stock on hand for a product at one branch, location and storage bin. Any non-positive id
        /// gives 0, as does a missing or empty balance list or no matching entry. When several
        /// entries match, the first in list order wins.
        /// </summary>
        public decimal GetBalanceByBranchAndLocation(long branchId, long locationId, long storageBinId, CommonMstData givenProduct)
        {
            if (givenProduct.Id > 0 && storageBinId > 0 && branchId > 0 && locationId > 0)
            {
                List<ItemBalanceData> balanceList = _mph.GetProductMstBalanceDataByGivenId(givenProduct.Id);
                if (balanceList != null && balanceList.Count > 0)
                {
                    // All three ids must match the same entry, so a balance held in another bin of
                    // the same location is not counted.
                    List<ItemBalanceData> filteredList = balanceList.Where(x => x.BranchId.Equals(branchId)
                                                               && x.LocationId.Equals(locationId)
                                                               && x.StorageBinId.Equals(storageBinId)).ToList();
                    if (filteredList != null && filteredList.Count > 0)
                    {
                        return filteredList[0].Balance;
                    }
                }
                else return decimal.Zero;
            }
            return decimal.Zero;
        }

        /// <summary>
        /// Loads MRP and Rate from the header price list for the current product and unit. Rates
        /// are sorted newest first, then filtered to those effective on or before the header date
        /// with the same price list and unit, and the first left wins. Of entries effective in an
        /// earlier and a later month, both before the date, the later one is used.
        /// </summary>
        public void SetRateMRPAndDiscRateByChangeOfProductOrUnit()
        {
            // The local date shadows the row's own date field, so the header date decides which
            // rates apply.
            DateTime date = _viewModel._headerData.Date;
            long priceListId = _viewModel._headerData.PriceList.Id;
            if (priceListId > 0)
            {
                List<ItemRatesData> _mstRateList = new List<ItemRatesData>();
                _mstRateList = _mph.GetMstRatesDataByGivenId(Product.Id);
                if (_mstRateList.Count > 0)
                {
                    // The ordering is stable, so entries sharing an effective date keep their
                    // master-list order and the first of them is taken.
                    IEnumerable<ItemRatesData> _sortedList = _mstRateList.OrderByDescending((ItemRatesData rd) => rd.EffectiveFrom)
                        .Where((ItemRatesData rd) => rd.EffectiveFrom <= date)
                        .Where((ItemRatesData rd) => rd.PriceList.Id.Equals(priceListId))
                        .Where((ItemRatesData rd) => rd.Unit.Id.Equals(Unit.Id));

                    List<ItemRatesData> _finalizedRateList = _sortedList.ToList();

                    if (_finalizedRateList.Count > 0)
                    {
                        // MRP is set before Rate, and each assignment runs its branch, so the Rate
                        // branch recomputes Gross and the footer with the new rate.
                        MRP = _finalizedRateList[0].MRP;
                        Rate = _finalizedRateList[0].Rate;
                    }
                    else
                    {
                        // With rates on file but none matching, every price is zeroed,
                        // ConversionSalesRate included.
                        MRP = decimal.Zero;
                        Rate = decimal.Zero;
                        ConversionMRP = decimal.Zero;
                        ConversionRate = decimal.Zero;
                        ConversionPRate = decimal.Zero;
                        ConversionSalesRate = decimal.Zero;
                    }
                }
                else
                {
                    // With no rates on file or no price list, MRP, Rate and the per-unit MRP, rate
                    // and purchase rate are zeroed, but ConversionSalesRate is kept.
                    MRP = decimal.Zero;
                    Rate = decimal.Zero;
                    ConversionMRP = decimal.Zero;
                    ConversionRate = decimal.Zero;
                    ConversionPRate = decimal.Zero;
                }
            }
            else
            {
                MRP = decimal.Zero;
                Rate = decimal.Zero;
                ConversionMRP = decimal.Zero;
                ConversionRate = decimal.Zero;
                ConversionPRate = decimal.Zero;
            }
        }

        /// <summary>
        /// With RMA on and a barcode type the view model's barcode helper accepts, a barcode-level
        /// lookup supplies the balance. It is given this row's line info, rates, expiry
        /// (yyyy-MM-dd), margin, discount, colour, size, rack and style number. Otherwise the
        /// branch, location and bin balance is used.
        /// </summary>
        public decimal GetBarcodeProductBalanceByBranchAndLocation(long branchId, long locationId, long storageBinId, CommonMstData givenProduct)
        {
            if (LoginUserOptions.EnableRMA)
            {
                if (_viewModel.bvh.ValidationForAllBarcodeTypes(IsSerialNoProduct))
                {
                    return _mph.GetBarcodeProductMstBalanceDataByGivenId(givenProduct.Id, storageBinId, LineInfo, PRate, SalesRate, MRP, ExpiryDate.ToString("yyyy-MM-dd"), MarginPercentage, SaleDiscPercentage, Color.Id, Size.Id, Rack.Id, StyleNo, 0);
                }
                else return GetBalanceByBranchAndLocation(branchId, locationId, storageBinId, givenProduct);
            }
            else return GetBalanceByBranchAndLocation(branchId, locationId, storageBinId, givenProduct);
        }

        /// <summary>
        /// Derives the discount amount and net sale rate from the percentage. Example: SalesRate
        /// 200 at 10% ends with SalesDiscAmount 20 and NetSaleRate 180. A non-positive percentage
        /// or rate zeroes both, and the whole call is skipped while an amount edit is running.
        /// </summary>
        public void SalesDiscAmountData()
        {
            if (!isSalesDiscAmountHit)
            {
                // Set before assigning SalesDiscAmount, so that notification cannot recompute the
                // percentage.
                isSaleDiscPercentageHit = true;
                if (saleDiscPercentage > decimal.Zero && salesRate > decimal.Zero)
                {
                    SalesDiscAmount = salesRate - Math.Round(salesRate * saleDiscPercentage / 100, 2);
                    SalesDiscAmount = salesRate * saleDiscPercentage / 100;
                    NetSaleRate = salesRate - salesDiscAmount;
                }
                else
                {
                    SalesDiscAmount = decimal.Zero;
                    NetSaleRate = decimal.Zero;
                }
                // The footer is refreshed on both outcomes, before the flag is released.
                _viewModel.UpdateFooterData();
                isSaleDiscPercentageHit = false;
            }
        }

        /// <summary>
        /// The reverse of SalesDiscAmountData: percentage = amount / SalesRate × 100, e.g. 30 on
        /// 200 gives 15% and NetSaleRate 170. A non-positive amount or rate zeroes both. The call
        /// does nothing while a percentage edit is running.
        /// </summary>
        public void SaleDiscPercentageData()
        {
            if (!isSaleDiscPercentageHit)
            {
                // Held while SaleDiscPercentage is assigned, so its branch does not recompute the
                // amount.
                isSalesDiscAmountHit = true;
                if (salesDiscAmount > decimal.Zero && salesRate > decimal.Zero)
                {
                    SaleDiscPercentage = (salesDiscAmount / salesRate) * 100;
                    NetSaleRate = salesRate - salesDiscAmount;
                }
                else
                {
                    SaleDiscPercentage = decimal.Zero;
                    NetSaleRate = decimal.Zero;
                }
                _viewModel.UpdateFooterData();
                isSalesDiscAmountHit = false;
            }
        }

        /// <summary>
        /// MRP in the selected unit; its branch divides by CF to update MRP.
        /// </summary>
        public decimal ConversionMRP
        {
            get { return conversionMRP; }
            set
            {
                conversionMRP = value;
                FirePropertyChanges("ConversionMRP");
            }
        }
        /// <summary>
        /// Purchase rate in the selected unit. It is written by the ConversionRate branch and the
        /// price-list reset, and no branch reacts to it.
        /// </summary>
        public decimal ConversionPRate
        {
            get { return conversionPRate; }
            set
            {
                conversionPRate = value;
                FirePropertyChanges("ConversionPRate");
            }
        }
        public decimal ConversionSalesRate
        {
            get { return conversionSalesRate; }
            set
            {
                conversionSalesRate = value;
                FirePropertyChanges("ConversionSalesRate");
            }
        }
        /// <summary>
        /// Rate in the selected unit; its branch sets Rate = ConversionRate / CF.
        /// </summary>
        public decimal ConversionRate
        {
            get { return conversionRate; }
            set
            {
                conversionRate = value;
                FirePropertyChanges("ConversionRate");
            }
        }
        /// <summary>
        /// Quantity in the selected unit. Changing it or CF makes Qty = ConversionQty × CF.
        /// </summary>
        public decimal ConversionQty
        {
            get { return conversionQty; }
            set
            {
                conversionQty = value;
                FirePropertyChanges("ConversionQty");
            }
        }
        /// <summary>
        /// Notifies but starts no recalculation. Turning it off only gates future scheme-quantity
        /// lookups.
        /// </summary>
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
        /// <summary>
        /// Gate for FetchLatestMRPByAttributes. Its setter raises no notification.
        /// </summary>
        public bool IsMRPFill
        {
            get { return isMRPFill; }
            set { isMRPFill = value; }
        }

        /// <summary>
        /// Reset to Qty on each Qty change, so another value set here lasts only until the next
        /// quantity edit.
        /// </summary>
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
        public string HSN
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

        /// <summary>
        /// The percentage means margin on selling price with SMarkUp, markup on PRate for garments
        /// and footwear, and extra margin on Rate in additional-margin mode.
        /// </summary>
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
        /// Discount percentage. Each set, even to the same value, recomputes SalesDiscAmount and
        /// NetSaleRate unless an amount edit is running.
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

        /// <summary>
        /// Read only in the Product branch. Changing it later does not refresh Balance.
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

        public long CurrencyId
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
        /// Assigning a product runs the largest cascade: barcode mode, balance, attributes, image,
        /// unit, CF, rates, MRP and scheme quantity.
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
        /// Setting the unit resolves CF and reloads price-list rates. A CF change then rescales Qty
        /// and QtyInBase.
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

        public string ProductGroup
        {
            get { return productGroup; }
            set
            {
                productGroup = value;
                FirePropertyChanges("ProductGroup");
            }
        }

        public string ProductBrand
        {
            get { return productBrand; }
            set
            {
                productBrand = value;
                FirePropertyChanges("ProductBrand");
            }
        }

        public string ProductCategory
        {
            get { return productCategory; }
            set
            {
                productCategory = value;
                FirePropertyChanges("ProductCategory");
            }
        }

        public string ProductSubCategory
        {
            get { return productSubCategory; }
            set
            {
                productSubCategory = value;
                FirePropertyChanges("ProductSubCategory");
            }
        }

        public string ProductType
        {
            get { return productType; }
            set
            {
                productType = value;
                FirePropertyChanges("ProductType");
            }
        }

        public string ProductSubType
        {
            get { return productSubType; }
            set
            {
                productSubType = value;
                FirePropertyChanges("ProductSubType");
            }
        }

        public string ProductStyle
        {
            get { return productStyle; }
            set
            {
                productStyle = value;
                FirePropertyChanges("ProductStyle");
            }
        }

        public string ProductVariant
        {
            get { return productVariant; }
            set
            {
                productVariant = value;
                FirePropertyChanges("ProductVariant");
            }
        }

        public string BarcodeNumber
        {
            get { return barcodeNumber; }
            set
            {
                barcodeNumber = value;
                FirePropertyChanges("BarcodeNumber");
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

        /// <summary>
        /// Factor from the selected unit to the base unit, 0 until a unit is resolved. It divides
        /// the per-unit rate, sales rate and MRP, and multiplies ConversionQty.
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
        /// Usually derived from ConversionQty × CF. A direct set still recomputes Gross, weight,
        /// print quantity and the footer.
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

        /// <summary>
        /// Its branch re-derives Rate from ConversionRate when both that and CF are positive.
        /// </summary>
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
        /// Any set, even to the same value, discards the collected RMA lines and clears LineInfo.
        /// IsUnique behaves the same.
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
        /// Base-unit rate. A change recomputes Gross and the footer, may copy into PRate in
        /// purchase menus with RMA, and may rebuild SalesRate in additional-margin mode.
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
        /// Purchase rate per base unit. A change may rebuild SalesRate through
        /// SetSalesRateBasedOnPRate.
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
        /// When positive, it caps SalesRate unless the header's AMLTSR flag is set; a higher sales
        /// rate is reset to 0.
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
        /// Each set, even to the same value, reruns SalesRateInCC, the MRP cap, the margin
        /// back-calculation and the discount update.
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
        /// Gross = Qty × Rate, written by the Qty and Rate branches.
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

        /// <summary>
        /// The string properties below format this date but raise no notification of their own when
        /// it changes.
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
        /// <summary>
        /// Gives the same yyyy-MM-dd text as ExpiryDateAsString.
        /// </summary>
        public string ExpiryDateAsyyyyMMdd
        {
            get { return expiryDate.ToString("yyyy-MM-dd"); }
        }

        /// <summary>
        /// A separate text value, neither derived from nor kept in step with ExpiryDate.
        /// </summary>
        public string ExpiryDateString
        {
            get { return expiryDateString; }
            set
            {
                expiryDateString = value;
                FirePropertyChanges("ExpiryDateString");
            }
        }

        /// <summary>
        /// The Product branch writes the field directly, so this notification fires only when the
        /// property is set from outside.
        /// </summary>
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
        /// Read by GetBarcodeProductBalanceByBranchAndLocation to decide between the barcode-level
        /// and location balance.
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

        public bool IsBarcodeEditable
        {
            get { return isBarcodeEditable; }
            set
            {
                isBarcodeEditable = value;
                FirePropertyChanges("IsBarcodeEditable");
            }
        }

        /// <summary>
        /// Starts at 1, and its branch in FirePropertyChanges does nothing.
        /// </summary>
        public decimal QtyIssued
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
        public string Narration1
        {
            get { return narration1; }
            set
            {
                narration1 = value;
                FirePropertyChanges("Narration1");
            }
        }
        public string Narration4
        {
            get { return narration4; }
            set
            {
                narration4 = value;
                FirePropertyChanges("Narration4");
            }
        }
        public string Narration5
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

        /// <summary>
        /// Its setter raises no notification. The collection is cleared in place on product change
        /// and replaced on barcode flag changes.
        /// </summary>
        public ObservableCollection<RMAData> RMADataSource
        {
            get { return rmaDataSource; }
            set
            {
                rmaDataSource = value;
            }
        }


        /// <summary>
        /// Date as yyyy-MM-dd text. Date defaults to the row's creation time.
        /// </summary>
        public string DateAsString
        {
            get { return date.ToString("yyyy-MM-dd"); }
        }
        public string RefBillDateAsString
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
        public string Remarks
        {
            get { return remarks; }
            set
            {
                remarks = value;
                FirePropertyChanges("Remarks");
            }
        }
        public string Driver
        {
            get { return driver; }
            set
            {
                driver = value;
                FirePropertyChanges("Driver");
            }
        }
        public string Vehicle
        {
            get { return vehicle; }
            set
            {
                vehicle = value;
                FirePropertyChanges("Vehicle");
            }
        }
        public string Waybill
        {
            get { return waybill; }
            set
            {
                waybill = value;
                FirePropertyChanges("Waybill");
            }
        }
        public string Broker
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
        public string LRNo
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
        public string RefBillNo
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
        /// <summary>
        /// Per base unit. Changing it does not recompute TotalWeight until Qty changes.
        /// </summary>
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
        /// A plain auto-property without change notification.
        /// </summary>
        public int RNo { get; set; }

        /// <summary>
        /// Row-level bin. The balance lookup in the Product branch uses the header's StorageBin
        /// instead.
        /// </summary>
        public CommonMstData StorageBin
        {
            get { return storageBin; }
            set
            {
                storageBin = value;
                FirePropertyChanges("StorageBin");
            }
        }

        public string Description
        {
            get { return description; }
            set
            {
                description = value;
                FirePropertyChanges("Description");
            }
        }

        /// <summary>
        /// Set in the Product branch only when RMA is off.
        /// </summary>
        public decimal Balance
        {
            get { return balance; }
            set
            {
                balance = value;
                FirePropertyChanges("Balance");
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
        /// <summary>
        /// Cleared whenever a barcode flag is set, and passed to the barcode-level balance lookup.
        /// </summary>
        public string LineInfo
        {
            get { return lineInfo; }
            set
            {
                lineInfo = value;
                FirePropertyChanges("LineInfo");
            }
        }

        /// <summary>
        /// Filled on product change from the photo master for Product.Id.
        /// </summary>
        public string ImagePath
        {
            get { return imagePath; }
            set
            {
                imagePath = value;
                FirePropertyChanges("ImagePath");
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

        public string StyleNo
        {
            get { return styleNo; }
            set
            {
                styleNo = value;
                FirePropertyChanges("StyleNo");
            }
        }

        /// <summary>
        /// A null value is replaced with an empty record, and Rack.Id is passed to the
        /// barcode-level balance lookup.
        /// </summary>
        public CommonMstData Rack
        {
            get { return rack; }
            set
            {
                rack = value;
                FirePropertyChanges("Rack");
            }
        }
    }

}
