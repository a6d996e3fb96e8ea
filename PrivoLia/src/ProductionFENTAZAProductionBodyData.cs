/*
 * Holds one body row of a production voucher and keeps its derived values in step while the row is
 * edited. Every property setter stores its value and calls FirePropertyChanged, which raises
 * PropertyChanged and then runs a rule keyed on the property name. Choosing a product pulls its
 * attributes, stock balances, default unit, price-list rate and pending sales-order quantity.
 * Changing the unit resolves a conversion factor, changing quantity or rate recomputes gross and
 * this row's share of voucher charges, and changing pack counts spreads quantities over size rows.
 * Rules set further properties, so one edit runs a chain of nested notifications that reads and
 * updates state held by the view model.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using TalleTor.LandevelEnums;
using System.Xml.Linq;
using TalleTor.Helpers;
using TalleTor.DataModel;
using TalleTor.Constants;
using System.Windows.Controls;


namespace PrivoLia
{
    /// <summary>
    /// PropertyChanged both refreshes bound controls and drives recalculation, because
    /// FirePropertyChanged applies the business rules after raising the event. Any setter can
    /// therefore trigger further setters before it returns.
    /// </summary>
    public class ProductionFENTAZAProductionBodyData : INotifyPropertyChanged
    {
        /// <summary>
        /// Database helper used in the shown code only by GetPendingSOQtyXElement, which sends it
        /// an XML request and parses the XML string it returns.
        /// </summary>
        private TalleTor.Helpers.DataConnHelper dch = new TalleTor.Helpers.DataConnHelper();

        #region PropertyChanged EventHandler
        public event PropertyChangedEventHandler PropertyChanged = (c, g) =>
        {
            // This Anonymous Method is to avoid the Null Reference Exception. 
        };
        #endregion

        /// <summary>
        /// Shared with the view model rather than owned by the row. The cascades read its
        /// _headerData, _summaryData, _chargesDeductionHeaderData and _bodyDataSource, and push
        /// totals back through UpdateFooterData.
        /// </summary>
        private ProductionFENTAZAProductionViewModel _viewModel;
        /// <summary>
        /// Master-data lookups for the selected product: attributes, preferences, base unit,
        /// alternative units, rates and stock balances.
        /// </summary>
        private MasterPropertiesHelper _mph;
        /// <summary>
        /// Only stores the view model and creates the helper. No rule runs here, so derived values
        /// stay at their field defaults until the first setter call.
        /// </summary>
        public ProductionFENTAZAProductionBodyData(ProductionFENTAZAProductionViewModel viewModel)
        {
            _viewModel = viewModel;
            this._mph = new MasterPropertiesHelper();
        }

        /// <summary>
        /// Both start as empty objects rather than null, so rules can read Product.Id and unit.Id
        /// before anything is chosen.
        /// </summary>
        private CommonMstData product = new CommonMstData();
        private CommonMstData unit = new CommonMstData();

        /// <summary>
        /// Factor from the chosen unit to the product's base unit. It is 1 when the two units
        /// match, otherwise the matching alternative unit's ConversionFactor, and the CF rule
        /// multiplies it into QtyInBase.
        /// </summary>
        private decimal cf = 0.000M;
        private decimal bomQty = 0.000M;
        private decimal finishedProductQty = 0.000M;
        private decimal qty = System.Convert.ToDecimal(0);



        private decimal rate = 0.000M;

        /// <summary>
        /// Line value before charges. GetGross fills it from either qty or qtyInBase, depending on
        /// a user option.
        /// </summary>
        private decimal gross = 0.000M;
        /// <summary>
        /// Backing field for the LineInfo property; no property of its own is named after it.
        /// </summary>
        private string narration = string.Empty;

        private string pendingVNo = string.Empty;
        private string pendingDate = string.Empty;
        private decimal pendingQty = 0.000M;
        private decimal pendingBalanceQty = 0.000M;

        private string indentNo = string.Empty;
        private string indentDate = string.Empty;
        private decimal addCost = 0.000M;



        private decimal totalCost = 0.000M;
        private decimal costPerUnit = 0.000M;
        /// <summary>
        /// Qty converted to base units as Qty * CF. It is refreshed whenever CF, Qty or Rate
        /// change.
        /// </summary>
        private decimal qtyInBase = 0.000M;

        private decimal assVal = 0.000M;
        private int pendingTypeId = 0;

        private long againestTransId = 0;
        private int againestRNo = 0;
        private int close = 0;



        private decimal charges = 0;
        private decimal deductions = 0;
        private decimal fgCost = 0.00M;
        private int select = 0;


        private MstType productsGroupMstType = new MstType();
        private CommonMstData grade = new CommonMstData();

        private decimal balance = 0.00M;

        private decimal pendingSalesOrderQty = 0.00M;
        private decimal reorderLevel = 0.00M;
        private decimal damagedQty = 0.00M;
        private decimal scrapQty = 0.00M;
        private string finishedProduct = string.Empty;
        private decimal rawMatBalance = 0.00M;
        private int rawMatBalCal = 0;
        private decimal bomPercentage = 0.00M;
        private decimal effectiveQty = 0.00M;

        private decimal weight = 0.00M;
        private CommonMstData scrap = new CommonMstData();
        private decimal scrapProductQty = 0.00M;
        private decimal consumedQty = 0.00M;
        private CommonMstData machine = new CommonMstData();
        private decimal consumedElUnits = 0.00M;
        private decimal weightLoss = 0.00M;
        private decimal consumedWeight = 0.00M;
        private CommonMstData component = new CommonMstData();
        private decimal sdamagedQty = 0.00M;
        private decimal sscrapQty = 0.00M;
        private decimal fgrmQty = 0.00M;
        private decimal srmQty = 0.00M;
        private decimal drmQty = 0.00M;
        private int isMasterBatch = 0;
        private int isSWR = 0;
        private string productBrand = string.Empty;
        private CommonMstData color = new CommonMstData();
        /// <summary>
        /// Per-size rows for this line. The pack rules overwrite their Qty and AllocatedQty, then
        /// set the row's Qty from their sums. Replacing the list raises no notification, because it
        /// is a plain field.
        /// </summary>
        public List<ProductsSizeWiseQtyData> SizesDataSource = new List<ProductsSizeWiseQtyData>();
        private string pendingOrderVNo = string.Empty;
        private string pendingOrderDate = string.Empty;
        private string pendingOrderRefBillNo = string.Empty;
        private string pendingOrderRefBillDate = string.Empty;
        private string productGroup = string.Empty;
        private string planningVNo = string.Empty;
        private CommonMstData branch = new CommonMstData();
        private CommonMstData location = new CommonMstData();
        private CommonMstData party = new CommonMstData();

        private bool isDataSaved = false;

        private CommonMstData category = new CommonMstData();
        private bool issued = false;
        private decimal rawMaterialBalance = 0.00M;
        private long finishedProductId = 0;
        private string deliveryDate = string.Empty;
        private bool required = false;
        private decimal rejectedQty = 0.00M;
        private string pVNO = string.Empty;

        private bool detailIssued = false;

        private long salesOrderTransId = 0;
        private List<ProductionFENTAZABarcodesData> barcodesDataList = new List<ProductionFENTAZABarcodesData>();
        /// <summary>
        /// Plain public list with no setter logic, so assigning a new list fires no rule.
        /// </summary>
        public List<ProductionFENTAZAPacksWiseAllocationData> PacksWiseAllocationDataSource = new List<ProductionFENTAZAPacksWiseAllocationData>();
        private string narration1 = string.Empty;
        private bool barcodeGeneration = false;

        private string index = string.Empty;
        private CommonMstData saleOrderBin = new CommonMstData();

        private CommonMstData saleOrderBranch = new CommonMstData();

        private CommonMstData saleOrderLocation = new CommonMstData();

        /// <summary>
        /// Pack counts used by the size distribution. pendingBalancePacks is the divisor for each
        /// size's per-pack quantity, and planningNoofPacks holds NoofPacks minus
        /// AllocatedNoofPacks.
        /// </summary>
        private decimal pendingPacks = 0;
        private decimal pendingBalancePacks = 0;
        private decimal noofPacks = 0;
        private int menuItemId = 0;
        private decimal sizesQtyPerPack = 0;
        /// <summary>
        /// Stored as a long flag. Both size distribution methods act only when it equals 1.
        /// </summary>
        private long isPacksWiseOrder = 0;
        private decimal originalOrderPendingQty = 0;
        private decimal allocatedNoofPacks = 0;
        private decimal planningNoofPacks = 0;
        private decimal allocatedQty = 0;
        private bool isAutomaticPlanningOfAllocData = false;
        private long originalTransId = 0;
        private decimal receivedBalancePacks;
        private CommonMstData storageBin = new CommonMstData();
        private CommonMstData stage = new CommonMstData();
        private CommonMstData size = new CommonMstData();
        private CommonMstData sizeSet = new CommonMstData();
        private string productCategory = string.Empty;
        private string productSubCategory = string.Empty;
        private decimal allocatedCharges = 0.00M;
        private decimal allocatedDeduction = 0.00M;


        /// <summary>
        /// Raises the event first, then applies the rule for the named property. Rules replace null
        /// references with empty objects, recompute dependent values and call the view model. Each
        /// dependent setter re-enters this method, so a rule's effects cascade in the order its
        /// statements run.
        /// </summary>
        public void FirePropertyChanged(string propertyName)
        {
            // The handler starts as an empty lambda and no shown code clears it, so in practice
            // this test passes and the rules below run. An empty or null property name skips both
            // the event and the rules.
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // The event is raised before the rules run, so listeners first see the new raw
                    // value; recomputed properties then raise their own events.
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    #region Property conditions

                    // The reset pattern used in this chain: assigning a fresh object re-enters
                    // this method with the same name, the value is no longer null on the second
                    // pass, and the recursion stops after one extra level.
                    if (propertyName.Equals("Branch"))
                    {
                        if (Branch == null)
                        {
                            Branch = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("Location"))
                    {
                        if (Location == null)
                        {
                            Location = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("StorageBin"))
                    {
                        if (StorageBin == null)
                        {
                            StorageBin = new CommonMstData();
                        }

                    }
                    else if (propertyName.Equals("Party"))
                    {
                        if (Party == null)
                        {
                            Party = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("Product"))
                    {
                        // A null product is replaced by an empty one, whose nested pass runs the
                        // whole product rule with an empty product.
                        if (Product == null)
                        {
                            Product = new CommonMstData();
                        }
                        if (Product != null)
                        {
                            // Fills group, brand, category and sub-category text for display from
                            // the master data.
                            SetProductAttributes();
                            Balance = _mph.GetTotalBalanceOfTheProduct(Product);
                            // Raw-material balance is tied to FinishedProductId, so that id should
                            // be assigned before Product if the balance is to match the finished
                            // product.
                            RawMaterialBalance = _mph.GetFinishedProductLocationWiseBalanceOfTheRawMaterial(product.Id, FinishedProductId);
                            // When the user option is on, the product name overwrites any line
                            // info already typed.
                            if (LoginUserOptions.CopyProductNameToLineInfoInSales)
                            {
                                LineInfo = product.Name;
                            }
                            ItemPreferencesData prefDS = _mph.GetMstPreferencesDataByGivenId(Product.Id);
                            MstBaseUnitData baseUnitDS = _mph.GetMstBaseUnitDataByGivenId(Product.Id);
                            // The preferred sales unit wins when it has a positive id, otherwise
                            // the base unit is used. Setting Unit runs the Unit rule, which
                            // resolves CF and reprices before the next line runs.
                            if (prefDS.SalesUnit.Id > 0)
                            {
                                Unit = prefDS.SalesUnit;
                            }
                            else
                            {
                                Unit = baseUnitDS.BaseUnit;
                            }
                            // Size set comes from product preferences. Its setter only notifies.
                            SizeSet = prefDS.SizeSets;
                            // Reprices for the unit that is now final. It reads the header's price
                            // list and date, so header data must be set before a product is
                            // chosen.
                            SetRateMRPAndDiscRateByChangeOfProductOrUnit();

                            // Recomputes this row's share of voucher charges and deductions, then
                            // refreshes the footer.
                            GetLineWiseOtherCosts();
                            // The header's finished-product quantity is copied only when positive,
                            // so a zero header value keeps the row's own value.
                            if (_viewModel._headerData.FinishedProductQty > 0)
                            {
                                FinishedProductQty = _viewModel._headerData.FinishedProductQty;
                            }
                            // Asks the database for the quantity still pending on sales orders for
                            // this product and stores it in PendingSalesOrderQty.
                            GetPendingSOQtyXElement(Product.Id, PendingType.SalesOrder);
                            // Weight comes from the base-unit record, not from the chosen unit.
                            Weight = baseUnitDS.Weight;
                        }
                        else
                        {
                            Unit = new CommonMstData();
                            CF = 0;
                            Qty = 0;
                            Rate = 0;
                        }
                    }
                    else if (propertyName.Equals("Unit"))
                    {
                        if (Unit == null)
                        {
                            Unit = new CommonMstData();
                        }
                        // The base unit is looked up from the current Product on every unit
                        // change, including the extra pass caused by the null reset above.
                        MstBaseUnitData baseUnitDS = _mph.GetMstBaseUnitDataByGivenId(Product.Id);
                        // Example: the base unit is a piece and the chosen unit is a box whose
                        // alternative-unit conversion factor is 12. This test fails, the loop
                        // finds the box, CF becomes 12, and the CF rule sets QtyInBase to Qty *
                        // 12.
                        if (baseUnitDS.BaseUnit.Id == Unit.Id)
                        {
                            CF = 1;
                        }
                        else
                        {
                            var altUnitDSList = new MasterPropertiesHelper().
                                  GetMstAlternativeUnitsDataListByGivenId(product.Id);
                            foreach (ItemAlternativeUnitsData dsAlt in altUnitDSList)
                            {
                                if (dsAlt.AlternativeUnit.Id == Unit.Id)
                                {
                                    CF = dsAlt.ConversionFactor;
                                    // The first matching alternative unit wins. If no alternative
                                    // matches, CF keeps its previous value and QtyInBase is not
                                    // recomputed.
                                    break;
                                }
                            }
                        }
                        // Rates are stored per unit, so the rate is looked up again for the new
                        // unit. Setting Rate then reruns the Qty/Rate rule.
                        SetRateMRPAndDiscRateByChangeOfProductOrUnit();
                    }
                    else if (propertyName.Equals("CF"))
                    {
                        // Changing CF alone recomputes only the base quantity. Gross is not
                        // refreshed here, even when gross is based on base quantity.
                        QtyInBase = Qty * CF;
                    }
                    else if (propertyName.Equals("AllocatedNoofPacks"))
                    {
                        // Example: NoofPacks 10 and AllocatedNoofPacks 4 give PlanningNoofPacks 6.
                        // PlanningNoofPacks must be set before SetSizeWiseDataSource, which reads
                        // the field.
                        PlanningNoofPacks = NoofPacks - AllocatedNoofPacks;
                        // Allocated quantity uses the session-wide pairs-per-pack figure. With 12
                        // per pack, 4 allocated packs give 48.
                        AllocatedQty = AllocatedNoofPacks * LoginUserSession._noofPairsInAPack;
                        SetSizeWiseDataSource();
                        // The line quantity is the planned plus allocated quantity over all size
                        // rows. Setting Qty then runs the Qty rule for gross and costs.
                        Qty = SizesDataSource.Sum(x => x.Qty) + SizesDataSource.Sum(x => x.AllocatedQty);
                    }
                    else if (propertyName.Equals("NoofPacks"))
                    {
                        // The menu check reads the view model's _menuItemId, not this row's
                        // MenuItemId property. Material requisition lines use the per-size fill-up
                        // instead of the proportional split.
                        if(_viewModel != null && _viewModel._menuItemId == System.Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.MaterialRequisition))
                        {
                            SetSizeWiseDataSourceForMRFromProduction();
                        }
                        else
                        {
                            // Packs are planned only when the entered count covers what is already
                            // allocated.
                            if (NoofPacks >= AllocatedNoofPacks)
                            {
                                PlanningNoofPacks = NoofPacks - AllocatedNoofPacks;
                                SetSizeWiseDataSource();
                                Qty = SizesDataSource.Sum(x => x.Qty) + SizesDataSource.Sum(x => x.AllocatedQty);
                            }
                            else if (NoofPacks > 0)
                            {
                                // Example: 5 packs are allocated and 3 are entered. NoofPacks is
                                // reset to 0, and that nested pass matches neither branch because
                                // 0 >= 5 and 0 > 0 are both false. PlanningNoofPacks then becomes
                                // 0, while size rows and Qty are left as they were.
                                NoofPacks = 0;
                                PlanningNoofPacks = 0;
                            }
                        }
                    }
                    else if (propertyName.Equals("Qty") ||
                             propertyName.Equals("Rate"))
                    {
                        // Base quantity must be refreshed before GetGross, because GetGross reads
                        // the field qtyInBase when the base-quantity option is on.
                        QtyInBase = Qty * CF;
                        // Setting Gross runs the Gross rule, which refreshes the footer.
                        Gross = GetGross();
                        // Assessable value equals gross, rounded to 2 decimals; for example,
                        // 10.005 becomes 10.00 under the default banker's rounding.
                        AssVal = Math.Round(GetAssessableValue(), 2);
                        // Finished-goods cost always uses Qty * Rate, whatever the gross option.
                        // Example: Qty 10 and Rate 2.5 give FGCost 25; with CF 12, QtyInBase is
                        // 120, and Gross is 300 if the base-quantity option is on.
                        FGCost = Qty * Rate;
                        // A change in this row's quantity or gross changes its share of voucher
                        // charges, so the allocation is redone.
                        GetLineWiseOtherCosts();

                    }
                    else if (propertyName.Equals("Gross"))
                    {
                        // Any gross change refreshes footer totals on the view model.
                        _viewModel.UpdateFooterData();
                    }
                    else if (propertyName.Equals("Grade"))
                    {
                        if (Grade == null)
                        {
                            Grade = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("Machine"))
                    {
                        if (Machine == null)
                        {
                            Machine = new CommonMstData();
                        }

                    }
                    else if (propertyName.Equals("ProductsGroupMstType"))
                    {
                        if (ProductsGroupMstType == null)
                        {
                            ProductsGroupMstType = new MstType();
                        }

                    }
                    else if (propertyName.Equals("Scrap"))
                    {
                        if (Scrap == null)
                        {
                            Scrap = new CommonMstData();
                        }

                    }
                    else if (propertyName.Equals("Component"))
                    {
                        if (Component == null)
                        {
                            Component = new CommonMstData();
                        }
                        // Component balance is read for the header's branch, location and adhoc
                        // bin. It is 0 unless all three ids and the component id are positive and
                        // a matching balance row exists.
                        if (Component != null)
                        {
                            Balance = GetBalanceByBranchAndLocation(_viewModel._headerData.Branch.Id, _viewModel._headerData.Location.Id, _viewModel._headerData.AdhocBin.Id, Component);
                        }
                    }
                    #endregion

                }
            }
        }

        /// <summary>
        /// Splits the pending order quantity of each size in proportion to the planned and
        /// allocated pack counts. It reads the fields directly, so callers set PlanningNoofPacks
        /// and AllocatedNoofPacks first.
        /// </summary>
        private void SetSizeWiseDataSource()
        {
            if (IsPacksWiseOrder == 1)
            {
                // When more packs are entered than remain pending, the size rows are left
                // untouched, but callers still sum them into Qty.
                if (noofPacks <= pendingBalancePacks)
                {
                    foreach (ProductsSizeWiseQtyData ds in SizesDataSource)
                    {
                        if (ds.PendingBalQty > 0)
                        {
                            if (pendingBalancePacks > 0)
                            {
                                // Per-pack quantity for the size. Example: PendingBalQty 24 over 4
                                // pending packs is 6 per pack, so 3 planned packs give Qty 18 and
                                // 1 allocated pack gives AllocatedQty 6. Rows with nothing pending
                                // keep their old values.
                                decimal result = ds.PendingBalQty / pendingBalancePacks;
                                ds.Qty = result * planningNoofPacks;
                                ds.AllocatedQty = result * allocatedNoofPacks;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// For material requisitions, fills each size up to SizesQtyPerPack * noofPacks by taking
        /// whole pending balances from that size's rows in list order. Only rows with a positive
        /// size id are touched, but all rows count in the final Qty.
        /// </summary>
        private void SetSizeWiseDataSourceForMRFromProduction()
        {
            if(IsPacksWiseOrder == 1)
            {
                if(noofPacks <= pendingBalancePacks)
                {
                    // Distinct size ids, so rows sharing a size are filled together against one
                    // target.
                    List<long> givenSizesList = SizesDataSource.Where(x => x.Size.Id > 0).Select(x => x.Size.Id).Distinct().ToList();

                    if (givenSizesList != null && givenSizesList.Count > 0)
                    {
                        foreach (var sizeId in givenSizesList)
                        {
                            var sizeRows = SizesDataSource.Where(x => x.Size.Id.Equals(sizeId)).ToList();
                            if (sizeRows != null && sizeRows.Count > 0)
                            {
                                // Once a row takes a partial quantity, later rows of the same size
                                // are set to 0.
                                bool isQtyAssigned = false;
                                decimal sumQty = 0;
                                foreach (ProductsSizeWiseQtyData givenSizeRow in sizeRows)
                                {
                                    if (isQtyAssigned)
                                    {
                                        givenSizeRow.Qty = 0;
                                    }
                                    else
                                    {
                                        // The target uses the current row's SizesQtyPerPack.
                                        // Example: 2 per pack and 5 packs give a target of 10.
                                        // Rows pending 4, 3 and 8 receive 4, then 3, then only the
                                        // remaining 3, and any later row receives 0.
                                        if (givenSizeRow.PendingBalQty > ((givenSizeRow.SizesQtyPerPack * noofPacks) - sumQty))
                                        {
                                            givenSizeRow.Qty = ((givenSizeRow.SizesQtyPerPack * noofPacks) - sumQty);
                                            isQtyAssigned = true;
                                        }
                                        else
                                        {
                                            // The row's whole pending balance fits in what
                                            // remains, so the row takes all of it and the running
                                            // sum grows.
                                            givenSizeRow.Qty = givenSizeRow.PendingBalQty;
                                            sumQty = sumQty + givenSizeRow.Qty;
                                        }
                                    }
                                }
                            }
                        }
                        // Line quantity is the sum over every size row. Setting Qty runs the Qty
                        // rule, so gross and costs follow.
                        Qty = SizesDataSource.Sum(x => x.Qty);
                    }
                }

            }
        }



        /// <summary>
        /// This method Sets the Rate By Change of value in Product and Unit
        /// </summary>
        public void SetRateMRPAndDiscRateByChangeOfProductOrUnit()
        {
            // The header date and price list choose which rate applies. Without a positive
            // price-list id, the rate becomes 0.
            DateTime headerDate = _viewModel._headerData.Date;
            long headerPriceListId = _viewModel._headerData.PriceList.Id;
            if (headerPriceListId > 0)
            {
                List<ItemRatesData> itemRatesDSList = new List<ItemRatesData>();
                itemRatesDSList = _mph.GetMstRatesDataByGivenId(Product.Id);
                if (itemRatesDSList.Count > 0)
                {
                    // The filter keeps rates for the header's price list and the row's current
                    // unit that took effect on or before the header date. Sorting newest first
                    // puts the latest such rate at index 0. A rate effective after the header date
                    // is ignored.
                    IEnumerable<ItemRatesData> itemRatesDSFilter =
                        itemRatesDSList.OrderByDescending(rd => rd.EffectiveFrom).
                        Where(rd => rd.EffectiveFrom <= headerDate).
                        Where(rd => rd.PriceList.Id.Equals(headerPriceListId)).
                        Where(rd => rd.Unit.Id.Equals(unit.Id));
                    List<ItemRatesData> itemRatesDSList2 = itemRatesDSFilter.ToList();
                    if (itemRatesDSList2.Count() > 0)
                    {
                        // Setting Rate runs the Qty/Rate rule, so gross, FGCost and charge shares
                        // are recomputed immediately.
                        Rate = itemRatesDSList2[0].Rate;
                    }
                    else
                    {
                        // No applicable rate gives 0, not the previous rate.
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
        /// The user option chooses whether price applies per base unit or per entered unit.
        /// Example: Qty 2, CF 12 and rate 5 give 120 on base quantity, or 10 otherwise.
        /// </summary>
        private decimal GetGross()
        {
            if (LoginUserOptions.CalculateRateOnBaseQtyInSales)
            {
                return qtyInBase * rate;
            }
            else
            {
                return qty * rate;
            }

        }

        /// <summary>
        /// Only display text changes here. Group name comes from the product itself; brand,
        /// category and sub-category come from its attribute record.
        /// </summary>
        private void SetProductAttributes()
        {
            ItemAttributesData attrDS = _mph.GetMstAttributesDataByGivenId(Product.Id);
            ProductGroup = product.Group.Name;
            ProductBrand = attrDS.Brand.Name;
            ProductCategory = attrDS.Category.Name;
            ProductSubCategory = attrDS.SubCategory.Name;
        }

        /// <summary>
        /// Assessable value currently equals gross; the caller rounds it.
        /// </summary>
        private decimal GetAssessableValue()
        {
            return gross;
        }

        /// <summary>
        /// Shares the voucher's summary charges and deductions across product lines, by quantity
        /// when ByQty is 1 and otherwise by gross. Example: charges 100, this line's Qty 10 and
        /// total Qty 40 give AllocatedCharges 25. The footer is refreshed on every path.
        /// </summary>
        public void GetLineWiseOtherCosts()
        {
            // Totals cover only body rows with a positive product id, taken from the view model's
            // body source.
            decimal totalQty = GetTotalQtyOfDataSource();
            decimal totGross = GetTotalGrossOfDataSource();
            if (totalQty > 0)
            {
                // If totals exist but this row has no product, its previous allocated values are
                // kept.
                if (Product.Id > 0)
                {
                    if (_viewModel._chargesDeductionHeaderData.ByQty.Equals(1))
                    {
                        AllocatedCharges = ((_viewModel._summaryData.Charges * qty) / totalQty);
                        AllocatedDeduction = ((_viewModel._summaryData.Deductions * qty) / totalQty);
                    }
                    else
                    {
                        // By-gross allocation needs a positive total gross to divide by; otherwise
                        // both shares become 0.
                        if (totGross > 0)
                        {
                            AllocatedCharges = ((_viewModel._summaryData.Charges * gross) / totGross);
                            AllocatedDeduction = ((_viewModel._summaryData.Deductions * gross) / totGross);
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
        /// <summary>
        /// Sums Qty over body rows that have a product; rows with no product selected are skipped.
        /// </summary>
        private decimal GetTotalQtyOfDataSource()
        {
            return _viewModel._bodyDataSource.Where(x => x.Product.Id > 0).Sum(x => x.Qty);
        }
        /// <summary>
        /// Sums Gross over the same product rows, as the divisor for by-gross allocation.
        /// </summary>
        private decimal GetTotalGrossOfDataSource()
        {
            return _viewModel._bodyDataSource.Where(x => x.Product.Id > 0).Sum(x => x.Gross);
        }
        #region GetBalanceByBranchAndLocation
        /// <summary>
        /// Stock balance of one product at one branch, location and storage bin. It returns 0 when
        /// any id is not positive, when no balances exist, or when no row matches.
        /// </summary>
        public decimal GetBalanceByBranchAndLocation(long branchId, long locationId, long storageBinId, CommonMstData givenProduct)
        {
            if (givenProduct.Id > 0 && storageBinId > 0 && branchId > 0 && locationId > 0)
            {
                List<ItemBalanceData> balDSList = _mph.GetProductMstBalanceDataByGivenId(givenProduct.Id);
                if (balDSList != null && balDSList.Count > 0)
                {
                    List<ItemBalanceData> balDSList2 = balDSList.Where(x => x.BranchId.Equals(branchId) && x.LocationId.Equals(locationId) && x.StorageBinId.Equals(storageBinId)).ToList(); ;
                    if (balDSList2 != null && balDSList2.Count > 0)
                    {
                        // The first matching balance row is used, so any further rows for the same
                        // place are ignored.
                        return balDSList2[0].Balance;
                    }
                }
            }
            return 0;
        }
        #endregion


        /// <summary>
        /// Sends the item id and pending type as attributes of one XML element under a
        /// SalesOrderData root, and reads the PendingQty attribute back from the reply's child
        /// elements.
        /// </summary>
        public void GetPendingSOQtyXElement(long pendingItemId, PendingType pendingTypeId)
        {
            XElement productListObjectToPass = new XElement("SalesOrderData",
                                              new XElement("PendingSalesOrderQtyData",
                                               new XAttribute("PendingItemId", pendingItemId), new XAttribute("PendingTypeId", Convert.ToInt32(pendingTypeId))
                                                             )
                                                  );
            // The stored procedure and transaction type are passed by their enum names as text.
            string serverResult = dch.GetResultFromDataBase(SPName.PendingSalesOrderQtyGet.ToString(), productListObjectToPass, TransType.PendingSalesOrder.ToString());

            if (!String.IsNullOrEmpty(serverResult))
            {
                XElement productListObjectFromPass = XElement.Parse(serverResult);
                // Each child overwrites the value, so the last child's PendingQty wins. A reply
                // with no children keeps the previous value, and a child without PendingQty makes
                // .Value throw.
                foreach (XElement trans in productListObjectFromPass.Elements())
                {
                    PendingSalesOrderQty = Convert.ToDecimal(trans.Attribute("PendingQty").Value);
                }
            }
            else
            {
                // An empty or null reply sets the pending quantity to 0.
                PendingSalesOrderQty = 0;
            }
        }
        #region Public Properties
        #region Product & Prices Related Properties

        /// <summary>
        /// Setting null is reset to an empty object by the rule, so reading StorageBin.Id does not
        /// fail.
        /// </summary>
        public CommonMstData StorageBin
        {
            get { return storageBin; }
            set
            {
                storageBin = value;
                FirePropertyChanged("StorageBin");
            }
        }
        public decimal ReceivedBalancePacks
        {
            get { return receivedBalancePacks; }
            set
            {
                receivedBalancePacks = value;
                FirePropertyChanged("ReceivedBalancePacks");
            }
        }

        public long OriginalTransId
        {
            get { return originalTransId; }
            set
            {
                originalTransId = value;
                FirePropertyChanged("OriginalTransId");
            }
        }
        public bool IsAutomaticPlanningOfAllocData
        {
            get { return isAutomaticPlanningOfAllocData; }
            set
            {
                isAutomaticPlanningOfAllocData = value;
                FirePropertyChanged("IsAutomaticPlanningOfAllocData");
            }
        }
        /// <summary>
        /// Set by the AllocatedNoofPacks rule as allocated packs times pairs per pack. Its own rule
        /// only notifies.
        /// </summary>
        public decimal AllocatedQty
        {
            get { return allocatedQty; }
            set
            {
                allocatedQty = value;
                FirePropertyChanged("AllocatedQty");
            }
        }
        /// <summary>
        /// Read as a field by SetSizeWiseDataSource, so it must be current before that method runs.
        /// </summary>
        public decimal PlanningNoofPacks
        {
            get { return planningNoofPacks; }
            set
            {
                planningNoofPacks = value;
                FirePropertyChanged("PlanningNoofPacks");
            }
        }
        /// <summary>
        /// Changing it recomputes planned packs, allocated quantity, size rows and Qty.
        /// </summary>
        public decimal AllocatedNoofPacks
        {
            get { return allocatedNoofPacks; }
            set
            {
                allocatedNoofPacks = value;
                FirePropertyChanged("AllocatedNoofPacks");
            }
        }
        public decimal OriginalOrderPendingQty
        {
            get { return originalOrderPendingQty; }
            set
            {
                originalOrderPendingQty = value;
                FirePropertyChanged("OriginalOrderPendingQty");
            }
        }
        /// <summary>
        /// Size distribution runs only when this equals 1.
        /// </summary>
        public long IsPacksWiseOrder
        {
            get { return isPacksWiseOrder; }
            set
            {
                isPacksWiseOrder = value;
                FirePropertyChanged("IsPacksWiseOrder");
            }
        }
        public decimal SizesQtyPerPack
        {
            get { return sizesQtyPerPack; }
            set
            {
                sizesQtyPerPack = value;
                FirePropertyChanged("SizesQtyPerPack");
            }
        }
        /// <summary>
        /// Only notifies. The NoofPacks rule checks the view model's menu id instead.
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
        /// Divisor in the proportional size split. When it is 0, size rows are not recomputed.
        /// </summary>
        public decimal PendingBalancePacks
        {
            get { return pendingBalancePacks; }
            set
            {
                pendingBalancePacks = value;
                FirePropertyChanged("PendingBalancePacks");
            }
        }
        public decimal PendingPacks
        {
            get { return pendingPacks; }
            set
            {
                pendingPacks = value;
                FirePropertyChanged("PendingPacks");
            }
        }
        /// <summary>
        /// Changing it recomputes planned packs and sizes, or resets it to 0 when it falls below
        /// allocated packs, unless the view model is on material requisition.
        /// </summary>
        public decimal NoofPacks
        {
            get { return noofPacks; }
            set
            {
                noofPacks = value;
                FirePropertyChanged("NoofPacks");
            }
        }
        public CommonMstData SaleOrderLocation
        {
            get { return saleOrderLocation; }
            set
            {
                saleOrderLocation = value;
                FirePropertyChanged("SaleOrderLocation");
            }
        }
        

        public CommonMstData SaleOrderBranch
        {
            get { return saleOrderBranch; }
            set
            {
                saleOrderBranch = value;
                FirePropertyChanged("SaleOrderBranch");
            }
        }

        public CommonMstData SaleOrderBin
        {
            get { return saleOrderBin; }
            set
            {
                saleOrderBin = value;
                FirePropertyChanged("SaleOrderBin");
            }
        }



        public string Index
        {
            get { return index; }
            set
            {
                index = value;
                FirePropertyChanged("Index");
            }
        }

        public bool BarcodeGeneration
        {
            get { return barcodeGeneration; }
            set
            {
                barcodeGeneration = value;
                FirePropertyChanged("BarcodeGeneration");
            }
        }

        public string Narration1
        {
            get { return narration1; }
            set
            {
                narration1 = value;
                FirePropertyChanged("Narration1");
            }
        }
        public int IsSWR
        {
            get { return isSWR; }
            set
            {
                isSWR = value;
                FirePropertyChanged("IsSWR");
            }
        }

        public List<ProductionFENTAZABarcodesData> BarcodesDataList
        {
            get { return barcodesDataList; }
            set
            {
                barcodesDataList = value;
                FirePropertyChanged("BarcodesDataList");
            }
        }
        public long SalesOrderTransId
        {
            get { return salesOrderTransId; }
            set
            {
                salesOrderTransId = value;
                FirePropertyChanged("SalesOrderTransId");
            }
        }


        public bool DetailIssued
        {
            get { return detailIssued; }
            set
            {
                detailIssued = value;
                FirePropertyChanged("DetailIssued");
            }
        }
        public string PVNO
        {
            get { return pVNO; }
            set
            {
                pVNO = value;
                FirePropertyChanged("PVNO");
            }
        }


        public decimal RejectedQty
        {
            get { return rejectedQty; }
            set
            {
                rejectedQty = value;
                FirePropertyChanged("RejectedQty");
            }
        }
        public bool Required
        {
            get { return required; }
            set
            {
                required = value;
                FirePropertyChanged("Required");
            }
        }
        public string DeliveryDate
        {
            get { return deliveryDate; }
            set
            {
                deliveryDate = value;
                FirePropertyChanged("DeliveryDate");
            }
        }
        public long FinishedProductId
        {
            get { return finishedProductId; }
            set
            {
                finishedProductId = value;
                FirePropertyChanged("FinishedProductId");
            }
        }
        public decimal RawMaterialBalance
        {
            get { return rawMaterialBalance; }
            set
            {
                rawMaterialBalance = value;
                FirePropertyChanged("RawMaterialBalance");
            }
        }
        public bool Issued
        {
            get { return issued; }
            set
            {
                issued = value;
                FirePropertyChanged("Issued");
            }
        }
        public CommonMstData Category
        {
            get { return category; }
            set
            {
                category = value;
                FirePropertyChanged("Category");
            }
        }


        public CommonMstData Stage
        {
            get { return stage; }
            set
            {
                stage = value;
                FirePropertyChanged("Stage");
            }
        }


        public bool IsDataSaved
        {
            get { return isDataSaved; }
            set
            {
                isDataSaved = value;
                FirePropertyChanged("IsDataSaved");
            }
        }
        /// <summary>
        /// Read-only view of the header's reference bill number. It returns an empty string when
        /// the view model, header or value is null.
        /// </summary>
        public string RefBillNo
        {
            get
            {
                if (_viewModel != null && _viewModel._headerData != null && _viewModel._headerData.RefBillNo != null)
                    return _viewModel._headerData.RefBillNo;
                else
                    return string.Empty;
            }
        }

        /// <summary>
        /// Header reference bill date as day-month-year separated by dashes; empty when the view
        /// model or header is null.
        /// </summary>
        public string RefBillDateAsddMMyyyy
        {
            get
            {
                if (_viewModel != null && _viewModel._headerData != null && _viewModel._headerData.RefBillDate != null)
                    return _viewModel._headerData.RefBillDate.ToString("dd-MM-yyyy");
                else
                    return string.Empty;
            }
        }

        /// <summary>
        /// Header voucher date in the same day-month-year form.
        /// </summary>
        public string DateAsddMMyyyy
        {
            get
            {
                if (_viewModel != null && _viewModel._headerData != null && _viewModel._headerData.Date != null)
                    return _viewModel._headerData.Date.ToString("dd-MM-yyyy");
                else
                    return string.Empty;
            }
        }

        /// <summary>
        /// Header voucher date as year-month-day, a sortable form.
        /// </summary>
        public string DateAsyyyyMMdd
        {
            get
            {
                if (_viewModel != null && _viewModel._headerData != null && _viewModel._headerData.Date != null)
                    return _viewModel._headerData.Date.ToString("yyyy-MM-dd");
                else
                    return string.Empty;
            }
        }


        public string Remarks
        {
            get
            {
                if (_viewModel != null && _viewModel._headerData != null && _viewModel._headerData.Remarks != null)
                    return _viewModel._headerData.Remarks;
                else
                    return string.Empty;
            }

        }

        /// <summary>
        /// Returns the header's voucher type, or a fresh empty object so callers can read Id
        /// safely.
        /// </summary>
        public CommonMstData VoucherType
        {
            get
            {
                if (_viewModel != null && _viewModel._headerData != null && _viewModel._headerData.VoucherType != null)
                    return _viewModel._headerData.VoucherType;
                else
                    return new CommonMstData();
            }
        }

        public CommonMstData Executive
        {
            get
            {
                if (_viewModel != null && _viewModel._headerData != null && _viewModel._headerData.Executive != null)
                    return _viewModel._headerData.Executive;
                else
                    return new CommonMstData();
            }
        }

        /// <summary>
        /// A null value is replaced by an empty object through the Location rule.
        /// </summary>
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
        /// <summary>
        /// A null value is replaced by an empty object through the Branch rule.
        /// </summary>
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

        /// <summary>
        /// A null value is replaced by an empty object through the Party rule.
        /// </summary>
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
        public string PlanningVNo
        {
            get
            {
                return planningVNo;
            }
            set
            {
                planningVNo = value;
                FirePropertyChanged("PlanningVNo");
            }
        }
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
        public string PendingOrderVNo
        {
            get
            {
                return pendingOrderVNo;
            }
            set
            {
                pendingOrderVNo = value;
                FirePropertyChanged("PendingOrderVNo");
            }
        }
        public string PendingOrderDate
        {
            get
            {
                return pendingOrderDate;
            }
            set
            {
                pendingOrderDate = value;
                FirePropertyChanged("PendingOrderDate");
            }
        }
        public string PendingOrderRefBillNo
        {
            get
            {
                return pendingOrderRefBillNo;
            }
            set
            {
                pendingOrderRefBillNo = value;
                FirePropertyChanged("PendingOrderRefBillNo");
            }
        }
        public string PendingOrderRefBillDate
        {
            get
            {
                return pendingOrderRefBillDate;
            }
            set
            {
                pendingOrderRefBillDate = value;
                FirePropertyChanged("PendingOrderRefBillDate");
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


        public int IsMasterBatch
        {
            get
            {
                return isMasterBatch;
            }
            set
            {
                isMasterBatch = value;
                FirePropertyChanged("IsMasterBatch");
            }
        }
        public decimal DRMQty
        {
            get
            {
                return drmQty;
            }
            set
            {
                drmQty = value;
                FirePropertyChanged("DRMQty");
            }
        }
        public decimal FGRMQty
        {
            get
            {
                return fgrmQty;
            }
            set
            {
                fgrmQty = value;
                FirePropertyChanged("FGRMQty");
            }
        }

        public decimal SRMQty
        {
            get
            {
                return srmQty;
            }
            set
            {
                srmQty = value;
                FirePropertyChanged("SRMQty");
            }
        }

        public decimal SDamagedQty
        {
            get
            {
                return sdamagedQty;
            }
            set
            {
                sdamagedQty = value;
                FirePropertyChanged("SDamagedQty");
            }
        }
        public decimal SScrapQty
        {
            get
            {
                return sscrapQty;
            }
            set
            {
                sscrapQty = value;
                FirePropertyChanged("SScrapQty");
            }
        }
        /// <summary>
        /// Changing it looks up its stock balance at the header's branch, location and adhoc bin
        /// and writes it to Balance.
        /// </summary>
        public CommonMstData Component
        {
            get
            {
                return component;
            }
            set
            {
                component = value;
                FirePropertyChanged("Component");
            }
        }

        public decimal WeightLoss
        {
            get
            {
                return weightLoss;
            }
            set
            {
                weightLoss = value;
                FirePropertyChanged("WeightLoss");
            }
        }

        public decimal ConsumedWeight
        {
            get
            {
                return consumedWeight;
            }
            set
            {
                consumedWeight = value;
                FirePropertyChanged("ConsumedWeight");
            }
        }

        public decimal ConsumedElUnits
        {
            get
            {
                return consumedElUnits;
            }
            set
            {
                consumedElUnits = value;
                FirePropertyChanged("ConsumedElUnits");
            }
        }

        public CommonMstData Machine
        {
            get
            {
                return machine;
            }
            set
            {
                machine = value;
                FirePropertyChanged("Machine");
            }
        }

        public decimal ConsumedQty
        {
            get
            {
                return consumedQty;
            }
            set
            {
                consumedQty = value;
                FirePropertyChanged("ConsumedQty");
            }
        }

        public decimal ScrapProductQty
        {
            get
            {
                return scrapProductQty;
            }
            set
            {
                scrapProductQty = value;
                FirePropertyChanged("ScrapProductQty");
            }
        }

        public CommonMstData Scrap
        {
            get
            {
                return scrap;
            }
            set
            {
                scrap = value;
                FirePropertyChanged("Scrap");
            }
        }
        public decimal Weight
        {
            get
            {
                return weight;
            }
            set
            {
                weight = value;
                FirePropertyChanged("Weight");
            }
        }

        public int RawMatBalCal
        {
            get
            {
                return rawMatBalCal;
            }
            set
            {
                rawMatBalCal = value;
                FirePropertyChanged("RawMatBalCal");
            }
        }

        public string FinishedProduct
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
        public decimal RawMatBalance
        {
            get
            {
                return rawMatBalance;
            }
            set
            {
                rawMatBalance = value;
                FirePropertyChanged("RawMatBalance");
            }
        }


        public decimal DamagedQty
        {
            get
            {
                return damagedQty;
            }
            set
            {
                damagedQty = value;
                FirePropertyChanged("DamagedQty");
            }
        }

        public decimal ScrapQty
        {
            get
            {
                return scrapQty;
            }
            set
            {
                scrapQty = value;
                FirePropertyChanged("ScrapQty");
            }
        }

        public decimal ReorderLevel
        {
            get
            {
                return reorderLevel;
            }
            set
            {
                reorderLevel = value;
                FirePropertyChanged("ReorderLevel");
            }
        }

        /// <summary>
        /// Set by the Product rule from the total balance and by the Component rule from the
        /// place-specific balance, so whichever rule ran last decides its value.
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
        /// <summary>
        /// Filled from the database by GetPendingSOQtyXElement when a product is chosen.
        /// </summary>
        public decimal PendingSalesOrderQty
        {
            get
            {
                return pendingSalesOrderQty;
            }
            set
            {
                pendingSalesOrderQty = value;
                FirePropertyChanged("PendingSalesOrderQty");
            }
        }
        public CommonMstData Grade
        {
            get
            {
                return grade;
            }
            set
            {
                grade = value;
                FirePropertyChanged("Grade");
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


        public int Select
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

        /// <summary>
        /// Recomputed as Qty * Rate whenever quantity or rate change.
        /// </summary>
        public decimal FGCost
        {
            get
            {
                return fgCost;
            }
            set
            {
                fgCost = value;
                FirePropertyChanged("FGCost");
            }
        }

        public decimal Charges
        {
            get
            {
                return charges;
            }
            set
            {
                charges = value;
                FirePropertyChanged("Charges");
            }
        }
        public decimal Deductions
        {
            get
            {
                return deductions;
            }
            set
            {
                deductions = value;
                FirePropertyChanged("Deductions");
            }
        }

        public int Close
        {
            get
            {
                return close;
            }
            set
            {
                close = value;
                FirePropertyChanged("Close");
            }
        }
        /// <summary>
        /// Auto-property, so assigning it raises no notification and runs no rule.
        /// </summary>
        public int RNo { get; set; }


        /// <summary>
        /// Entry point of the largest cascade: attributes, balances, unit, CF, rate, costs, pending
        /// sales-order quantity and weight.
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
        /// <summary>
        /// Changing it recomputes QtyInBase only.
        /// </summary>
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
        /// Changing it resolves CF against the product's base and alternative units and then
        /// reprices.
        /// </summary>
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
        /// Changing it recomputes base quantity, gross, assessable value, FGCost and the charge
        /// shares. The pack rules also set it.
        /// </summary>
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
        /// Derived from Qty * CF; a value set directly is overwritten on the next Qty, Rate or CF
        /// change.
        /// </summary>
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

        public decimal FinishedProductQty
        {
            get
            {
                return finishedProductQty;
            }
            set
            {
                finishedProductQty = value;
                FirePropertyChanged("FinishedProductQty");
            }
        }
        public decimal BOMQty
        {
            get
            {
                return bomQty;
            }
            set
            {
                bomQty = value;
                FirePropertyChanged("BOMQty");
            }
        }
        public decimal BOMPercentage
        {
            get
            {
                return bomPercentage;
            }
            set
            {
                bomPercentage = value;
                FirePropertyChanged("BOMPercentage");
            }
        }
        public decimal EffectiveQty
        {
            get
            {
                return effectiveQty;
            }
            set
            {
                effectiveQty = value;
                FirePropertyChanged("EffectiveQty");
            }
        }
        /// <summary>
        /// Shares the Qty rule, so a rate change recomputes the same derived values.
        /// </summary>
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
        /// Changing it refreshes footer totals through the view model.
        /// </summary>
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
        /// Gross rounded to 2 decimals by the Qty/Rate rule.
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

        public decimal CostPerUnit
        {
            get
            {
                return costPerUnit;
            }
            set
            {
                costPerUnit = value;
                FirePropertyChanged("CostPerUnit");
            }
        }

        public decimal TotalCost
        {
            get
            {
                return totalCost;
            }
            set
            {
                totalCost = value;
                FirePropertyChanged("TotalCost");
            }
        }

        public decimal AddCost
        {
            get
            {
                return addCost;
            }
            set
            {
                addCost = value;
                FirePropertyChanged("AddCost");
            }
        }


        /// <summary>
        /// This row's share of voucher charges, set by GetLineWiseOtherCosts.
        /// </summary>
        public decimal AllocatedCharges
        {
            get
            {
                return allocatedCharges;
            }
            set
            {
                allocatedCharges = value;
                FirePropertyChanged("AllocatedCharges");
            }
        }

        public decimal AllocatedDeduction
        {
            get
            {
                return allocatedDeduction;
            }
            set
            {
                allocatedDeduction = value;
                FirePropertyChanged("AllocatedDeduction");
            }
        }

        public string IndentDate
        {
            get
            {
                return indentDate;
            }
            set
            {
                indentDate = value;
                FirePropertyChanged("IndentDate");
            }
        }

        public string IndentNo
        {
            get
            {
                return indentNo;
            }
            set
            {
                indentNo = value;
                FirePropertyChanged("IndentNo");
            }
        }
        public int PendingTypeId
        {
            get
            {
                return pendingTypeId;
            }
            set
            {
                pendingTypeId = value;
                FirePropertyChanged("PendingTypeId");
            }
        }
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
        public string PendingDate
        {
            get
            {
                return pendingDate;
            }
            set
            {
                pendingDate = value;
                FirePropertyChanged("PendingDate");
            }
        }
        /// <summary>
        /// Backing field declared next to its property, unlike the other fields at the top of the
        /// class.
        /// </summary>
        private long pendingId;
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
        /// Reads and writes the narration field. The Product rule may overwrite it with the product
        /// name when the copy option is on.
        /// </summary>
        public string LineInfo
        {
            get
            {
                return narration;
            }
            set
            {
                narration = value;
                FirePropertyChanged("LineInfo");
            }
        }

        public long AgainestTransId
        {
            get
            {
                return againestTransId;
            }
            set
            {
                againestTransId = value;
                FirePropertyChanged("AgainestTransId");
            }
        }
        public int AgainestRNo
        {
            get
            {
                return againestRNo;
            }
            set
            {
                againestRNo = value;
                FirePropertyChanged("AgainestRNo");
            }
        }
        #endregion
        #endregion
    }
}
