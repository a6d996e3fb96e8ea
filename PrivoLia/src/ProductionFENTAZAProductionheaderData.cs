/*
 * Holds the header of a production voucher as bindable properties: dates, branch, location, bins,
 * plant, finished product and quantity, currency, price list, voucher numbering and barcode
 * settings. Setters store the value and call FirePropertyChanged, which raises PropertyChanged and
 * then applies a rule for that property name. Most reference properties have null replaced with an
 * empty CommonMstData or MstType. Location, StorageBin and AdhocBin are cleared when the level
 * above them (Branch or Location) has Id 0. Changes to Branch, Location or StorageBin refresh
 * product balances on the view model's body rows, and a PriceList change reprices rows that have a
 * product. FinishedProductQty is copied into every body row, which recomputes row quantities and
 * updates the footer. None of these rules run unless PropertyChanged has a subscriber.
 */
using TalleTor.Constants;
using TalleTor.DataModel;
using System;
using System.ComponentModel;
using System.Linq;

namespace PrivoLia
{
    public class ProductionFENTAZAProductionheaderData : INotifyPropertyChanged
    {
        /// <summary>
        /// The owning view model, whose _bodyDataSource rows and UpdateFooterData method the rules
        /// in FirePropertyChanged work on.
        /// </summary>
        private ProductionFENTAZAProductionViewModel _viewModel;
        public ProductionFENTAZAProductionheaderData(
                                                   ProductionFENTAZAProductionViewModel viewModel
                                                   )
        {
            _viewModel = viewModel;
        }

        #region fields
        /// <summary>
        /// The three date fields default to the local current time when the header is created.
        /// </summary>
        private DateTime date = DateTime.Now;
        private CommonMstData branch = new CommonMstData();
        private CommonMstData transCurrency = new CommonMstData();
        private CommonMstData exchangeRateType = new CommonMstData();
        /// <summary>
        /// The exchange rate starts at 1, while every other number here starts at zero.
        /// </summary>
        private decimal exchangeRate = 1;
        private CommonMstData plant = new CommonMstData();
        private CommonMstData finishedProduct = new CommonMstData();
        private CommonMstData product = new CommonMstData();
        private decimal finishedProdcutQty = 0;
        private CommonMstData priceList = new CommonMstData();
        private CommonMstData voucherType = new CommonMstData();
        private CommonMstData executive = new CommonMstData();
        /// <summary>
        /// String fields start empty rather than null.
        /// </summary>
        private string refBillNo = string.Empty;
        private DateTime refBillDate = DateTime.Now;
        private string remarks = string.Empty;
        private DateTime effectiveFrom = DateTime.Now;
        private string lastVNo = string.Empty;
        private bool select = false;
        private int voucherNo = 0;
        private string voucherSeries = string.Empty;
        private string voucherSeriesNo = string.Empty;
        private CommonMstData storageBin = new CommonMstData();
        private CommonMstData toStorageBin = new CommonMstData();
        private CommonMstData location = new CommonMstData();
        private decimal weightOfProduct = 0;
        private decimal finishedProductRate = 0;
        private CommonMstData damagedBin = new CommonMstData();
        private CommonMstData scrapBin = new CommonMstData();
        /// <summary>
        /// Uses MstType rather than CommonMstData, and its null replacement creates a new MstType.
        /// </summary>
        private MstType productsGroupMstType = new MstType();
        private decimal rate = 0;
        private int elecUnits = 0;
        private int productionCompleted = 0;
        private CommonMstData adhocBin = new CommonMstData();
        private string barcode = string.Empty;
        private int isReplanning = 0;
        private CommonMstData color = new CommonMstData();
        private CommonMstData sizeSet = new CommonMstData();
        private decimal qty = 0;
        private BarcodePolicyMstData barcodePolicy = new BarcodePolicyMstData();
        private int productionCompletedForConfig = 0;
        private int manualVoucher = 0;
        #endregion

        #region props

        /// <summary>
        /// ManualVoucher, ProductionCompletedForConfig, IsReplanning and ProductionCompleted are
        /// integers with no follow-up rule; setting them only notifies.
        /// </summary>
        public int ManualVoucher
        {
            get
            {
                return manualVoucher;
            }
            set
            {
                manualVoucher = value;
                FirePropertyChanged("ManualVoucher");
            }
        }
        public int ProductionCompletedForConfig
        {
            get
            {
                return productionCompletedForConfig;
            }
            set
            {
                productionCompletedForConfig = value;
                FirePropertyChanged("ProductionCompletedForConfig");
            }
        }
        public BarcodePolicyMstData BarcodePolicy
        {
            get
            {
                return barcodePolicy;
            }
            set
            {
                barcodePolicy = value;
                FirePropertyChanged("BarcodePolicy");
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
                FirePropertyChanged("Qty");
            }
        }
        /// <summary>
        /// Product, SizeSet and Color have no null-replacement rule, unlike most CommonMstData
        /// properties here, so a null assigned to them stays null.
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
        public int IsReplanning
        {
            get
            {
                return isReplanning;
            }
            set
            {
                isReplanning = value;
                FirePropertyChanged("IsReplanning");
            }
        }
        public string Barcode
        {
            get
            {
                return barcode;
            }
            set
            {
                barcode = value;
                FirePropertyChanged("Barcode");
            }
        }
        public int ProductionCompleted
        {
            get
            {
                return productionCompleted;
            }
            set
            {
                productionCompleted = value;
                FirePropertyChanged("ProductionCompleted");
            }
        }
        public CommonMstData AdhocBin
        {
            get
            {
                return adhocBin;
            }
            set
            {
                adhocBin = value;
                FirePropertyChanged("AdhocBin");
            }
        }
        public int ElecUnits
        {
            get
            {
                return elecUnits;
            }
            set
            {
                elecUnits = value;
                FirePropertyChanged("ElecUnits");
            }
        }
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
        /// Also written by the summary data whenever its FGCost changes, as that cost rounded to a
        /// whole number.
        /// </summary>
        public decimal FinishedProductRate
        {
            get
            {
                return finishedProductRate;
            }
            set
            {
                finishedProductRate = value;
                FirePropertyChanged("FinishedProductRate");
            }
        }
        public decimal WeightOfProduct
        {
            get
            {
                return weightOfProduct;
            }
            set
            {
                weightOfProduct = value;
                FirePropertyChanged("WeightOfProduct");
            }
        }
        public CommonMstData Location
        {
            get
            {
                return location;
            }
            set
            {
                location = value;
                FirePropertyChanged("Location");
            }
        }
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
        public CommonMstData ScrapBin
        {
            get
            {
                return scrapBin;
            }
            set
            {
                scrapBin = value;
                FirePropertyChanged("ScrapBin");
            }
        }
        public CommonMstData DamagedBin
        {
            get
            {
                return damagedBin;
            }
            set
            {

                damagedBin = value;
                FirePropertyChanged("DamagedBin");
            }
        }
        /// <summary>
        /// These auto-properties have their own hidden storage. They start null and never raise
        /// PropertyChanged, so bound views are not told when they change.
        /// </summary>
        public string VoucherSeriesNo { get; set; }
        public string VoucherSeries { get; set; }
        public string LastVNo
        {
            get
            {
                return lastVNo;
            }
            set
            {
                lastVNo = value;
                FirePropertyChanged("LastVNo");
            }
        }
        public DateTime EffectiveFrom
        {
            get
            {
                return effectiveFrom;
            }
            set
            {
                effectiveFrom = value;
                FirePropertyChanged("EffectiveFrom");
            }
        }

        /// <summary>
        /// Computed from effectiveFrom on each read and never notified on its own. A view bound
        /// only to this string does not refresh when EffectiveFrom changes.
        /// </summary>
        public string EffectiveFromAsyyyyMMdd
        {
            get
            {
                return effectiveFrom.ToString("yyyy-MM-dd");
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
        public bool Select
        {
            get
            {
                return select;
            }
            set
            {
                select = value;
                FirePropertyChanged("Select");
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
        public int VoucherNo
        {
            get
            {
                return voucherNo;
            }
            set
            {
                voucherNo = value;
                FirePropertyChanged("VoucherNo");
            }
        }

        /// <summary>
        /// Same read-only formatting as EffectiveFromAsyyyyMMdd, based on refBillDate.
        /// </summary>
        public string RefBillDateAsString
        {
            get
            {
                return refBillDate.ToString("yyyy-MM-dd");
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
        public CommonMstData PriceList
        {
            get
            {
                return priceList;
            }
            set
            {
                priceList = value;
                FirePropertyChanged("PriceList");
            }
        }
        /// <summary>
        /// Backed by finishedProdcutQty. The notification from this setter is what drives the
        /// per-row quantity update in FirePropertyChanged.
        /// </summary>
        public decimal FinishedProductQty
        {
            get
            {
                return finishedProdcutQty;
            }
            set
            {
                finishedProdcutQty = value;
                FirePropertyChanged("FinishedProductQty");
            }
        }
        public CommonMstData FinishedProduct
        {
            get
            {
                return finishedProduct;
            }
            set
            {
                finishedProduct = value;
                FirePropertyChanged("FinishedProduct");
            }
        }

        public CommonMstData Plant
        {
            get
            {
                return plant;
            }
            set
            {
                plant = value;
                FirePropertyChanged("Plant");
            }
        }

        /// <summary>
        /// No rule reacts to ExchangeRate, so changing it recalculates nothing in the body rows
        /// from here.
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
        public CommonMstData ExchangeRateType
        {
            get
            {
                return exchangeRateType;
            }
            set
            {
                exchangeRateType = value;
                FirePropertyChanged("ExchangeRateType");
            }
        }
        /// <summary>
        /// Backed by transCurrency, but notifies and is matched under the name Currency.
        /// </summary>
        public CommonMstData Currency
        {
            get
            {
                return transCurrency;
            }
            set
            {
                transCurrency = value;
                FirePropertyChanged("Currency");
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
        /// Formatted from date on each read, with no notification of its own.
        /// </summary>
        public string DateAsyyyyMMdd
        {
            get
            {
                return date.ToString("yyyy-MM-dd");
            }
        }
        #endregion

        #region extensions
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises the event first, then runs the rule for that name. Several rules assign the very
        /// property they are handling, which re-enters this method, so the replacement object's
        /// notification and rule run before the outer call continues.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                // A null or empty name produces neither an event nor a rule.
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    if (propertyName == "Branch")
                    {
                        // When Branch is set to null, the nested call for the replacement runs
                        // both refreshes, and then the outer call runs them again.
                        if (Branch == null)
                        {
                            Branch = new CommonMstData();
                        }

                        // Always true at this point, because the replacement above never sets
                        // Branch back to null.
                        if (Branch != null)
                        {
                            // Passes the current location as well. If the location Id is 0, the
                            // balance refresh leaves every row unchanged.
                            SetBodyProductBalanceByChangeOfBranchOrLocation(branch.Id, location.Id);
                            SetBodyProductBalanceByChangeOfBranchOrLocationInMaterialReceiptsOfPO(branch.Id, location.Id);
                        }
                    }
                    else if (propertyName == "Location")
                    {
                        if (Location == null)
                        {
                            Location = new CommonMstData();
                        }

                        // A location without a branch is undone. With Branch.Id 0 and a chosen
                        // location, Location is set to null and the nested call swaps that null
                        // for an empty object. By the time the next check runs Location is
                        // non-null again, so the refreshes below still run.
                        if (Branch.Id == 0)
                        {
                            if (Location.Id > 0)
                            {
                                Location = null;
                            }
                        }

                        if (Location != null)
                        {
                            SetBodyProductBalanceByChangeOfBranchOrLocation(branch.Id, location.Id);
                            SetBodyProductBalanceByChangeOfBranchOrLocationInMaterialReceiptsOfPO(branch.Id, location.Id);
                        }
                    }
                    else if (propertyName.Equals("StorageBin"))
                    {
                        if (StorageBin == null)
                        {
                            StorageBin = new CommonMstData();
                        }
                        // StorageBin follows the same pattern one level down and is cleared when
                        // Location.Id is 0. Choosing a real bin is what lets the balance refresh
                        // proceed, since that refresh also needs StorageBin.Id above zero.
                        if (Location.Id == 0)
                        {
                            if (StorageBin.Id > 0)
                            {
                                StorageBin = null;
                            }
                        }

                        if (StorageBin != null)
                        {
                            SetBodyProductBalanceByChangeOfBranchOrLocation(branch.Id, location.Id);
                            SetBodyProductBalanceByChangeOfBranchOrLocationInMaterialReceiptsOfPO(branch.Id, location.Id);
                        }
                    }
                    else if (propertyName.Equals("ToStorageBin"))
                    {
                        // ToStorageBin, DamagedBin, ScrapBin and the other reference properties
                        // handled below get only the null-to-empty replacement, with no further
                        // follow-up.
                        if (ToStorageBin == null)
                        {
                            ToStorageBin = new CommonMstData();
                        }
                    }

                    else if (propertyName.Equals("DamagedBin"))
                    {
                        if (DamagedBin == null)
                        {
                            DamagedBin = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("ScrapBin"))
                    {
                        if (ScrapBin == null)
                        {
                            ScrapBin = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("AdhocBin"))
                    {
                        if (AdhocBin == null)
                        {
                            AdhocBin = new CommonMstData();
                        }

                        // AdhocBin is cleared when no location is chosen, as StorageBin is, but
                        // only the second refresh method is called for it.
                        if (Location.Id == 0)
                        {
                            if (AdhocBin.Id > 0)
                            {
                                AdhocBin = null;
                            }
                        }
                        if (AdhocBin != null)
                        {
                            SetBodyProductBalanceByChangeOfBranchOrLocationInMaterialReceiptsOfPO(branch.Id, location.Id);
                        }
                    }
                    else if (propertyName == "Plant")
                    {
                        if (Plant == null)
                        {
                            Plant = new CommonMstData();
                        }
                    }

                    else if (propertyName == "VoucherType")
                    {
                        if (VoucherType == null)
                        {
                            VoucherType = new CommonMstData();
                        }
                    }

                    else if (propertyName == "Executive")
                    {
                        if (Executive == null)
                        {
                            Executive = new CommonMstData();
                        }
                    }

                    else if (propertyName == "Currency")
                    {
                        if (Currency == null)
                        {
                            Currency = new CommonMstData();
                        }
                    }

                    else if (propertyName == "ExchangeRateType")
                    {
                        if (ExchangeRateType == null)
                        {
                            ExchangeRateType = new CommonMstData();
                        }
                    }
                    else if (propertyName == "PriceList")
                    {
                        // Assigning null reprices twice: the nested call for the empty replacement
                        // reprices the rows, then the outer call does it again.
                        if (PriceList == null)
                        {
                            PriceList = new CommonMstData();
                        }

                        if (PriceList != null)
                        {
                            if (_viewModel._bodyDataSource != null)
                            {
                                foreach (ProductionFENTAZAProductionBodyData item in _viewModel._bodyDataSource)
                                {
                                    // Only rows with a chosen product (Id above zero) are
                                    // repriced; empty rows are skipped.
                                    if (item.Product.Id > 0)
                                    {
                                        // Each qualifying row runs its own method, and the header
                                        // passes nothing into it.
                                        item.SetRateMRPAndDiscRateByChangeOfProductOrUnit();
                                    }
                                }
                            }
                        }
                    }
                    else if (propertyName == "FinishedProduct")
                    {
                        // Only the null replacement happens here; choosing a finished product does
                        // not reload or change body rows from this class.
                        if (FinishedProduct == null)
                        {
                            FinishedProduct = new CommonMstData();
                        }
                    }
                    else if (propertyName == "FinishedProductQty")
                    {
                        // Every row gets the header quantity, and its Qty becomes BOMQty times
                        // that quantity: BOMQty 2.5 with a header quantity of 4 gives Qty 10.
                        // UpdateFooterData runs inside the loop, once per row, so three rows mean
                        // three footer updates and an empty list means none.
                        foreach (ProductionFENTAZAProductionBodyData item in _viewModel._bodyDataSource)
                        {
                            // The row's FinishedProductQty is assigned first so that the next line
                            // reads the value just copied.
                            item.FinishedProductQty = this.FinishedProductQty;
                            item.Qty = item.BOMQty * (item.FinishedProductQty);
                            _viewModel.UpdateFooterData();
                        }
                    }

                    else if (propertyName.Equals("ProductsGroupMstType"))
                    {
                        if (ProductsGroupMstType == null)
                        {
                            ProductsGroupMstType = new MstType();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Recomputes Balance on rows that have a product. It does so only when the body list
        /// exists, both ids are above zero and a storage bin is chosen; in any other case existing
        /// balances stay as they were. For example, branch 3 with location 0 returns without
        /// changes.
        /// </summary>
        public void SetBodyProductBalanceByChangeOfBranchOrLocation(long branchId, long locationId)
        {
            if (_viewModel._bodyDataSource != null)
            {
                if (branchId > 0 && locationId > 0)
                {
                    if (StorageBin.Id > 0)
                    {
                        // Select runs lazily, so ToList is what actually executes the lambda and
                        // writes each Balance; without it nothing would be updated. The list that
                        // ToList returns is discarded.
                        _viewModel._bodyDataSource.Where(y => y.Product.Id > 0).Select(x =>
                        {
                            // The storage bin Id is read from the property at call time rather
                            // than passed in as branch and location are.
                            x.Balance = x.GetBalanceByBranchAndLocation(branchId, locationId, StorageBin.Id, x.Product);
                            return x;
                        }).ToList();
                    }
                }
            }
        }

        public void SetBodyProductBalanceByChangeOfBranchOrLocationInMaterialReceiptsOfPO(long branchId, long locationId)
        {
        }

        #endregion

    }
}
