/*
 * Holds one body row of a production entry as a bindable object. Each property setter apart from
 * RNo stores its field and calls FirePropertyChanged, which raises PropertyChanged and then, for
 * certain names, recalculates dependent values. Choosing a product loads stock balance, default
 * unit, price-list rate, pending sales order quantity and weight. Changing the unit sets the
 * conversion factor, and changing quantity or rate recomputes base quantity, gross, assessable
 * value and cost before the owning view model recomputes consumption, allocations and footers.
 * Because these steps assign other properties, one change cascades through nested
 * FirePropertyChanged calls, so the view model's header, summary and row list must already be
 * filled.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using TalleTor.LandevelEnums;
using System.Xml.Linq;
using TalleTor.Constants;
using TalleTor;
using TalleTor.Helpers;
using TalleTor.DataModel;

namespace PrivoLia.ProductionModels
{
    public class ProductionProductionBodyData : INotifyPropertyChanged
    {
        /// <summary>
        /// Owning view model. It is read for header fields (branch, location, bins, date, price
        /// list, finished quantity), for charge settings and for the full row list, and it is
        /// called back to recompute consumption, totals and footer figures.
        /// </summary>
        private ProductionProductionViewModel _viewModel = null;
        /// <summary>
        /// Master-data lookups by product id: preferences, base unit, alternative units, rates and
        /// stock balances.
        /// </summary>
        private MasterPropertiesHelper _mph;
        bool manuvalyInsertedRow = false;
        /// <summary>
        /// Database helper used only by GetPendingSOQtyXElement to run the pending sales order
        /// procedure.
        /// </summary>
        DataConnHelper dch = new DataConnHelper();
        private CommonMstData product = new CommonMstData();
        private CommonMstData unit = new CommonMstData();
        /// <summary>
        /// Conversion factor from the row's unit to the product's base unit. It is 1 when the row
        /// uses the base unit, and QtyInBase is qty times this value.
        /// </summary>
        private decimal cf = 0;
        private decimal bomQty = 0;
        private decimal finishedProductQty = 0;

        private decimal qty = 0;
        private decimal rate = 0;
        private decimal gross = 0;

        /// <summary>
        /// Backing field for the LineInfo property.
        /// </summary>
        private string narration = string.Empty;

        private string pendingVNo = string.Empty;
        private string pendingDate = string.Empty;
        private decimal pendingQty = 0;
        private decimal pendingBalanceQty = 0;
        private string indentNo = string.Empty;
        private string indentDate = string.Empty;
        private decimal addCost = 0;
        private decimal totalCost = 0;
        private decimal costPerUnit = 0;
        private decimal qtyInBase = 0;
        private decimal assVal = 0;
        private int pendingTypeId = 0;
        private long pendingId = 0;
        private long againestTransId = 0;
        private int againestRNo = 0;
        private int close = 0;
        /// <summary>
        /// Row number. As a plain auto-property, changing it raises no notification and triggers no
        /// recalculation.
        /// </summary>
        public int RNo { get; set; }
        private decimal charges = 0;
        private decimal deductions = 0;
        private decimal fgCost = 0;

        private int select = 0;
        private MstType productsGroupMstType = new MstType();
        private CommonMstData grade = new CommonMstData();
        private decimal balance = 0;
        private decimal pendingSalesOrderQty = 0;
        private decimal damagedQty = 0;
        private decimal scrapQty = 0;
        private string finishedProduct = string.Empty;
        private decimal rawMatBalance = 0;
        private int rawMatBalCal = 0;
        private decimal bomPercentage = 0;
        private decimal effectiveQty = 0;
        private decimal weight = 0;
        private CommonMstData scrap = new CommonMstData();
        private decimal scrapProductQty = 0;
        private decimal consumedQty = 0;
        private CommonMstData machine = new CommonMstData();
        private decimal consumedElUnits = 0;
        private decimal weightLoss = 0;
        private decimal consumedWeight = 0;
        private CommonMstData component = new CommonMstData();
        private decimal sdamagedQty = 0;
        private decimal sscrapQty = 0;
        private decimal fgrmQty = 0;
        private decimal srmQty = 0;
        private decimal drmQty = 0;
        private int isMasterBatch = 0;
        private decimal rmBalance = 0;
        private decimal allocatedCharges = 0;
        private decimal allocatedDeduction = 0;
        /// <summary>
        /// Starts with an empty handler, so raising the event needs no subscriber.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };

        /// <summary>
        /// Most recalculation branches dereference the view model and its header data, so a
        /// populated view model has to be supplied here.
        /// </summary>
        public ProductionProductionBodyData(ProductionProductionViewModel viewModel)
        {
            _viewModel = viewModel;
            _mph = new MasterPropertiesHelper();
        }

        /// <summary>
        /// Raises PropertyChanged and then runs the recalculation tied to the changed name. Setters
        /// never compare old and new values, so assigning the same value again reruns the whole
        /// branch.
        /// </summary>
        public void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // Listeners are notified before the dependent recalculations below run, so
                    // they see the new value while derived fields still hold their previous
                    // values.
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    decimal givenAssessableValue = 0;

                    if (propertyName.Equals("Product"))//Product
                    {
                        // Assigning here re-enters this method with an empty record, and that
                        // nested call runs the whole Product branch before this outer call
                        // continues.
                        if (Product == null)
                        {
                            Product = new CommonMstData();
                        }
                        if (Product != null)
                        {
                            // Stock on hand for the product at the header's branch, location and
                            // storage bin. It comes back as 0 when any of those ids is not
                            // positive.
                            Balance = GetBalanceByBranchAndLocation(_viewModel._headerData.Branch.Id, _viewModel._headerData.Location.Id,
                                _viewModel._headerData.StorageBin.Id,Product);

                            // Reads the backing field, which already holds the newly assigned
                            // product.
                            if(LoginUserOptions.CopyProductNameToLineInfoInSales)
                            {
                                LineInfo = product.Name; 
                            }
                            ItemPreferencesData selectedProductPreferencesData = _mph.GetMstPreferencesDataByGivenId(Product.Id);

                            MstBaseUnitData selectedProductBaseUnitData = _mph.GetMstBaseUnitDataByGivenId(Product.Id);

                            // A product's sales unit takes precedence when it has a positive id;
                            // otherwise the base unit is used. Assigning Unit fires the Unit
                            // branch, which sets CF and looks up the rate.
                            if (selectedProductPreferencesData.SalesUnit.Id > 0)
                            {
                                Unit = selectedProductPreferencesData.SalesUnit;
                            }
                            else
                            {
                                Unit = selectedProductBaseUnitData.BaseUnit;
                            }

                            // Runs the rate lookup again after the Unit branch has already done
                            // it, now with both product and unit settled.
                            SetRateMRPAndDiscRateByChangeOfProductOrUnit();

                            // Reapportions summary charges and deductions across all rows, because
                            // this row's quantity and gross now count toward the totals.
                            GetLineWiseOtherCosts();

                            _viewModel.GetTotalValuesOfTotalCostsAndLCostPerUnit();

                            // The header's finished quantity is copied onto the row only when it
                            // is positive; otherwise the row keeps its own value.
                            if (_viewModel._headerData.FinishedProductQty>0)
                            {
                                FinishedProductQty = _viewModel._headerData.FinishedProductQty;
                            }

                            // The product id comes from the backing field. This fetches the
                            // quantity still pending on sales orders for the product.
                            GetPendingSOQtyXElement(Convert.ToInt64(product.Id), PendingType.SalesOrders);

                            // Weight comes from the product's base unit record.
                            Weight =selectedProductBaseUnitData.Weight;
                        }
                        else
                        {
                            Unit = new CommonMstData();
                            CF = 0;
                            Qty = 0;
                            Rate = 0;
                        }
                    }
                    else if (propertyName.Equals("Unit"))//Unit
                    {
                        if (Unit == null)
                        {
                            Unit = new CommonMstData();
                        }

                        // Needs Product to be non-null. When the row unit is the base unit, CF
                        // becomes 1; otherwise the matching alternative unit's factor is used. For
                        // example, a unit with factor 12 gives CF 12, and 5 of that unit yields
                        // QtyInBase 60 through the CF branch.
                        MstBaseUnitData selectedProductsBaseUnit = _mph.GetMstBaseUnitDataByGivenId(Product.Id);

                        if (selectedProductsBaseUnit.BaseUnit.Id.Equals(Unit.Id))
                        {
                            CF = 1;
                        }
                        else
                        {
                            // When no alternative unit matches, CF keeps its previous value.
                            List<ItemAlternativeUnitsData> alternativeUnitsListOfSeletedProduct = new MasterPropertiesHelper().GetMstAlternativeUnitsDataListByGivenId(product.Id);

                            foreach (ItemAlternativeUnitsData alternativeUnitsData in alternativeUnitsListOfSeletedProduct)
                            {
                                if (alternativeUnitsData.AlternativeUnit.Id.Equals(Unit.Id))
                                {
                                    CF = alternativeUnitsData.ConversionFactor;

                                    break;
                                }
                            }

                        }

                        SetRateMRPAndDiscRateByChangeOfProductOrUnit();
                    }
                    else if (propertyName.Equals("CF"))//CF
                    {
                        // The CF branch only updates the base quantity; Gross and costs are
                        // refreshed when Qty or Rate next changes.
                        QtyInBase = (qty * cf);
                    }
                    else if (propertyName.Equals("Qty") || propertyName.Equals("Rate"))
                    {
                        // The order matters here. QtyInBase is set first because GetGross may read
                        // qtyInBase, and Gross is set before AssVal because GetAssessableValue
                        // returns the gross field.
                        QtyInBase = (qty * cf);
                        Gross = GetGross();
                        givenAssessableValue = GetAssessableValue();
                        // Assessable value is kept to two decimal places.
                        AssVal = Math.Round(givenAssessableValue, 2);
                        // Finished-goods cost always uses qty in the row's own unit, whichever
                        // gross option is set.
                        FGCost = qty * rate;
                        // These view-model recalculations depend on this row's new quantity, so
                        // they run after it has been stored.
                        _viewModel.GetConsumedQtyOfRamaterials();
                        _viewModel.GetConsumedElectricityUnits();
                        _viewModel.GetConsumedWeightOfAdhoc();
                        _viewModel.GetConsumedQtyOfFinishedGoodAndScrapRamaterials();
                        // Allocation runs before the view-model totals so that the totals include
                        // the row's new allocated charges and deductions.
                        GetLineWiseOtherCosts();
                        _viewModel.GetTotalValuesOfTotalCostsAndLCostPerUnit();
                    }
                    else if (propertyName.Equals("DamagedQty"))
                    {
                        // A damaged quantity change refreshes scrap fill, raw material,
                        // electricity and finished-good/scrap consumption, then the footer.
                        _viewModel.FillScrapQty();
                        _viewModel.GetConsumedQtyOfRamaterials();
                        _viewModel.GetConsumedElectricityUnits();
                        _viewModel.GetConsumedQtyOfFinishedGoodAndScrapRamaterials();
                        _viewModel.UpdateFooterData();
                    }
                    
                    else if (propertyName.Equals("ScrapQty"))
                    {
                        // Same as the DamagedQty branch but without the electricity unit
                        // recalculation.
                        _viewModel.FillScrapQty();
                        _viewModel.GetConsumedQtyOfRamaterials();
                        _viewModel.GetConsumedQtyOfFinishedGoodAndScrapRamaterials();
                        _viewModel.UpdateFooterData();
                    }
                 
                    else if (propertyName.Equals("ConsumedElUnits"))
                    {
                        _viewModel.UpdateFooterData();
                    }

                    else if (propertyName.Equals("Gross"))
                    {
                        _viewModel.UpdateFooterData();
                    }

                    else if (propertyName.Equals("Grade"))
                    {
                        // A null Grade, Machine, ProductsGroupMstType, Scrap or Component is
                        // replaced with an empty record. This re-enters the method once with that
                        // record, so bindings never see null.
                        if (Grade == null)
                        {
                            Grade = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals(("Machine")))
                    {
                        if (Machine == null)
                        {
                            Machine = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals(("ProductsGroupMstType")))
                    {
                        if (ProductsGroupMstType == null)
                        {
                            ProductsGroupMstType = new MstType();
                        }
                    }
                    else if (propertyName.Equals(("Scrap")))
                    {
                        if (Scrap == null)
                        {
                            Scrap = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals(("Component")))
                    {
                        if (Component == null)
                        {
                            Component = new CommonMstData();
                        }
                        if (Component != null)
                        {

                            // Component balance is read from the header's adhoc bin, not the
                            // storage bin used for products.
                            Balance = GetBalanceByBranchAndLocation(_viewModel._headerData.Branch.Id, _viewModel._headerData.Location.Id,
                                _viewModel._headerData.AdhocBin.Id,Component);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Chooses a rate for the current product and unit from master rates. Entries are sorted
        /// newest EffectiveFrom first, then kept only if effective on or before the header date, on
        /// the header price list and in the row's unit. The first entry left wins, so of two
        /// matching entries the later-effective one applies. Rate falls to 0 when no price list is
        /// chosen, the product has no rates, or none match, and each assignment fires the Qty/Rate
        /// recalculation.
        /// </summary>
        public void SetRateMRPAndDiscRateByChangeOfProductOrUnit()
        {
            DateTime giveninvoiceDate = _viewModel._headerData.Date;
            long givenPriceListId = _viewModel._headerData.PriceList.Id;

            if (givenPriceListId > 0)
            {
                List<ItemRatesData> productRatesList = new List<ItemRatesData>();
                productRatesList = _mph.GetMstRatesDataByGivenId(Product.Id);

                if (productRatesList.Count > 0)
                {
                    // Filters on the unit backing field, so the unit must be assigned before this
                    // runs.
                    var ratesFilteredList = productRatesList.OrderByDescending(rd => rd.EffectiveFrom).Where(rd => rd.EffectiveFrom <= giveninvoiceDate).Where(rd => rd.PriceList.Id.Equals(givenPriceListId)).Where(rd => rd.Unit.Id.Equals(unit.Id));

                    List<ItemRatesData> finalFilteredRatesList = ratesFilteredList.ToList();

                    if (finalFilteredRatesList.Count > 0)
                    {
                        Rate = finalFilteredRatesList[0].Rate;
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
        /// Chooses the quantity that gross is based on. For example, with 5 units at CF 12 and rate
        /// 2, gross is 60 × 2 = 120 when CalculateRateOnBaseQtyInSales is set, and 5 × 2 = 10
        /// otherwise.
        /// </summary>
        private decimal GetGross()
        {
            if (LoginUserOptions.CalculateRateOnBaseQtyInSales)
            {
                return qtyInBase * rate;
            }
            else
                return qty * rate;
        }

        /// <summary>
        /// Assessable value equals the current gross field; rounding is applied by the caller.
        /// </summary>
        private decimal GetAssessableValue()
        {
            return gross;
        }

        /// <summary>
        /// Apportions the summary's charges and deductions to this row by its share of quantity or
        /// of gross. The choice depends on the view model's ByQty flag, and the footer is refreshed
        /// in every case.
        /// </summary>
        public void GetLineWiseOtherCosts()
        {
            decimal totalQtyOfDataSource = GetTotalQtyOfDataSource();

            decimal totalGrossOfDataSource = GetTotalGrossOfDataSource();

            if (totalQtyOfDataSource > 0)
            {
                // When totals are positive but this row has no product, its allocated values are
                // left unchanged.
                if (Product.Id > 0)
                {
                    if (_viewModel._chargesDeductionHeaderData.ByQty.Equals(1))
                    {
                        // For example, with charges of 100, this row's Qty at 30 and all rows
                        // totalling 120, AllocatedCharges becomes 100 × 30 / 120 = 25.
                        AllocatedCharges = _viewModel._summaryData.Charges * Qty / totalQtyOfDataSource;

                        AllocatedDeduction = _viewModel._summaryData.Deductions * Qty / totalQtyOfDataSource;
                    }
                    else
                    {
                        // The positive-gross check keeps the division from running on a zero
                        // total.
                        if (totalGrossOfDataSource > 0)
                        {
                            AllocatedCharges = _viewModel._summaryData.Charges * Gross / totalGrossOfDataSource;

                            AllocatedDeduction = _viewModel._summaryData.Deductions * Gross / totalGrossOfDataSource;
                        }
                        else
                        {
                            AllocatedCharges = 0;

                            AllocatedDeduction = 0;
                        }
                    }
                }
            }
            else
            {
                AllocatedCharges = 0;

                AllocatedDeduction = 0;
            }
            _viewModel.UpdateFooterData();
        }

        private decimal GetTotalQtyOfDataSource()
        {
            // Sums Qty over all rows in the view model that have a product. This row is counted
            // only if it is already in that list.
            decimal totalQty = _viewModel._bodyDataSource.Where(x => x.Product.Id > 0).Sum(x => x.Qty);

            return totalQty;
        }

        private decimal GetTotalGrossOfDataSource()
        {
            // Same filter as the quantity total, summing Gross instead.
            decimal totalGross = _viewModel._bodyDataSource.Where(x => x.Product.Id > 0).Sum(x => x.Gross);

            return totalGross;
        }

        /// <summary>
        /// Returns the stock balance of a product at one branch, location and bin. All four ids
        /// must be positive; otherwise, or when nothing matches, the result is 0.
        /// </summary>
        public decimal GetBalanceByBranchAndLocation(long branchId, long locationId,long storageBinId,CommonMstData givenProduct)
        {
            if (givenProduct.Id > 0 && storageBinId>0 && branchId > 0 && locationId > 0)
            {
                List<ItemBalanceData> productBalanceList = _mph.GetProductMstBalanceDataByGivenId(givenProduct.Id);
                if (productBalanceList != null && productBalanceList.Count > 0)
                {
                    // When several balance records match the same place, the first one's Balance
                    // is returned.
                    List<ItemBalanceData> productBalanceData = productBalanceList.Where(x => x.BranchId.Equals(branchId) && x.LocationId.Equals(locationId) 
                        && x.StorageBinId.Equals(storageBinId)).ToList();
                    if (productBalanceData != null && productBalanceData.Count > 0)
                    {
                        return productBalanceData[0].Balance;
                    }
                }
                else
                    return decimal.Zero;
            }
            return 0;
        }

        

        /// <summary>
        /// Sets PendingSalesOrderQty from the database for the given item and pending type. The
        /// request is an XML element SalesOrderData that wraps one PendingSalesOrderQtyData element
        /// carrying the item id and the numeric pending type. The quantity becomes 0 when the id is
        /// not positive or the result is empty.
        /// </summary>
        public void GetPendingSOQtyXElement(long pendingItemId, PendingType pendingTypeId)
        {
            if (pendingItemId > 0)
            {
                XElement pendingSalesOrderXml = new XElement("SalesOrderData",
                new XElement("PendingSalesOrderQtyData",
                    new XAttribute("PendingItemId", pendingItemId),
                    new XAttribute("PendingTypeId", Convert.ToInt32(pendingTypeId))));

                // The procedure name is the enum member's name, and the transaction type is the
                // Get member's name.
                string givenResult = dch.GetResultFromDataBase(SPName.GetPendingSODataForProduct.ToString(), pendingSalesOrderXml, TransType.Get.ToString());

                if (!string.IsNullOrEmpty(givenResult))
                {
                    XElement doc1 = XElement.Parse(givenResult);

                    // Each child element assigns the quantity in turn, so with several children
                    // the last child's value remains.
                    foreach (XElement ele1 in doc1.Elements())
                    {
                        // Each child is expected to carry a PendingQty attribute holding a decimal
                        // value.
                        PendingSalesOrderQty = Convert.ToDecimal(ele1.Attribute("PendingQty").Value);
                    }
                }
                else
                {
                    PendingSalesOrderQty = 0;
                }
            }
            else
            {
                PendingSalesOrderQty = 0;
            }
        }

        /// <summary>
        /// Like most of the properties below, FirePropertyChanged has no branch for this name, so
        /// setting it only notifies bindings.
        /// </summary>
        public bool ManuvalyInsertedRow
        {
            get { return manuvalyInsertedRow; }
            set
            {
                manuvalyInsertedRow = value;
                FirePropertyChanged("ManuvalyInsertedRow");
            }
        }

        public decimal RMBalance
        {
            get { return rmBalance; }
            set 
            {
                rmBalance = value;
                FirePropertyChanged("RMBalance");
            }
        }

        public int IsMasterBatch
        {
            get { return isMasterBatch; }
            set 
            {
                isMasterBatch = value;
                FirePropertyChanged("IsMasterBatch");
            }
        }

        public decimal DRMQty
        {
            get { return drmQty; }
            set 
            {
                drmQty = value;
                FirePropertyChanged("DRMQty");
            }
        }

        public decimal FGRMQty
        {
            get { return fgrmQty; }
            set 
            {
                fgrmQty = value;
                FirePropertyChanged("FGRMQty");
            }
        }

        public decimal SRMQty
        {
            get { return srmQty; }
            set 
            {
                srmQty = value;
                FirePropertyChanged("SRMQty");
            }
        }

        public decimal SDamagedQty
        {
            get { return sdamagedQty; }
            set 
            {
                sdamagedQty = value;
                FirePropertyChanged("SDamagedQty");
            }
        }

        public decimal SScrapQty
        {
            get { return sscrapQty; }
            set 
            {
                sscrapQty = value;
                FirePropertyChanged("SScrapQty");
            }
        }

        /// <summary>
        /// Setting this fires the Component branch, which replaces null with an empty record and
        /// reloads Balance from the adhoc bin.
        /// </summary>
        public CommonMstData Component
        {
            get { return component; }
            set 
            {
                component = value;
                FirePropertyChanged("Component");
            }
        }

        public decimal WeightLoss
        {
            get { return weightLoss; }
            set 
            {
                weightLoss = value;
                FirePropertyChanged("WeightLoss");
            }
        }

        public decimal ConsumedWeight
        {
            get { return consumedWeight; }
            set 
            {
                consumedWeight = value;
                FirePropertyChanged("ConsumedWeight");
            }
        } 

        /// <summary>
        /// Setting this refreshes the view model's footer.
        /// </summary>
        public decimal ConsumedElUnits
        {
            get { return consumedElUnits; }
            set 
            {
                consumedElUnits = value;
                FirePropertyChanged("ConsumedElUnits");
            }
        }

        /// <summary>
        /// A null assignment is replaced with an empty record by the Machine branch.
        /// </summary>
        public CommonMstData Machine
        {
            get { return machine; }
            set 
            {
                machine = value;
                FirePropertyChanged("Machine");
            }
        }

        public decimal ConsumedQty
        {
            get { return consumedQty; }
            set 
            {
                consumedQty = value;
                FirePropertyChanged("ConsumedQty");
            }
        }

        public decimal ScrapProductQty
        {
            get { return scrapProductQty; }
            set 
            {
                scrapProductQty = value;
                FirePropertyChanged("ScrapProductQty");
            }
        }

        /// <summary>
        /// A null assignment is replaced with an empty record by the Scrap branch.
        /// </summary>
        public CommonMstData Scrap
        {
            get { return scrap; }
            set 
            {
                scrap = value;
                FirePropertyChanged("Scrap");
            }
        }

        /// <summary>
        /// Filled from the product's base unit data when the product changes.
        /// </summary>
        public decimal Weight
        {
            get { return weight; }
            set 
            {
                weight = value;
                FirePropertyChanged("Weight");
            }
        }

        public int RawMatBalCal
        {
            get { return rawMatBalCal; }
            set 
            {
                rawMatBalCal = value;
                FirePropertyChanged("RawMatBalCal");
            }
        }

        public string FinishedProduct
        {
            get { return finishedProduct; }
            set 
            {
                finishedProduct = value;
                FirePropertyChanged("FinishedProduct");
            }
        }

        public decimal RawMatBalance
        {
            get { return rawMatBalance; }
            set 
            {
                rawMatBalance = value;
                FirePropertyChanged("RawMatBalance");
            }
        }

        /// <summary>
        /// Setting this triggers scrap fill, consumption recalculation and a footer update.
        /// </summary>
        public decimal DamagedQty
        {
            get { return damagedQty; }
            set 
            {
                damagedQty = value;
                FirePropertyChanged("DamagedQty");
            }
        }

        /// <summary>
        /// Setting this triggers scrap fill, raw material and finished-good/scrap consumption
        /// recalculation, and a footer update.
        /// </summary>
        public decimal ScrapQty
        {
            get { return scrapQty; }
            set 
            {
                scrapQty = value;
                FirePropertyChanged("ScrapQty");
            }
        }

        /// <summary>
        /// Filled by the Product and Component branches from the master balance lookup.
        /// </summary>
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
        /// Filled by GetPendingSOQtyXElement.
        /// </summary>
        public decimal PendingSalesOrderQty
        {
            get { return pendingSalesOrderQty; }
            set 
            {
                pendingSalesOrderQty = value;
                FirePropertyChanged("PendingSalesOrderQty");
            }
        }

        /// <summary>
        /// A null assignment is replaced with an empty record by the Grade branch.
        /// </summary>
        public CommonMstData Grade
        {
            get { return grade; }
            set 
            {
                grade = value;
                FirePropertyChanged("Grade");
            }
        }

        /// <summary>
        /// A null assignment is replaced with an empty record by the ProductsGroupMstType branch.
        /// </summary>
        public MstType ProductsGroupMstType
        {
            get { return productsGroupMstType; }
            set 
            {
                productsGroupMstType = value;
                FirePropertyChanged("ProductsGroupMstType");
            }
        }

        public int Select
        {
            get { return select; }
            set 
            {
                select = value;
                FirePropertyChanged("Select");
            }
        }

        /// <summary>
        /// Set to qty × rate in the Qty/Rate branch.
        /// </summary>
        public decimal FGCost
        {
            get { return fgCost; }
            set 
            {
                fgCost = value;
                FirePropertyChanged("FGCost");
            }
        }

        public decimal Charges
        {
            get { return charges; }
            set 
            {
                charges = value;
                FirePropertyChanged("Charges");
            }
        }

        public decimal Deductions
        {
            get { return deductions; }
            set 
            {
                deductions = value;
                FirePropertyChanged("Deductions");
            }
        }

        public int Close
        {
            get { return close; }
            set 
            {
                close = value;
                FirePropertyChanged("Close");
            }
        }

        /// <summary>
        /// Setting this starts the largest cascade: balance, unit, CF, rate, allocations,
        /// view-model totals, pending sales order quantity and weight are all refreshed.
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
        /// Setting this recomputes QtyInBase from the current qty.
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
        /// Setting this recomputes CF from the product's base and alternative units and then looks
        /// up the rate again. Product must already be set.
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
        /// Setting this recomputes base quantity, gross, assessable value, finished-goods cost,
        /// consumption figures and charge allocation.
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
        /// Has no branch of its own. Gross reads this value only when Qty or Rate changes.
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
        /// Copied from the header's finished quantity when a product is chosen and that quantity is
        /// positive.
        /// </summary>
        public decimal FinishedProductQty
        {
            get { return finishedProductQty; }
            set
            {
                finishedProductQty = value;
                FirePropertyChanged("FinishedProductQty");
            }
        }

        public decimal BOMQty
        {
            get { return bomQty; }
            set
            {
                bomQty = value;
                FirePropertyChanged("BOMQty");
            }
        }

        public decimal BOMPercentage
        {
            get { return bomPercentage; }
            set
            {
                bomPercentage = value;
                FirePropertyChanged("BOMPercentage");
            }
        }

        public decimal EffectiveQty
        {
            get { return effectiveQty; }
            set
            {
                effectiveQty = value;
                FirePropertyChanged("EffectiveQty");
            }
        }

        /// <summary>
        /// Setting this runs the same recalculation as Qty.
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

        /// <summary>
        /// Setting this refreshes the view model's footer. It is assigned from GetGross in the
        /// Qty/Rate branch.
        /// </summary>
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
        /// Holds the two-decimal rounding of gross, set in the Qty/Rate branch.
        /// </summary>
        public decimal AssVal
        {
            get { return assVal; }
            set
            { 
                assVal = value;
                FirePropertyChanged("AssVal");
            }
        }

        public decimal CostPerUnit
        {
            get { return costPerUnit; }
            set
            {
                costPerUnit = value;
                FirePropertyChanged("CostPerUnit");
            }
        }

        public decimal TotalCost
        {
            get { return totalCost; }
            set
            {
                totalCost = value;
                FirePropertyChanged("TotalCost");
            }
        }

        public decimal AddCost
        {
            get { return addCost; }
            set
            {
                addCost = value;
                FirePropertyChanged("AddCost");
            }
        }

        /// <summary>
        /// Set by GetLineWiseOtherCosts as this row's share of the summary charges.
        /// </summary>
        public decimal AllocatedCharges
        {
            get { return allocatedCharges; }
            set
            {
                allocatedCharges = value;
                FirePropertyChanged("AllocatedCharges");
            }
        }

        /// <summary>
        /// Set by GetLineWiseOtherCosts as this row's share of the summary deductions.
        /// </summary>
        public decimal AllocatedDeduction
        {
            get { return allocatedDeduction; }
            set
            {
                allocatedDeduction = value;
                FirePropertyChanged("AllocatedDeduction");
            }
        }

        public string IndentDate
        {
            get { return indentDate; }
            set
            {
                indentDate = value;
                FirePropertyChanged("IndentDate");
            }
        }

        public string IndentNo
        {
            get { return indentNo; }
            set
            {
                indentNo = value;
                FirePropertyChanged("IndentNo");
            }
        }

        public int PendingTypeId
        {
            get { return pendingTypeId; }
            set
            {
                pendingTypeId = value;
                FirePropertyChanged("PendingTypeId");
            }
        }

        public string PendingVNo
        {
            get { return pendingVNo; }
            set
            {
                pendingVNo = value;
                FirePropertyChanged("PendingVNo");
            }
        }

        public string PendingDate
        {
            get { return pendingDate; }
            set
            {
                pendingDate = value;
                FirePropertyChanged("PendingDate");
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

        public decimal PendingQty
        {
            get { return pendingQty; }
            set
            {
                pendingQty = value;
                FirePropertyChanged("PendingQty");
            }
        }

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
        /// Backed by the narration field. When CopyProductNameToLineInfoInSales is set, it is
        /// overwritten with the product name each time a product is chosen.
        /// </summary>
        public string LineInfo
        {
            get { return narration; }
            set
            {
                narration = value;
                FirePropertyChanged("LineInfo");
            }
        }

        public long AgainestTransId
        {
            get { return againestTransId; }
            set
            {
                againestTransId = value;
                FirePropertyChanged("AgainestTransId");
            }
        }

        public int AgainestRNo
        {
            get { return againestRNo; }
            set
            {
                againestRNo = value;
                FirePropertyChanged("AgainestRNo");
            }
        }
    }
}
