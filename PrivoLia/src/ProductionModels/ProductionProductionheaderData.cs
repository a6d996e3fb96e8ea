/*
 * Holds the header fields of a production voucher and keeps the row lists of the owning view model
 * in step with them. Each notifying setter stores its value and calls FirePropertyChanged. That
 * method raises PropertyChanged and then acts on the property name: it swaps a null master-data
 * value for an empty one, clears a location or bin chosen without its parent, and pushes the
 * change into the rows. Branch, location and bins refresh stock balances, the price list refreshes
 * rates, and the finished product quantity rescales quantities. Balances are fetched by the two
 * SetBodyProductBalance methods, which read the view model's lists and the header's current
 * StorageBin and AdhocBin. None of these reactions run unless some handler is subscribed to
 * PropertyChanged.
 */
using System;
using System.ComponentModel;
using System.Linq;
using TalleTor.Constants;

namespace PrivoLia.ProductionModels
{
    public class ProductionProductionheaderData : INotifyPropertyChanged
    {
        /// <summary>
        /// View model whose lists _bodyDataSource, _bodyDataSourceForBOMProducts and
        /// _bodyDataSourceForAdhocProducts, and whose footer, this header updates; it is set once
        /// here and never replaced.
        /// </summary>
        ProductionProductionViewModel _viewModel;

        public ProductionProductionheaderData(ProductionProductionViewModel viewModel)
        {
            _viewModel = viewModel;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The event is raised before the per-property reactions, so subscribers are notified
        /// before rows are recalculated. With no subscriber, or a null or empty name, neither the
        /// event nor any reaction happens.
        /// </summary>
        void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    if (propertyName == "Branch")
                    {
                        // A null branch is swapped for an empty CommonMstData so the Id reads
                        // below never meet null; the swap goes through the setter, so this method
                        // runs again for "Branch" before carrying on here.
                        if (Branch == null) Branch = new CommonMstData();
                        if (Branch != null)
                        {
                            // The backing fields branch and location are passed, so the current
                            // Ids are used; both refresh methods also require StorageBin.Id above
                            // zero, otherwise no balance changes.
                            SetBodyProductBalanceByChangeOfBranchOrLocation(branch.Id, location.Id);
                            SetBodyProductBalanceByChangeOfBranchOrLocationInMaterialReceiptsOfPO(branch.Id, location.Id);
                        }
                    }
                    else if (propertyName == "Location")
                    {
                        if (Location == null) Location = new CommonMstData();
                        // A location is kept only when a branch is selected: when Branch.Id is
                        // zero, a location with an Id above zero is set to null, and the nested
                        // call for "Location" then replaces that null with an empty CommonMstData.
                        if (Branch.Id == 0)
                        {
                            if (Location.Id > 0) Location = null;
                        }
                        // A null location has already been replaced by the nested call at this
                        // point, so balances are refreshed with whatever Location now holds.
                        if (Location != null)
                        {
                            SetBodyProductBalanceByChangeOfBranchOrLocation(branch.Id, location.Id);
                            SetBodyProductBalanceByChangeOfBranchOrLocationInMaterialReceiptsOfPO(branch.Id, location.Id);
                        }
                    }
                    else if (propertyName.Equals("StorageBin"))
                    {
                        if (StorageBin == null) StorageBin = new CommonMstData();
                        // Same rule one level down: a storage bin with an Id above zero is dropped
                        // when no location is selected.
                        if (Location.Id == 0)
                        {
                            if (StorageBin.Id > 0) StorageBin = null;
                        }
                        if (StorageBin != null)
                        {
                            // A bin change refreshes balances even though branch and location did
                            // not change, because both refresh methods read StorageBin.Id.
                            SetBodyProductBalanceByChangeOfBranchOrLocation(branch.Id, location.Id);
                            SetBodyProductBalanceByChangeOfBranchOrLocationInMaterialReceiptsOfPO(branch.Id, location.Id);

                        }
                    }
                    else if (propertyName.Equals("ToStorageBin"))
                    {
                        // ToStorageBin, DamagedBin and ScrapBin only get the null-to-empty swap;
                        // no balance is refreshed for them.
                        if (ToStorageBin == null) ToStorageBin = new CommonMstData();
                    }
                    else if (propertyName.Equals("DamagedBin"))
                    {
                        if (DamagedBin == null) DamagedBin = new CommonMstData();
                    }
                    else if (propertyName.Equals("ScrapBin"))
                    {
                        if (ScrapBin == null) ScrapBin = new CommonMstData();
                    }
                    else if (propertyName.Equals("AdhocBin"))
                    {
                        if (AdhocBin == null) AdhocBin = new CommonMstData();
                        // The adhoc bin follows the storage bin rule and is dropped when no
                        // location is selected.
                        if (Location.Id == 0)
                        {
                            if (AdhocBin.Id > 0) AdhocBin = null;
                        }
                        if (AdhocBin != null)
                        {
                            // Only the second refresh method reads AdhocBin, so only it is called;
                            // it also refreshes the BOM product list, which still needs
                            // StorageBin.Id above zero.
                            SetBodyProductBalanceByChangeOfBranchOrLocationInMaterialReceiptsOfPO(branch.Id, location.Id);
                        }
                    }
                    else if (propertyName == "Plant")
                    {
                        // Plant, VoucherType, Executive, Currency and ExchangeRateType only get
                        // the null-to-empty swap.
                        if (Plant == null) Plant = new CommonMstData();
                    }
                    else if (propertyName == "VoucherType")
                    {
                        if (VoucherType == null) VoucherType = new CommonMstData();
                    }
                    else if (propertyName == "Executive")
                    {
                        if (Executive == null) Executive = new CommonMstData();
                    }
                    else if (propertyName == "Currency")
                    {
                        if (Currency == null) Currency = new CommonMstData();
                    }
                    else if (propertyName == "ExchangeRateType")
                    {
                        if (ExchangeRateType == null) ExchangeRateType = new CommonMstData();
                    }
                    else if (propertyName == "PriceList")
                    {
                        if (PriceList == null) PriceList = new CommonMstData();
                        // The first check holds after the swap above; the second skips the loop
                        // while the view model has no body list.
                        if (PriceList != null && _viewModel._bodyDataSource != null)
                        {
                            foreach (var data in _viewModel._bodyDataSource)
                            {
                                // Rows without a selected product (Id zero or less) keep their
                                // current rate, MRP and discount.
                                if (data.Product.Id > 0)
                                {
                                    data.SetRateMRPAndDiscRateByChangeOfProductOrUnit();
                                }
                            }
                        }
                    }
                    else if (propertyName == "FinishedProduct")
                    {
                        if (FinishedProduct == null) FinishedProduct = new CommonMstData();
                    }
                    else if (propertyName == "FinishedProductQty")
                    {
                        // Every row takes the header quantity, and its Qty becomes BOMQty times
                        // that quantity. For example, a row with BOMQty 2.5 and a header quantity
                        // of 4 gets Qty 10. Rows without a product are not skipped here.
                        foreach (var data in _viewModel._bodyDataSource)
                        {
                            data.FinishedProductQty = FinishedProductQty;
                            data.Qty = data.BOMQty * data.FinishedProductQty;

                            // The footer is recomputed once per row inside the loop, so after the
                            // last row its totals cover all rows; with no rows it is not called.
                            _viewModel.UpdateFooterData();
                        }
                    }
                    else if (propertyName.Equals("ProductsGroupMstType"))
                    {
                        // Unlike the other selections this one is a MstType, so the empty
                        // replacement is a new MstType.
                        if (ProductsGroupMstType == null) ProductsGroupMstType = new MstType();
                    }
                    else if (propertyName == "ElecUnits")
                    {
                        // Any change of units asks the view model to recompute consumption; the
                        // new value is not passed as an argument.
                        _viewModel.GetConsumedElectricityUnits();
                    }                    
                }
            }
        }

        /// <summary>
        /// Defaults to the moment the header object is created.
        /// </summary>
        DateTime date = DateTime.Now;
        public DateTime Date
        {
            get { return date; }
            set
            {
                date = value;
                FirePropertyChanged("Date");
            }
        }

        /// <summary>
        /// Reads the field, not the property, and formats it as four-digit year, two-digit month
        /// and two-digit day joined by hyphens, a form that sorts correctly as text.
        /// </summary>
        public string DateAsyyyyMMdd
        {
            get { return date.ToString("yyyy-MM-dd"); }
        }

        /// <summary>
        /// Each master-data field starts as an empty CommonMstData rather than null, so Id reads in
        /// FirePropertyChanged and in the refresh methods work before any selection. Field
        /// initializers do not call FirePropertyChanged, so no balance refresh happens at
        /// construction.
        /// </summary>
        CommonMstData branch = new CommonMstData();
        public CommonMstData Branch
        {
            get { return branch; }
            set
            {
                branch = value;
                FirePropertyChanged("Branch");
            }
        }

        CommonMstData transCurrency = new CommonMstData();
        public CommonMstData Currency
        {
            get { return transCurrency; }
            set
            {
                transCurrency = value;
                FirePropertyChanged("Currency");
            }
        }

        CommonMstData exchangeRateType = new CommonMstData();
        public CommonMstData ExchangeRateType
        {
            get { return exchangeRateType; }
            set
            {
                exchangeRateType = value;
                FirePropertyChanged("ExchangeRateType");
            }
        }

        /// <summary>
        /// Starts at 1, so a conversion through it leaves amounts unchanged until a rate is set;
        /// FirePropertyChanged has no case for it.
        /// </summary>
        decimal exchangeRate = 1;
        public decimal ExchangeRate
        {
            get { return exchangeRate; }
            set
            {
                exchangeRate = value;
                FirePropertyChanged("ExchangeRate");
            }
        }

        CommonMstData plant = new CommonMstData();
        public CommonMstData Plant
        {
            get { return plant; }
            set
            {
                plant = value;
                FirePropertyChanged("Plant");
            }
        }

        CommonMstData finishedProduct = new CommonMstData();
        public CommonMstData FinishedProduct
        {
            get { return finishedProduct; }
            set
            {
                finishedProduct = value;
                FirePropertyChanged("FinishedProduct");
            }
        }

        decimal finishedProdcutQty = 0;
        /// <summary>
        /// Setting this rescales every body row through the FinishedProductQty case in
        /// FirePropertyChanged.
        /// </summary>
        public decimal FinishedProductQty
        {
            get { return finishedProdcutQty; }
            set
            {
                finishedProdcutQty = value;
                FirePropertyChanged("FinishedProductQty");
            }
        }

        CommonMstData priceList = new CommonMstData();
        public CommonMstData PriceList
        {
            get { return priceList; }
            set
            {
                priceList = value;
                FirePropertyChanged("PriceList");
            }
        }

        CommonMstData voucherType = new CommonMstData();
        public CommonMstData VoucherType
        {
            get { return voucherType; }
            set
            {
                voucherType = value;
                FirePropertyChanged("VoucherType");
            }
        }

        CommonMstData executive = new CommonMstData();
        public CommonMstData Executive
        {
            get { return executive; }
            set
            {
                executive = value;
                FirePropertyChanged("Executive");
            }
        }
        
        string refBillNo = string.Empty;
        public string RefBillNo
        {
            get { return refBillNo; }
            set
            {
                refBillNo = value;
                FirePropertyChanged("RefBillNo");
            }
        }

        DateTime refBillDate = DateTime.Now;

        /// <summary>
        /// Same year-month-day text form as DateAsyyyyMMdd, taken from the refBillDate field.
        /// </summary>
        public string RefBillDateAsString
        {
            get { return refBillDate.ToString("yyyy-MM-dd"); }
        }

        public DateTime RefBillDate
        {
            get { return refBillDate; }
            set
            {
                refBillDate = value;
                FirePropertyChanged("RefBillDate");
            }
        }

        string remarks = string.Empty;
        public string Remarks
        {
            get { return remarks; }
            set
            {
                remarks = value;
                FirePropertyChanged("Remarks");
            }
        }

        DateTime effectiveFrom = DateTime.Now;

        /// <summary>
        /// Same year-month-day text form, taken from the effectiveFrom field.
        /// </summary>
        public string EffectiveFromAsyyyyMMdd
        {
            get { return effectiveFrom.ToString("yyyy-MM-dd"); }
        }

        public DateTime EffectiveFrom
        {
            get { return effectiveFrom; }
            set
            {
                effectiveFrom = value;
                FirePropertyChanged("EffectiveFrom");
            }
        }

        string lastVNo = string.Empty;
        public string LastVNo
        {
            get { return lastVNo; }
            set
            {
                lastVNo = value;
                FirePropertyChanged("LastVNo");
            }
        }

        bool select = false;
        public bool Select
        {
            get { return select; }
            set
            {
                select = value;
                FirePropertyChanged("Select");
            }
        }

        int voucherNo = 0;
        public int VoucherNo
        {
            get { return voucherNo; }
            set
            {
                voucherNo = value;
                FirePropertyChanged("VoucherNo");
            }
        }

        string voucherSeries = string.Empty;
        /// <summary>
        /// Auto-property: assigning it raises no PropertyChanged, unlike the properties around it.
        /// </summary>
        public string VoucherSeries
        {
            get; set;
        }

        string voucherSeriesNo = string.Empty;
        /// <summary>
        /// Also an auto-property with no change notification.
        /// </summary>
        public string VoucherSeriesNo
        {
            get; set;
        }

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

        CommonMstData toStorageBin = new CommonMstData();
        public CommonMstData ToStorageBin
        {
            get { return toStorageBin; }
            set
            {
                toStorageBin = value;
                FirePropertyChanged("ToStorageBin");
            }
        }

        CommonMstData location = new CommonMstData();
        /// <summary>
        /// Setting Location triggers the branch check and the balance refresh in
        /// FirePropertyChanged.
        /// </summary>
        public CommonMstData Location
        {
            get { return location; }
            set
            {
                location = value;
                FirePropertyChanged("Location");
            }
        }

        decimal weightOfProduct = 0;
        /// <summary>
        /// WeightOfProduct, FinishedProductRate and Rate only raise the event; no row is
        /// recalculated when they change.
        /// </summary>
        public decimal WeightOfProduct
        {
            get { return weightOfProduct; }
            set
            {
                weightOfProduct = value;
                FirePropertyChanged("WeightOfProduct");
            }
        }

        decimal finishedProductRate = 0;
        public decimal FinishedProductRate
        {
            get { return finishedProductRate; }
            set
            {
                finishedProductRate = value;
                FirePropertyChanged("FinishedProductRate");
            }
        }

        CommonMstData damagedBin = new CommonMstData();
        public CommonMstData DamagedBin
        {
            get { return damagedBin; }
            set
            {
                damagedBin = value;
                FirePropertyChanged("DamagedBin");
            }
        }

        CommonMstData scrapBin = new CommonMstData();
        public CommonMstData ScrapBin
        {
            get { return scrapBin; }
            set
            {
                scrapBin = value;
                FirePropertyChanged("ScrapBin");
            }
        }

        MstType productsGroupMstType = new MstType();
        public MstType ProductsGroupMstType
        {
            get { return productsGroupMstType; }
            set
            {
                productsGroupMstType = value;
                FirePropertyChanged("ProductsGroupMstType");
            }
        }

        decimal rate = 0;
        public decimal Rate
        {
            get { return rate; }
            set
            {
                rate = value;
                FirePropertyChanged("Rate");
            }
        }

        int elecUnits = 0;
        /// <summary>
        /// Setting this always asks the view model to recompute electricity consumption, even when
        /// the value is unchanged.
        /// </summary>
        public int ElecUnits
        {
            get { return elecUnits; }
            set
            {
                elecUnits = value;
                FirePropertyChanged("ElecUnits");
            }
        }

        CommonMstData adhocBin = new CommonMstData();
        public CommonMstData AdhocBin
        {
            get { return adhocBin; }
            set
            {
                adhocBin = value;
                FirePropertyChanged("AdhocBin");
            }
        }

        /// <summary>
        /// Refreshes the stock balance of each body row that has a product, for the given branch
        /// and location and the header's current storage bin. It does nothing when the body list is
        /// null or any of the three Ids is zero or less.
        /// </summary>
        public void SetBodyProductBalanceByChangeOfBranchOrLocation(long branchId, long locationId)
        {
            if (_viewModel._bodyDataSource != null)
            {
                if (branchId > 0 && locationId > 0 && StorageBin.Id > 0)
                {
                    // Select followed by ToList is used only to run the Balance assignment on each
                    // matching row; the resulting list is discarded.
                    _viewModel._bodyDataSource
                        .Where(y => y.Product.Id > 0)
                        .Select(x =>
                        {
                            x.Balance = x.GetBalanceByBranchAndLocation(branchId, locationId, StorageBin.Id, x.Product);
                            return x;
                        }).ToList();
                }
            }
        }
        /// <summary>
        /// Refreshes balances in two independent lists. BOM product rows use StorageBin, and adhoc
        /// rows use AdhocBin. Each list is skipped on its own when it is null or when its bin Id is
        /// zero or less.
        /// </summary>
        public void SetBodyProductBalanceByChangeOfBranchOrLocationInMaterialReceiptsOfPO(long branchId, long locationId)
        {
            if (_viewModel._bodyDataSourceForBOMProducts != null)
            {
                if (branchId > 0 && locationId > 0 && StorageBin.Id > 0)
                {
                    _viewModel._bodyDataSourceForBOMProducts
                        .Where(y => y.Product.Id > 0)
                        .Select(x =>
                        {
                            x.Balance = x.GetBalanceByBranchAndLocation(branchId, locationId, StorageBin.Id, x.Product);
                            return x;
                        }).ToList();
                }
            }

            if (_viewModel._bodyDataSourceForAdhocProducts != null)
            {
                if (branchId > 0 && locationId > 0 && AdhocBin.Id > 0)
                {
                    // Adhoc rows are matched and priced by Component instead of Product.
                    _viewModel._bodyDataSourceForAdhocProducts
                        .Where(y => y.Component.Id > 0)
                        .Select(x =>
                        {
                            x.Balance = x.GetBalanceByBranchAndLocation(branchId, locationId, AdhocBin.Id, x.Component);
                            return x;
                        }).ToList();
                }
            }
        }

        int manualVoucher = 0;
        /// <summary>
        /// Plain notifying field with no reaction in FirePropertyChanged; it starts at 0.
        /// </summary>
        public int ManualVoucher
        {
            get { return manualVoucher; }
            set
            {
                manualVoucher = value;
                FirePropertyChanged("ManualVoucher");
            }
        }
    }
}
