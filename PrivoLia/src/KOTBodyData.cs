/*
 * Holds one item line's product, unit, quantity, pricing, discount, tax and table fields, and
 * keeps its derived amounts up to date as each one is set. Every property setter calls
 * FirePropertyChanged, which raises PropertyChanged and then runs a branch chosen by the property
 * name. Those branches assign further properties, so one edit cascades, for example Qty to Gross
 * to Disc to AddlDisc to GrossMinusDisc to the tax rates to CalcAssVal to Net and the view model's
 * footer. Choosing a product loads its unit, conversion factor, dated rate, attributes and dated
 * tax rates through MasterPropertiesHelper and the session tax rate list. The owning KOTViewModel
 * is shared state: branches read its header and summary flags, write summary totals, and in
 * summary mode copy discounts onto matching lines of its body collection.
 */
using TalleTor.Constants;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace PrivoLia
{
    /// <summary>
    /// Each instance is one line of the view model's body collection. It takes that view model at
    /// construction because most recalculation branches read its header, its summary and the
    /// sibling lines.
    /// </summary>
    public class KOTBodyData : INotifyPropertyChanged
    {
        #region --Fields--
        /// <summary>
        /// Backing fields for the string properties start as empty strings, so reads made before a
        /// product is chosen return empty rather than null.
        /// </summary>
        string errorLabel = string.Empty, toolTip = string.Empty,
            productGroup = string.Empty, productBrand = string.Empty, 
            productCategory = string.Empty, productSubCategory = string.Empty,
            productType = string.Empty, productSubType = string.Empty,
            productStyle = string.Empty, productVariant = string.Empty;
        /// <summary>
        /// Quantity and pricing backing fields. Handlers often read these fields directly (cf,
        /// rate, nlc) instead of the properties; that gives the same value but fires no
        /// recalculation.
        /// </summary>
        decimal qty = 0, cf = 0, qtyInBase = 0, rate = 0, originalRate = 0, gross = 0, vatRate = 0, vat = 0, net = 0;
        string lineInfo = string.Empty, kotNo = string.Empty;
        /// <summary>
        /// In the cancel branch, CancelQty is checked against PendingQty, and CancelQtyInBase is
        /// CancelQty multiplied by cf.
        /// </summary>
        decimal kotQty = 0, pendingQty = 0, cancelQty = 0, cancelQtyInBase = 0;
        /// <summary>
        /// reason starts as an empty object here, and the constructor creates product and unit.
        /// Every reference property therefore begins non-null, so Id reads in the handlers have an
        /// object to read on a fresh line.
        /// </summary>
        CommonMstData reason = new CommonMstData(), product, unit;
        decimal billValue = 0;
        string billNo = string.Empty;
        decimal totalAmount = 0, serviceChargeRate = 0, serviceCharges = 0, totalTaxes = 0;
        /// <summary>
        /// Plain public field: writing it raises no PropertyChanged and triggers no recalculation.
        /// </summary>
        public long ServiceTransId = 0;
        int byCard = 0;
        decimal rowWiseServiceCharges = 0;
        long itemTransId = 0, itemPendingId = 0;
        int itemRNo = 0;
        CommonMstData personNo = new CommonMstData();
        string voucherSeries = string.Empty;
        int voucherNo = 0;
        decimal cessRate = 0, cess = 0;
        /// <summary>
        /// SetTaxRates sets this from the matched session tax rate and resets it to 0 when the
        /// chosen tax row has no session entry. It is a public field, so writes raise nothing.
        /// </summary>
        public Int32 taxTypeId = 0;
        string hSN = string.Empty;
        decimal calcAssVal = 0;
        /// <summary>
        /// When true and FromComplimentary is false, edits to DiscRate, Disc, AddlDiscRate and
        /// AddlDisc are copied onto the view model's lines with the same product. For DiscRate and
        /// Disc the unit must match as well.
        /// </summary>
        public bool isSummary = false;
        long isSerialNoProduct = 0;
        decimal nlc = 0, nlcAmount = 0;
        int select = 0, isComplimentary = 0;
        bool fromComplimentary = false;
        /// <summary>
        /// addlDiscBase is the amount the additional discount rate applies to. The Disc branch sets
        /// it to Gross minus Disc, so the additional discount is taken after the first one.
        /// </summary>
        decimal  addlDisc = 0, addlDiscRate = 0, totalDisc = 0, addlDiscBase = 0;
        int mTSelect = 0, sTSelect = 0;
        PartyMstData mTableNo = new PartyMstData(), tableNo = new PartyMstData();
        CommonMstData mTSplit = new CommonMstData(),split = new CommonMstData(), costCentre = new CommonMstData();
        string groupWiseProduct = string.Empty, groupTotal = string.Empty, groupWiseQtyStr = string.Empty;
        public bool IsMergeTable = false;
        /// <summary>
        /// Owning view model. Recalculation branches read its _headerData, _summaryData,
        /// _menuItemId and _bodyDataSource, and call UpdateFooterData.
        /// </summary>
        KOTViewModel _viewModel = null;
        /// <summary>
        /// Lookup helper for product master data (preferences, base and alternative units, rates,
        /// taxes, attributes). The constructor creates one per line.
        /// </summary>
        MasterPropertiesHelper _mph = null;
        long billId = 0, pendingId = 0;
        /// <summary>
        /// Amount and tax backing fields. The CalcAssVal branch of FirePropertyChanged derives
        /// AssVal and Net from these.
        /// </summary>
        decimal roundoff = 0, discRate = 0, disc = 0, grossMinusDisc = 0, assVal = 0, stRate = 0, st = 0, edCessRate = 0,
                edCess = 0, shEdCessRate = 0, shEdCess = 0, totalST = 0, collectionAssVal = 0, incRate = 0;
        #endregion

        #region --Constructors--
        /// <summary>
        /// Stores the view model and gives product and unit empty objects. No recalculation runs
        /// here because the fields are assigned directly, not through the setters.
        /// </summary>
        public KOTBodyData(KOTViewModel viewModel)
        {
            _viewModel = viewModel;
            product = new CommonMstData { };
            unit = new CommonMstData { };
            _mph = new MasterPropertiesHelper();
        }
        #endregion

        #region --Events--
        /// <summary>
        /// Starting with an empty delegate means the null check in FirePropertyChanged passes even
        /// with no subscribers. The recalculation branches therefore run for lines nobody is bound
        /// to.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };
        #endregion

        #region --Properties--
        /// <summary>
        /// Like every property below, the setter assigns without comparing to the old value and
        /// then calls FirePropertyChanged. Assigning an unchanged value still re-runs that
        /// property's recalculation branch.
        /// </summary>
        public CommonMstData CostCentre
        {
            get { return costCentre; }
            set
            {
                costCentre = value;
                FirePropertyChanged("CostCentre");
            }
        }
        public PartyMstData TableNo
        {
            get { return tableNo; }
            set
            {
                tableNo = value;
                FirePropertyChanged("TableNo");
            }
        }
        public CommonMstData Split
        {
            get { return split; }
            set
            {
                split = value;
                FirePropertyChanged("Split");
            }
        }
        public CommonMstData MTSplit
        {
            get { return mTSplit; }
            set
            {
                mTSplit = value;
                FirePropertyChanged("MTSplit");
            }
        }
        public PartyMstData MTableNo
        {
            get { return mTableNo; }
            set
            {
                mTableNo = value;
                FirePropertyChanged("MTableNo");
            }
        }
        public Int32 STSelect
        {
            get { return sTSelect; }
            set
            {
                sTSelect = value;
                FirePropertyChanged("STSelect");
            }
        }
        public Int32 MTSelect
        {
            get { return mTSelect; }
            set
            {
                mTSelect = value;
                FirePropertyChanged("MTSelect");
            }
        }
        /// <summary>
        /// The Disc branch sets this to Gross minus Disc. Setting it directly raises a change but
        /// recomputes nothing until Disc or AddlDiscRate next changes.
        /// </summary>
        public decimal AddlDiscBase
        {
            get { return addlDiscBase; }
            set
            {
                addlDiscBase = value;
                FirePropertyChanged("AddlDiscBase");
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
        /// Sum of Disc and AddlDisc, written by the Qty/Rate, Disc and AddlDisc branches. It has no
        /// branch of its own, so the code that sets it also refreshes GrossMinusDisc.
        /// </summary>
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
        /// While true, discount edits on this line stay on this line, even in summary mode.
        /// </summary>
        public bool FromComplimentary
        {
            get { return fromComplimentary; }
            set
            {
                fromComplimentary = value;
                FirePropertyChanged("FromComplimentary");
            }
        }
        public int IsComplimentary
        {
            get { return isComplimentary; }
            set
            {
                isComplimentary = value;
                FirePropertyChanged("IsComplimentary");
            }
        }
        public Int32 Select
        {
            get { return select; }
            set
            {
                select = value;
                FirePropertyChanged("Select");
            }
        }
        /// <summary>
        /// Qty times NLC, or CancelQty times NLC on the cancel menu. The NLC and CancelQty branches
        /// also total it across all lines into the summary.
        /// </summary>
        public decimal NLCAmount
        {
            get { return nlcAmount; }
            set
            {
                nlcAmount = value;
                FirePropertyChanged("NLCAmount");
            }
        }
        public decimal NLC
        {
            get { return nlc; }
            set
            {
                nlc = value;
                FirePropertyChanged("NLC");
            }
        }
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
        /// Rounded assessable value. Assigning it, even with the same number, runs the full tax and
        /// Net computation and a footer refresh.
        /// </summary>
        public decimal CalcAssVal
        {
            get { return calcAssVal; }
            set
            {
                calcAssVal = value;
                FirePropertyChanged("CalcAssVal");
            }
        }
        public string HSN
        {
            get { return hSN; }
            set
            {
                hSN = value;
                FirePropertyChanged("HSN");
            }
        }
        public decimal CessRate
        {
            get { return cessRate; }
            set
            {
                cessRate = value;
                FirePropertyChanged("CessRate");
            }
        }
        public decimal Cess
        {
            get { return cess; }
            set
            {
                cess = value;
                FirePropertyChanged("Cess");
            }
        }
        public int ItemRNo
        {
            get { return itemRNo; }
            set
            {
                itemRNo = value;
                FirePropertyChanged("ItemRNo");
            }
        }
        public long ItemPendingId
        {
            get { return itemPendingId; }
            set
            {
                itemPendingId = value;
                FirePropertyChanged("ItemPendingId");
            }
        }
        public long ItemTransId
        {
            get { return itemTransId; }
            set
            {
                itemTransId = value;
                FirePropertyChanged("ItemTransId");
            }
        }
        public int ByCard
        {
            get { return byCard; }
            set
            {
                byCard = value;
                FirePropertyChanged("ByCard");
            }
        }
        public decimal TotalTaxes
        {
            get { return totalTaxes; }
            set
            {
                totalTaxes = value;
                FirePropertyChanged("TotalTaxes");
            }
        }
        public decimal ServiceChargeRate
        {
            get { return serviceChargeRate; }
            set
            {
                serviceChargeRate = value;
                FirePropertyChanged("ServiceChargeRate");
            }
        }
        public decimal ServiceCharges
        {
            get { return serviceCharges; }
            set
            {
                serviceCharges = value;
                FirePropertyChanged("ServiceCharges");
            }
        }
        public decimal RowWiseServiceCharges
        {
            get { return rowWiseServiceCharges; }
            set
            {
                rowWiseServiceCharges = value;
                FirePropertyChanged("RowWiseServiceCharges");
            }
        }
        public decimal TotalAmount
        {
            get { return totalAmount; }
            set
            {
                totalAmount = value;
                FirePropertyChanged("TotalAmount");
            }
        }
        public string BillNo
        {
            get { return billNo; }
            set
            {
                billNo = value;
                FirePropertyChanged("BillNo");
            }
        }
        public decimal BillValue
        {
            get { return billValue; }
            set
            {
                billValue = value;
                FirePropertyChanged("BillValue");
            }
        }
        public long BillId
        {
            get { return billId; }
            set
            {
                billId = value;
                FirePropertyChanged("BillId");
            }
        }
        public decimal Roundoff
        {
            get { return roundoff; }
            set
            {
                roundoff = value;
                FirePropertyChanged("Roundoff");
            }
        }
        public long PendingId
        {
            get { return pendingId; }
            set
            {
                pendingId = value;
                FirePropertyChanged("PendingId");
            }
        }
        public string KOTNo
        {
            get { return kotNo; }
            set
            {
                kotNo = value;
                FirePropertyChanged("KOTNo");
            }
        }
        public CommonMstData Reason
        {
            get { return reason; }
            set
            {
                reason = value;
                FirePropertyChanged("Reason");
            }
        }
        public decimal KOTQty
        {
            get { return kotQty; }
            set
            {
                kotQty = value;
                FirePropertyChanged("KOTQty");
            }
        }
        public decimal PendingQty
        {
            get { return pendingQty; }
            set
            {
                pendingQty = value;
                FirePropertyChanged("PendingQty");
            }
        }
        /// <summary>
        /// Acted on only when the view model's menu is KOTCancel. A value above PendingQty is reset
        /// to 0.
        /// </summary>
        public decimal CancelQty
        {
            get { return cancelQty; }
            set
            {
                cancelQty = value;
                FirePropertyChanged("CancelQty");
            }
        }
        public decimal CancelQtyInBase
        {
            get { return cancelQtyInBase; }
            set
            {
                cancelQtyInBase = value;
                FirePropertyChanged("CancelQtyInBase");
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
        /// <summary>
        /// Assigning a product with a positive Id loads its unit, rate, attributes and taxes.
        /// Assigning null is replaced by an empty object.
        /// </summary>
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
        /// Assigning a unit recomputes CF and, when a product is set, reloads the rate for that
        /// unit.
        /// </summary>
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
        /// Outside the KOTCancel menu, a change recomputes Gross, QtyInBase, NLCAmount and the
        /// discounts. Through Gross it then reruns the whole tax chain.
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
        /// <summary>
        /// Factor from the selected unit to the base unit: 1 for the base unit, otherwise the
        /// matching alternative unit's factor.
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
        /// <summary>
        /// Qty times CF. For example, 3 of an alternative unit with CF 12 gives 36.
        /// </summary>
        public decimal QtyInBase
        {
            get { return qtyInBase; }
            set
            {
                qtyInBase = value;
                FirePropertyChanged("QtyInBase");
            }
        }
        /// <summary>
        /// Changed by SetRateByChangeOfProductOrUnit whenever the product or unit changes. Outside
        /// the cancel menu a change recomputes Gross.
        /// </summary>
        public decimal Rate
        {
            get { return rate; }
            set
            {
                rate = value;
                FirePropertyChanged("Rate");
            }
        }
        public decimal OriginalRate
        {
            get { return originalRate; }
            set
            {
                originalRate = value;
                FirePropertyChanged("OriginalRate");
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
        public decimal Net
        {
            get { return net; }
            set
            {
                net = value;
                FirePropertyChanged("Net");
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
        /// <summary>
        /// Percent of Gross. The DiscRate branch turns it into Disc rounded to two places.
        /// </summary>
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
        /// Discount amount. A change rebuilds AddlDiscBase, AddlDisc, TotalDisc and GrossMinusDisc,
        /// then the taxes.
        /// </summary>
        public decimal Disc
        {
            get { return disc; }
            set
            {
                disc = value;
                FirePropertyChanged("Disc");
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
        /// <summary>
        /// ST plus EdCess plus SHEdCess. It is kept up to date only when Ghana tax calculations are
        /// off.
        /// </summary>
        public decimal TotalST
        {
            get { return totalST; }
            set
            {
                totalST = value;
                FirePropertyChanged("TotalST");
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
        /// <summary>
        /// Gross less TotalDisc. A change reloads the tax rates and, with Ghana calculations on,
        /// recomputes the levies.
        /// </summary>
        public decimal GrossMinusDisc
        {
            get { return grossMinusDisc; }
            set
            {
                grossMinusDisc = value;
                FirePropertyChanged("GrossMinusDisc");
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
        /// <summary>
        /// Assigning it recomputes Net as a whole number that includes Roundoff.
        /// </summary>
        public decimal CollectionAssVal
        {
            get { return collectionAssVal; }
            set
            {
                collectionAssVal = value;
                FirePropertyChanged("CollectionAssVal");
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
        public string ProductBrand
        {
            get { return productBrand; }
            set
            {
                productBrand = value;
                FirePropertyChanged("ProductBrand");
            }
        }
        public string ProductCategory
        {
            get { return productCategory; }
            set
            {
                productCategory = value;
                FirePropertyChanged("ProductCategory");
            }
        }
        public string ProductSubCategory
        {
            get { return productSubCategory; }
            set
            {
                productSubCategory = value;
                FirePropertyChanged("ProductSubCategory");
            }
        }
        public string ProductType
        {
            get { return productType; }
            set
            {
                productType = value;
                FirePropertyChanged("ProductType");
            }
        }
        public string ProductSubType
        {
            get { return productSubType; }
            set
            {
                productSubType = value;
                FirePropertyChanged("ProductSubType");
            }
        }
        public string ProductStyle
        {
            get { return productStyle; }
            set
            {
                productStyle = value;
                FirePropertyChanged("ProductStyle");
            }
        }
        public string ProductVariant
        {
            get { return productVariant; }
            set
            {
                productVariant = value;
                FirePropertyChanged("ProductVariant");
            }
        }
        public CommonMstData PersonNo
        {
            get { return personNo; }
            set
            {
                personNo = value;
                FirePropertyChanged("PersonNo");
            }
        }
        public string VoucherSeries
        {
            get { return voucherSeries; }
            set
            {
                voucherSeries = value;
                FirePropertyChanged("VoucherSeries");
            }
        }
        public int VoucherNo
        {
            get { return voucherNo; }
            set
            {
                voucherNo = value;
                FirePropertyChanged("VoucherNo");
            }
        }
        public decimal IncRate
        {
            get { return incRate; }
            set
            {
                incRate = value;
                FirePropertyChanged("InclRate");
            }
        }
        public string GroupWiseProduct
        {
            get { return groupWiseProduct; }
            set
            {
                groupWiseProduct = value;
                FirePropertyChanged("GroupWiseProduct");
            }
        }
        public string GroupTotal
        {
            get { return groupTotal; }
            set
            {
                groupTotal = value;
                FirePropertyChanged("GroupTotal");
            }
        }
        public string GroupWiseQtyStr
        {
            get { return groupWiseQtyStr; }
            set
            {
                groupWiseQtyStr = value;
                FirePropertyChanged("GroupWiseQtyStr");
            }
        }
        #endregion

        #region --Methods--
        /// <summary>
        /// Raises PropertyChanged first, then dispatches on the property name. Each branch assigns
        /// other properties through their setters, so this method re-enters itself many times for
        /// one edit. A branch's later lines see the values left by the nested calls. An empty or
        /// null name raises nothing and recomputes nothing.
        /// </summary>
        public void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    // Holds the unrounded assessable value inside the branches that need it.
                    // CalcAssVal stores only its two-place rounding.
                    decimal CalcAssValue = 0;
                    if (propertyName == "Product")
                    {
                        // A null product becomes an empty object. That assignment re-enters this
                        // method for Product before the Id check below runs.
                        if (Product == null) { Product = new CommonMstData { }; }
                        if (Product != null && Product.Id > 0)
                        {
                            // Both lookups are keyed by the product Id. The base-unit data also
                            // supplies the serial-number flag and HSN.
                            var tempPrefData = _mph.GetMstPreferencesDataByGivenId(Product.Id);
                            var baseUnitData = _mph.GetMstBaseUnitDataByGivenId(Product.Id);
                            IsSerialNoProduct = baseUnitData.IsSerialNoProduct;
                            HSN = baseUnitData.HSN;
                            // The product's sales unit is used when it has a positive Id;
                            // otherwise the base unit is used. Assigning Unit runs the Unit branch
                            // first, which sets CF and loads a rate.
                            if (tempPrefData.SalesUnit.Id > 0)
                            {
                                Unit = tempPrefData.SalesUnit;
                            }
                            else
                            {
                                Unit = baseUnitData.BaseUnit;
                            }
                            // The rate lookup runs again after the Unit branch has already done
                            // it. Attributes and tax rates follow, and the rate setters start the
                            // Gross and discount chain.
                            SetRateByChangeOfProductOrUnit();
                            SetProductAttributes();
                            if (Product != null && Product.Id > 0)
                            {
                                SetTaxRates();
                            }
                        }
                    }
                    else if (propertyName == "Unit")
                    {
                        // A null unit becomes an empty object. The CF lookup below compares
                        // against the unit field.
                        if (Unit == null) { Unit = new CommonMstData { }; }
                        if (Product.Id > 0)
                        {
                            var baseUnitData = _mph.GetMstBaseUnitDataByGivenId(Product.Id);
                            // The base unit gives CF 1; otherwise the first alternative unit with
                            // the same Id supplies it. If no alternative matches, CF keeps its
                            // previous value.
                            if (baseUnitData.BaseUnit.Id == unit.Id)
                                CF = 1;
                            else
                            {
                                var altLstData = _mph.GetMstAlternativeUnitsDataListByGivenId(Product.Id);
                                foreach (var listData in altLstData)
                                {
                                    if (listData.AlternativeUnit.Id == unit.Id)
                                    {
                                        CF = listData.ConversionFactor;
                                        break;
                                    }
                                }
                            }
                            // Rates are kept per unit, so Rate, DiscRate and NLC are reloaded for
                            // the new unit.
                            SetRateByChangeOfProductOrUnit();
                        }
                    }
                    else if (propertyName.Equals("Qty") || propertyName.Equals("Rate"))
                    {
                        // On the KOTCancel menu this branch does nothing, so Gross there comes
                        // from CancelQty instead. Example: Qty 2, Rate 50, CF 12 and NLC 30 give
                        // Gross 100, QtyInBase 24 and NLCAmount 60.
                        if (_viewModel != null && _viewModel._menuItemId != Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.KOTCancel))
                        {
                            Gross = Qty * Rate;
                            QtyInBase = Qty * CF;
                            NLCAmount = Qty * NLC;
                            // By this point the Gross assignment above has already run the Disc
                            // branch, which set addlDiscBase, AddlDisc and TotalDisc from the new
                            // Gross. These two lines recompute the same values.
                            AddlDisc = addlDiscBase * addlDiscRate / 100;
                            TotalDisc = disc + addlDisc;
                        }
                    }
                    else if (propertyName.Equals("NLC"))
                    {
                        NLCAmount = Qty * NLC;
                        // The summary NLCAmount is re-summed over every body line rather than
                        // adjusted by a difference, so it matches whichever line changed.
                        _viewModel._summaryData.NLCAmount = _viewModel._bodyDataSource.Sum(x => x.NLCAmount);
                    }
                    else if (propertyName.Equals("Gross"))
                    {
                        // Unlike the DiscRate branch, this amount is not rounded. Gross 100 at
                        // DiscRate 10 gives Disc 10; Gross 33 at 12.5 gives 4.125.
                        Disc = Gross * DiscRate / 100;
                    }
                    else if (propertyName.Equals("DiscRate"))
                    {
                        // Rounded to two places: Gross 33.33 at 10 percent is 3.333, stored as
                        // 3.33. A zero rate sets Disc to 0 directly.
                        if (DiscRate != 0)
                        {
                            Disc = Math.Round((Gross * DiscRate) / 100, 2);
                        }
                        else
                        {
                            Disc = 0;
                        }
                        // In summary mode the rate is copied to every body line with the same
                        // product and unit. Each copy runs that line's own DiscRate branch.
                        if (isSummary && !FromComplimentary)
                        {
                            foreach (var itemLine in _viewModel._bodyDataSource)
                            {
                                if (itemLine.Product.Id == Product.Id && itemLine.Unit.Id == Unit.Id)
                                {
                                    itemLine.DiscRate = DiscRate;
                                }
                            }
                        }
                    }
                    else if (propertyName.Equals("Disc"))
                    {

                        // The additional discount applies after the first. Gross 100, Disc 10 and
                        // AddlDiscRate 5 give AddlDiscBase 90, AddlDisc 4.5, TotalDisc 14.5 and
                        // GrossMinusDisc 85.5.
                        AddlDiscBase = Gross - Disc;
                        AddlDisc = addlDiscBase * addlDiscRate / 100;
                        TotalDisc = disc + addlDisc;

                        GrossMinusDisc = Gross - TotalDisc;
                        // Setting GrossMinusDisc above has already reloaded the tax rates.
                        // Assigning CalcAssVal now runs the tax and Net computation with the new
                        // discount.
                        CalcAssValue = GetAssessableValue();
                        CalcAssVal = Math.Round(CalcAssValue, 2);
                        if (isSummary && !FromComplimentary)
                        {
                            decimal DiscAmt = 0;
                            // With no rate but a fixed amount, the discount is spread per unit.
                            // Disc 30 on Qty 3 is 10 a unit, so a matching line with Qty 5 gets
                            // Disc 50. Otherwise, or when Qty is 0, the same amount is copied as
                            // is.
                            if (discRate == 0 && disc > 0)
                            {
                                if (qty > 0)
                                    DiscAmt = disc / qty;
                            }
                            foreach (var itemLine in _viewModel._bodyDataSource)
                            {
                                if (itemLine.Product.Id == Product.Id && itemLine.Unit.Id == Unit.Id)
                                {
                                    if (DiscAmt > 0)
                                        itemLine.Disc = itemLine.Qty * DiscAmt;
                                    else
                                        itemLine.Disc = disc;
                                }
                            }
                        }
                        // A total discount above Gross resets Disc to 0. That re-enters this
                        // branch and recomputes AddlDiscBase, TotalDisc and the taxes from the
                        // zeroed value.
                        if (TotalDisc > Gross)
                            Disc = 0;
                    }
                    else if (propertyName.Equals("AddlDiscRate"))
                    {
                        // Additional discount rate edits reuse SetAddlDisc. In summary mode they
                        // spread to lines with the same product, whatever their unit.
                        SetAddlDisc();
                        if (isSummary && !FromComplimentary)
                        {
                            foreach (var itemLine in _viewModel._bodyDataSource)
                            {
                                if (itemLine.Product.Id == Product.Id)
                                {
                                    itemLine.AddlDiscRate = AddlDiscRate;
                                }
                            }
                        }
                    }
                    else if (propertyName.Equals("AddlDisc"))
                    {
                        // TotalDisc is rebuilt from the two discount fields. Setting
                        // GrossMinusDisc then reloads the tax rates before the assessable value is
                        // recomputed below.
                        TotalDisc = disc + addlDisc;
                        GrossMinusDisc = Gross - TotalDisc;
                        if (isSummary && !FromComplimentary)
                        {
                            foreach (var itemLine in _viewModel._bodyDataSource)
                            {
                                if (itemLine.Product.Id == Product.Id)
                                {
                                    // Summary mode copies the amount itself, not a per-unit share,
                                    // to every line with the same product.
                                    itemLine.AddlDisc = AddlDisc;
                                }
                            }
                        }
                        CalcAssValue = GetAssessableValue();
                        CalcAssVal = Math.Round(CalcAssValue, 2);
                    }
                    else if (propertyName.Equals("GrossMinusDisc"))
                    {
                        // The discounted amount is passed to the GST helper and is the base of the
                        // Ghana levies, so both are refreshed whenever it changes.
                        SetTaxRates();
                        GhanaLevyTaxCalculation();
                    }
                    else if (propertyName.Equals("STRate") || propertyName.Equals("SHEdCessRate") || propertyName.Equals("CessRate"))
                    {
                        // With Ghana calculations on, the levy amounts are refreshed first because
                        // GetAssessableValue adds them. The assessable value is then recomputed.
                        if (TalleTor.Constants.LoginUserOptions.EnableGhanaTaxCalculations)
                        {
                            GhanaLevyTaxCalculation();
                        }
                        CalcAssValue = GetAssessableValue();
                        CalcAssVal = Math.Round(CalcAssValue, 2);
                    }
                    else if (propertyName.Equals("VATRate"))
                    {
                        // These rate changes only refresh the assessable value; assigning
                        // CalcAssVal runs the tax pass.
                        CalcAssValue = GetAssessableValue();
                        CalcAssVal = Math.Round(CalcAssValue, 2);
                    }
                    else if (propertyName.Equals("EdCessRate"))
                    {
                        CalcAssValue = GetAssessableValue();
                        CalcAssVal = Math.Round(CalcAssValue, 2);
                    }
                    else if (propertyName.Equals("Charges"))
                    {
                        // The Charges and Deductions names are handled the same way. No property
                        // in this class fires them, so only a direct call to FirePropertyChanged
                        // reaches these branches.
                        CalcAssValue = GetAssessableValue();
                        CalcAssVal = Math.Round(CalcAssValue, 2);
                    }
                    else if (propertyName.Equals("Deductions"))
                    {
                        CalcAssValue = GetAssessableValue();
                        CalcAssVal = Math.Round(CalcAssValue, 2);
                    }
                    else if (propertyName.Equals("ServiceChargeRate"))
                    {
                        CalcAssValue = GetAssessableValue();
                        CalcAssVal = Math.Round(CalcAssValue, 2);
                    }
                    else if (propertyName.Equals("CalcAssVal"))
                    {
                        //Compute all taxes
                        CalcAssValue = GetAssessableValue();
                        // In Ghana mode the levies are already inside CalcAssValue, so VAT is
                        // taken on that total. Example: GrossMinusDisc 100 with levy rates 2.5,
                        // 2.5 and 1 gives CalcAssValue 106, and VAT at 15 percent is 15.9.
                        if (TalleTor.Constants.LoginUserOptions.EnableGhanaTaxCalculations)
                        {
                            VAT = Math.Round(CalcAssValue * vatRate / 100, 2);
                            AssVal = Math.Round(CalcAssValue, 2);
                            Net = Math.Round(CalcAssValue + serviceCharges + edCess + vat, 2);
                        }
                        else
                        {
                            // The row-wise service charge is a percent of the assVal field, the
                            // AssVal stored by an earlier pass of this branch. ST includes the
                            // charge unless the header IsCSTG flag is 1.
                            if (_viewModel._summaryData.IsRowWiseSC.Equals(1))
                            {
                                ServiceCharges = assVal * serviceChargeRate / 100;
                                if (_viewModel._headerData.IsCSTG.Equals(1))
                                    ST = CalcAssValue * stRate / 100;
                                else
                                    ST = (CalcAssValue + serviceCharges) * stRate / 100;
                            }
                            else
                            {
                                ST = CalcAssValue * stRate / 100;
                            }
                            // EdCess and SHEdCess are percentages of the unrounded ST, which is
                            // rounded only afterwards. Example: CalcAssValue 100, STRate 10,
                            // EdCessRate 2, SHEdCessRate 1 and VATRate 5 give ST 10, EdCess 0.2,
                            // SHEdCess 0.1 and VAT 5.
                            EdCess = Math.Round(st * edCessRate / 100, 2);
                            SHEdCess = Math.Round(st * shEdCessRate / 100, 2);
                            VAT = Math.Round(CalcAssValue * vatRate / 100, 2);
                            Cess = Math.Round(CalcAssValue * cessRate / 100, 2);
                            ST = Math.Round(st, 2);

                            // Without row-wise service charge, the charge is a percent of the
                            // taxed total. Continuing the example with IsCVST 0, Net is 115.3 and
                            // a 10 percent rate gives ServiceCharges 11.53. With IsCVST 1, VAT is
                            // taken on CalcAssValue plus ST and both cesses: 110.3 at 5 percent is
                            // 5.515.
                            if (_viewModel._summaryData.IsRowWiseSC == 0)
                            {
                                if (_viewModel._headerData.IsCVST == 0)
                                {
                                    Net = CalcAssValue + ST + EdCess + SHEdCess + VAT + Cess;
                                    ServiceCharges = Net * serviceChargeRate / 100;
                                }
                                else
                                {
                                    VAT = (CalcAssValue + ST + EdCess + SHEdCess) * vatRate / 100;
                                    Net = CalcAssValue + ST + EdCess + SHEdCess + VAT + Cess;
                                    ServiceCharges = Net * serviceChargeRate / 100;
                                }
                            }
                            else
                            {
                                // In row-wise mode, IsCGSC 1 adds the service charge to both the
                                // VAT and the ST base. IsCVST 1 puts the charge, ST and the cesses
                                // into the VAT base. Otherwise the taxes stay as computed above.
                                if (_viewModel._headerData.IsCGSC == 1)
                                {
                                    VAT = (CalcAssValue + serviceCharges) * vatRate / 100;
                                    ST = (CalcAssValue + serviceCharges) * stRate / 100;
                                    Net = CalcAssValue + serviceCharges + ST + EdCess + SHEdCess + VAT + Cess;
                                }
                                else if (_viewModel._headerData.IsCVST == 1)
                                {
                                    VAT = (CalcAssValue + serviceCharges + ST + EdCess + SHEdCess) * vatRate / 100;
                                    Net = CalcAssValue + serviceCharges + ST + EdCess + SHEdCess + VAT + Cess;
                                }
                                else
                                {
                                    Net = CalcAssValue + serviceCharges + ST + EdCess + SHEdCess + VAT + Cess;
                                }
                            }

                            // For inclusive prices, any gap between GrossMinusDisc and the
                            // computed parts is folded into AssVal, so Net comes back to
                            // GrossMinusDisc up to two-place rounding. For exclusive prices,
                            // AssVal is the rounded assessable value and Net adds every tax and
                            // charge on top.
                            if (_viewModel._headerData.Inclusive)
                            {
                                decimal diff = GrossMinusDisc - (CalcAssValue + serviceCharges + ST + EdCess + SHEdCess + VAT + Cess);
                                AssVal = Math.Round(CalcAssValue + diff, 2);
                                Net = Math.Round(assVal + serviceCharges + ST + EdCess + SHEdCess + VAT + Cess, 2);
                            }
                            else
                            {
                                AssVal = Math.Round(CalcAssValue, 2);
                                Net = Math.Round(CalcAssValue + serviceCharges + ST + EdCess + SHEdCess + VAT + Cess, 2);
                            }
                        }
                        // Every tax recomputation ends by refreshing the view model's footer
                        // totals.
                        _viewModel.UpdateFooterData();
                    }
                    else if (propertyName.Equals("CollectionAssVal"))
                    {
                        CalcAssValue = GetAssessableValue();
                        if (TalleTor.Constants.LoginUserOptions.EnableGhanaTaxCalculations)
                        {
                            // Math.Round without a digit count rounds to a whole number, with
                            // midpoints going to even. Roundoff is added before that rounding.
                            Net = Math.Round(CalcAssValue + edCess + serviceCharges + roundoff);
                        }
                        else
                        {
                            Net = Math.Round(CalcAssValue + ST + EdCess + SHEdCess + VAT + serviceCharges + Cess + roundoff);
                        }
                        _viewModel.UpdateFooterData();
                    }
                    else if (propertyName.Equals("ST") || propertyName.Equals("EdCess") || propertyName.Equals("SHEdCess"))
                    {
                        // TotalST is the sum of the three service-tax parts; Ghana mode leaves it
                        // untouched.
                        if (!TalleTor.Constants.LoginUserOptions.EnableGhanaTaxCalculations)
                        {
                            TotalST = ST + EdCess + SHEdCess;
                        }
                    }
                    else if (propertyName == "BillValue")
                    {

                    }
                    else if (propertyName == "CancelQty")
                    {
                        // Cancel menu only. Example: PendingQty 3 and CancelQty 2, with CF 12 and
                        // Rate 40, give CancelQtyInBase 24 and Gross 80. CancelQty 5 exceeds
                        // PendingQty and is reset to 0.
                        if (_viewModel != null && _viewModel._menuItemId == Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.KOTCancel))
                        {
                            if (CancelQty != 0)
                            {
                                if (PendingQty < CancelQty)
                                {
                                    // The reset re-enters this branch with 0, which clears
                                    // CancelQtyInBase, Gross and NLCAmount and re-sums the
                                    // summary.
                                    CancelQty = 0;
                                }
                                // Checked again because the reset above may have set CancelQty to
                                // 0. A negative value falls through and leaves the derived amounts
                                // as they were.
                                if (CancelQty > 0)
                                {
                                    CancelQtyInBase = cancelQty * cf;
                                    // Setting Gross here starts the same discount and tax chain as
                                    // a Qty edit, on the cancelled amount.
                                    Gross = cancelQty * rate;
                                    NLCAmount = cancelQty * nlc;
                                }
                            }
                            else
                            {
                                CancelQtyInBase = 0;
                                Gross = 0;
                                NLCAmount = 0;
                            }
                            // The summary NLCAmount is re-summed over all lines after every cancel
                            // edit.
                            _viewModel._summaryData.NLCAmount = _viewModel._bodyDataSource.Sum(x => x.NLCAmount);
                        }
                    }
                    else if (propertyName == "Reason")
                    {
                        // Reference properties are not left null: assigning null replaces it with
                        // an empty object, and that assignment re-enters this method once more.
                        if (Reason == null)
                        {
                            Reason = new CommonMstData { };
                        }
                    }
                    else if (propertyName == "PersonNo")
                    {
                        if (PersonNo == null) { PersonNo = new CommonMstData { }; }
                    }
                    else if (propertyName == "MTableNo")
                    {

                        // The table properties use PartyMstData rather than CommonMstData, so
                        // their empty objects are of that type.
                        if (MTableNo == null) { MTableNo = new PartyMstData { }; }
                    }
                    else if (propertyName == "MTSplit")
                    {
                        if (MTSplit == null) { MTSplit = new CommonMstData { }; }
                    }
                    else if (propertyName == "TableNo")
                    {

                        if (TableNo == null) { TableNo = new PartyMstData { }; }
                    }
                    else if (propertyName == "Split")
                    {
                        if (Split == null) { Split = new CommonMstData { }; }
                    }
                    else if (propertyName == "CostCentre")
                    {
                        if (CostCentre == null) { CostCentre = new CommonMstData { }; }
                    }
                }
            }
        }
        /// <summary>
        /// Starts from Gross minus TotalDisc. Ghana mode adds ST, SHEdCess and Cess and ignores
        /// Inclusive. Otherwise, inclusive prices have every embedded percentage stripped: 118 with
        /// VATRate 18 and no other rates gives 100. With STRate 10, EdCessRate 2 and SHEdCessRate
        /// 1, the ST part of the divisor is 10 plus 0.3.
        /// </summary>
        private decimal GetAssessableValue()
        {
            decimal result = Gross - TotalDisc;
            if (TalleTor.Constants.LoginUserOptions.EnableGhanaTaxCalculations)
            {
                result = result + ST + SHEdCess + Cess;
            }
            else
            {
                if (_viewModel._headerData.Inclusive)
                {
                    return (Gross - TotalDisc) * 100 / (100 + stRate + stRate * (edCessRate + shEdCessRate) / 100 + vatRate + cessRate + serviceChargeRate);
                }
            }
            return result;
        }
        /// <summary>
        /// Picks the product's newest tax row that is in effect on the header date and matches the
        /// header tax class, then reads its linked entry from the session tax rate list. GST types
        /// take the VAT and ST rates from the GST helper, which is given GrossMinusDisc and qty.
        /// Levy types map the entry's EdCessRate, SHEdCessRate and BEDRate onto STRate,
        /// SHEdCessRate and CessRate. Other types use ItemWiseST to choose item or header ST. Each
        /// rate setter re-runs the assessable value and tax pass.
        /// </summary>
        public void SetTaxRates()
        {
            var headerDate = _viewModel._headerData.Date;
            var taxClass = _viewModel._headerData.TaxClass;
            var taxList = _mph.GetMstTaxesDataByGivenId(Product.Id);
            if (taxList != null && taxList.Count > 0)
            {
                // Sorted newest first, so element 0 is the latest row in effect. Rows dated after
                // the header date or for another tax class are dropped, and rows with equal dates
                // keep their source order.
                var matchedTaxData = (from vd in taxList orderby vd.EffectiveFrom descending where vd.EffectiveFrom <= headerDate && vd.TaxClass.Id.Equals(taxClass.Id) select vd).ToList();
                if (matchedTaxData != null && matchedTaxData.Count > 0 && LoginUserSession._taxRatesDataList.Any(x => x.BaseData.Id.Equals(matchedTaxData[0].TaxRates.Id)))
                {
                    // The session rate list contains the entry referred to by the chosen tax row;
                    // a row whose entry is missing is treated as no tax row below.
                    var taxRatesData = (from x in LoginUserSession._taxRatesDataList where x.BaseData.Id.Equals(matchedTaxData[0].TaxRates.Id) select x).ToList()[0];
                    taxTypeId = taxRatesData.TaxTypeId;
                    var gstHelper = new TalleTor.Helpers.GSTHelper();
                    if (gstHelper.IsGSTTaxTypeId(taxRatesData))
                    {
                        decimal compassRate = 0;
                        // compassRate receives the helper's second rate, which becomes STRate.
                        // CessRate comes from the entry's EdCessRate, and the other cess rates are
                        // zeroed.
                        VATRate = gstHelper.SetProductGSTTaxes(taxRatesData, GrossMinusDisc, qty, out compassRate);
                        STRate = compassRate;
                        CessRate = taxRatesData.EdCessRate;
                        EdCessRate = 0;
                        SHEdCessRate = 0;
                    }
                    else if (gstHelper.IsLevyVATTaxType(taxRatesData))
                    {
                        VATRate = taxRatesData.VATRate;
                        STRate = taxRatesData.EdCessRate;
                        SHEdCessRate = taxRatesData.SHEdCessRate;
                        CessRate = taxRatesData.BEDRate;
                    }
                    else
                    {
                        VATRate = taxRatesData.VATRate;
                        // With ItemWiseST on, all the ST-type rates come from the tax entry. With
                        // it off, STRate comes from the header section and the cesses are zeroed.
                        if (_viewModel._headerData.ItemWiseST)
                        {
                            STRate = taxRatesData.STRate;
                            EdCessRate = taxRatesData.EdCessRate;
                            SHEdCessRate = taxRatesData.SHEdCessRate;
                            CessRate = 0;
                        }
                        else
                        {
                            STRate = _viewModel._headerData.Section.PreferencesData.CreditLimit;
                            EdCessRate = 0;
                            SHEdCessRate = 0;
                            CessRate = 0;
                        }
                    }
                }
                else
                {
                    // No usable tax row: ST falls back to the header section's value unless
                    // ItemWiseST is set, and every other rate is zeroed.
                    if (!_viewModel._headerData.ItemWiseST)
                    {
                        STRate = _viewModel._headerData.Section.PreferencesData.CreditLimit;
                    }
                    else
                        STRate = 0;
                    VATRate = 0;
                    EdCessRate = 0;
                    SHEdCessRate = 0;
                    CessRate = 0;
                    taxTypeId = 0;
                }
            }
            else
            {
                // The product has no tax rows at all, so the rates are cleared in the same way.
                if (!_viewModel._headerData.ItemWiseST)
                {
                    STRate = _viewModel._headerData.Section.PreferencesData.CreditLimit;
                }
                else
                    STRate = 0;
                VATRate = 0;
                EdCessRate = 0;
                SHEdCessRate = 0;
                CessRate = 0;
            }
        }
        /// <summary>
        /// Chooses the newest rate row for this product that is on or before the header date, for
        /// the header price list and the current unit field, and copies its Rate, DiscRate and NLC.
        /// With no match, all three become 0. Example: rows effective on days 1 and 20 with a
        /// header on day 15 pick the day-1 row.
        /// </summary>
        public void SetRateByChangeOfProductOrUnit()
        {
            var headerDate  = _viewModel._headerData.Date;
            var headerPriceListId = _viewModel._headerData.PriceList.Id;
            List<PrivoLia.ItemRatesData> tempRateList = new List<PrivoLia.ItemRatesData>();
            tempRateList = _mph.GetMstRatesDataByGivenId(Product.Id);
            if (tempRateList.Count > 0)
            {
                var matchedRatesData = (from rd in tempRateList orderby rd.EffectiveFrom descending where rd.EffectiveFrom <= headerDate && rd.PriceList.Id.Equals(headerPriceListId) && rd.Unit.Id.Equals(unit.Id) select rd).ToList();
                if (matchedRatesData.Count > 0)
                {
                    // Rate is set first, so the Gross branch computes Disc with the old DiscRate.
                    // Assigning DiscRate next recomputes Disc with the new rate.
                    Rate = matchedRatesData[0].Rate;
                    DiscRate = matchedRatesData[0].DiscRate;
                    NLC = matchedRatesData[0].NLC;
                }
                else
                {
                    Rate = 0;
                    DiscRate = 0;
                    NLC = 0;
                }
            }
            else
            {
                Rate = 0;
                DiscRate = 0;
                NLC = 0;
            }
        }
        /// <summary>
        /// ProductGroup comes from the product object itself; the other seven names come from the
        /// attributes lookup.
        /// </summary>
        private void SetProductAttributes()
        {
            var tempAllData = _mph.GetMstAttributesDataByGivenId(Product.Id);
            ProductGroup = product.Group.Name;
            ProductBrand = tempAllData.Brand.Name;
            ProductCategory = tempAllData.Category.Name;
            ProductSubCategory = tempAllData.SubCategory.Name;
            ProductType = tempAllData.Type.Name;
            ProductSubType = tempAllData.SubType.Name;
            ProductStyle = tempAllData.Style.Name;
            ProductVariant = tempAllData.Variant.Name;
        }
        /// <summary>
        /// Does nothing unless Ghana calculations are on. The levies are percentages of
        /// GrossMinusDisc rounded to two places, and CalcAssVal is then reassigned to run the tax
        /// pass with them included.
        /// </summary>
        public void GhanaLevyTaxCalculation()
        {
            if (TalleTor.Constants.LoginUserOptions.EnableGhanaTaxCalculations)
            {
                ST = Math.Round(GrossMinusDisc * stRate / 100, 2);
                SHEdCess = Math.Round(GrossMinusDisc * shEdCessRate / 100, 2);
                Cess = Math.Round(GrossMinusDisc * cessRate / 100, 2);
                decimal CalcAssValue = GetAssessableValue();
                CalcAssVal = Math.Round(CalcAssValue, 2);
            }
        }
        /// <summary>
        /// A zero rate gives zero; otherwise the result is addlDiscBase times the rate, so a base
        /// of 90 at 5 percent is 4.5. Assigning AddlDisc runs the AddlDisc branch, which rebuilds
        /// TotalDisc and the taxes.
        /// </summary>
        private void SetAddlDisc()
        {
            if (AddlDiscRate != 0)
            {
                AddlDisc = addlDiscBase * addlDiscRate / 100;
            }
            else
            {
                AddlDisc = 0;
            }
        }
        #endregion
    }
}
