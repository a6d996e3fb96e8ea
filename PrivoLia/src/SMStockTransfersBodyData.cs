/*
 * Holds one line of a stock transfer as a bindable object. Each property setter stores its value
 * and calls FirePropertyChanges, which raises PropertyChanged and then reacts to certain property
 * names. Choosing a Product pulls its HSN, unit, serial flag and tax rates through
 * MasterPropertiesHelper and the owning SMStockTransfersViewModel's header data. Changing Qty or
 * SalesPrice recomputes Gross, and each new Gross is copied into Net and pushed to the view
 * model's summary. Several reference properties are swapped for an empty CommonMstData when set to
 * null, and the constructor must receive the view model because the Gross and tax paths read and
 * call it.
 */
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace PrivoLia
{
    /// <summary>
    /// Implements INotifyPropertyChanged so bound views see each setter's change; the event is
    /// raised only through FirePropertyChanges.
    /// </summary>
    public class SMStockTransfersBodyData : INotifyPropertyChanged
    {
        #region Class Members
        /// <summary>
        /// The line date and the reference bill date both default to the moment the object is
        /// built, so an untouched line carries its creation time.
        /// </summary>
        private DateTime date = System.DateTime.Now;
        /// <summary>
        /// Reference fields start as empty CommonMstData instances rather than null, so code that
        /// reads Product.Id works before any selection is made.
        /// </summary>
        private CommonMstData party = new CommonMstData();
        private DateTime refBillDate = System.DateTime.Now;
        private String refBillNo = string.Empty;
        private String remarks = string.Empty;
        private CommonMstData voucherType = new CommonMstData();
        private CommonMstData executive = new CommonMstData();
        private CommonMstData product = new CommonMstData();
        private CommonMstData contraAccount = new CommonMstData();
        private CommonMstData unit = new CommonMstData();
        private CommonMstData storageBin = new CommonMstData();
        private string barcode = string.Empty;
        private string skuCode = string.Empty;
        private string pluCode = string.Empty;
        private bool newPLUCode = false;
        private string eanCode = string.Empty;
        private Decimal basicCost = 0;
        private Decimal costPrice = 0;
        private Decimal mrp = 0;
        private Decimal salesPrice = 0;
        private Decimal wsPrice = 0;
        private Decimal qty = 0;
        private Decimal pendingQty = 0;
        private Decimal pendingBalanceQty = 0;
        private Decimal cpValue = 0;
        private Decimal disc1Percentage = 0;
        private Decimal disc2Percentage = 0;
        private Decimal cdPercentage = 0;
        private Decimal cashDisc = 0;
        private Decimal taxPercentage = 0;
        private Decimal taxValue = 0;
        private string narration = string.Empty;
        private Decimal skuQOH = 0;
        private Decimal pluQty = 0;
        /// <summary>
        /// Unlike the other dates, expiry does not default to now but to the fixed value parsed
        /// here; Convert.ToDateTime parses it with the current culture.
        /// </summary>
        private DateTime expiryDate = Convert.ToDateTime("1800-01-01 00:00:00.000");
        private int rNo = 0;
        private Decimal vatRate = 0;
        private Decimal vat = 0;
        private Decimal net = 0;
        private Decimal cst = 0;
        private Decimal cstRate = 0;
        /// <summary>
        /// Public fields, not properties: they raise no change notification. Only SetProductTaxes
        /// writes them, and only when the matched tax rate is flagged DoesNotPostToSalesAccount;
        /// otherwise they keep the value they held before.
        /// </summary>
        public long VATAccountId = 0;
        public long CSTAccountId = 0;
        private Decimal disc1 = 0;
        private Decimal disc2 = 0;
        private long isSerialNoProduct = 0;
        private string lineInfo = string.Empty;
        private bool btnNewClicked = false;
        private long pendingId = 0;
        private CommonMstData transitBin = new CommonMstData();
        private CommonMstData toBranch = new CommonMstData();
        private CommonMstData toLocation = new CommonMstData();
        private CommonMstData toStorageBin = new CommonMstData();
        private bool isDuplicate = false;
        private String toolTip = String.Empty;
        private String errorLabel = String.Empty;
        private Decimal gross = 0;
        private String hSN = string.Empty;
        private Decimal availableQty = 0;
        private Decimal sDiscRate = 0;
        private Decimal pendingRaisedQty = 0;
        private string pendingVNo = string.Empty;
        #endregion

        #region vm_object
        /// <summary>
        /// Owning view model. The Gross reaction calls its UpdateSummaryData and SetTaxRates reads
        /// its _headerData, so it must be non-null before Qty, SalesPrice, Gross or Product are
        /// set.
        /// </summary>
        public SMStockTransfersViewModel _viewModel;
        /// <summary>
        /// Master data lookups by product id (preferences, base units, taxes, balances) go through
        /// this helper, created in the constructor.
        /// </summary>
        private MasterPropertiesHelper _mph;
        private ListHelper lh;
        #endregion

        /// <summary>
        /// Each setter below follows this pattern: store the value, then call FirePropertyChanges
        /// with the property's own name. Old and new values are not compared, so assigning the same
        /// value still raises the event and runs any reaction tied to that name.
        /// </summary>
        public CommonMstData VoucherType
        {
            get { return voucherType; }
            set
            {
                voucherType = value;
                FirePropertyChanges("VoucherType");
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
        public String Remarks
        {
            get { return remarks; }
            set
            {
                remarks = value;
                FirePropertyChanges("Remarks");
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
        public String RefBillNo
        {
            get { return refBillNo; }
            set
            {
                refBillNo = value;
                FirePropertyChanges("RefBillNo");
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
        /// <summary>
        /// Read-only text forms of RefBillDate, computed on each read. RefBillDateAsString and
        /// RefBillDateAsyyyyMMdd give the same yyyy-MM-dd text, and the RefBillDate setter raises
        /// only RefBillDate, not these names.
        /// </summary>
        public string RefBillDateAsString
        {
            get { return refBillDate.ToString("yyyy-MM-dd"); }
        }
        public string RefBillDateAsddMMyyyy
        {
            get { return refBillDate.ToString("dd-MM-yyyy"); }
        }
        public string RefBillDateAsMMddyyyy
        {
            get { return refBillDate.ToString("MM-dd-yyyy"); }
        }
        public string RefBillDateAsyyyyMMdd
        {
            get { return refBillDate.ToString("yyyy-MM-dd"); }
        }
        /// <summary>
        /// Filled from the product's base unit data whenever Product is set.
        /// </summary>
        public String HSN
        {
            get { return hSN; }
            set
            {
                hSN = value;
                FirePropertyChanges("HSN");
            }
        }
        /// <summary>
        /// Setting Gross makes FirePropertyChanges copy it into Net and call the view model's
        /// UpdateSummaryData, so every Qty or SalesPrice change ends in a summary refresh.
        /// </summary>
        public Decimal Gross
        {
            get { return gross; }
            set
            {
                gross = value;
                FirePropertyChanges("Gross");
            }
        }
        public String ToolTip
        {
            get { return toolTip; }
            set
            {
                toolTip = value;
                FirePropertyChanges("ToolTip");
            }
        }
        public String ErrorLabel
        {
            get { return errorLabel; }
            set
            {
                errorLabel = value;
                FirePropertyChanges("ErrorLabel");
            }
        }
        public bool IsDuplicate
        {
            get { return isDuplicate; }
            set
            {
                isDuplicate = value;
                FirePropertyChanges("IsDuplicate");
            }
        }
        /// <summary>
        /// ToBranch is one of the reference properties whose null is swapped for an empty
        /// CommonMstData. ToLocation, ToStorageBin and TransitBin have no such guard and can hold
        /// null.
        /// </summary>
        public CommonMstData ToBranch
        {
            get { return toBranch; }
            set
            {
                toBranch = value;
                FirePropertyChanges("ToBranch");
            }
        }
        public CommonMstData ToLocation
        {
            get { return toLocation; }
            set
            {
                toLocation = value;
                FirePropertyChanges("ToLocation");
            }
        }
        public CommonMstData ToStorageBin
        {
            get { return toStorageBin; }
            set
            {
                toStorageBin = value;
                FirePropertyChanges("ToStorageBin");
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
        /// <summary>
        /// Text forms of Date, computed on each read. DateAsString and DateAsyyyyMMdd produce
        /// identical yyyy-MM-dd output, and none of these names is announced when Date changes.
        /// </summary>
        public string DateAsString
        {
            get { return date.ToString("yyyy-MM-dd"); }
        }
        public string DateAsyyyyMMdd
        {
            get { return date.ToString("yyyy-MM-dd"); }
        }
        public string DateAsddMMyyyy
        {
            get { return date.ToString("dd-MM-yyyy"); }
        }
        public string DateAsMMddyyyy
        {
            get { return date.ToString("MM-dd-yyyy"); }
        }
        public CommonMstData TransitBin
        {
            get { return transitBin; }
            set
            {
                transitBin = value;
                FirePropertyChanges("TransitBin");
            }
        }
        public bool BtnNewClicked
        {
            get { return btnNewClicked; }
            set
            {
                btnNewClicked = value;
                FirePropertyChanges("BtnNewClicked");
            }
        }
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
        /// Copied from the product's base unit data when Product is set; it is stored as a long
        /// rather than a bool.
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
        public Decimal Disc1
        {
            get { return disc1; }
            set
            {
                disc1 = value;
                FirePropertyChanges("Disc1");
            }
        }
        public Decimal Disc2
        {
            get { return disc2; }
            set
            {
                disc2 = value;
                FirePropertyChanges("Disc2");
            }
        }
        /// <summary>
        /// CSTRate and VATRate are written by SetTaxRates and SetProductTaxes, which set both to 0
        /// whenever no matching rate is found.
        /// </summary>
        public Decimal CSTRate
        {
            get { return cstRate; }
            set
            {
                cstRate = value;
                FirePropertyChanges("CSTRate");
            }
        }
        public Decimal CST
        {
            get { return cst; }
            set
            {
                cst = value;
                FirePropertyChanges("CST");
            }
        }
        /// <summary>
        /// Net is overwritten with Gross each time Gross is set, so a value assigned directly here
        /// lasts only until the next Qty or SalesPrice change.
        /// </summary>
        public Decimal Net
        {
            get { return net; }
            set
            {
                net = value;
                FirePropertyChanges("Net");
            }
        }
        public Decimal VAT
        {
            get { return vat; }
            set
            {
                vat = value;
                FirePropertyChanges("VAT");
            }
        }
        public Decimal VATRate
        {
            get { return vatRate; }
            set
            {
                vatRate = value;
                FirePropertyChanges("VATRate");
            }
        }
        public int RNo
        {
            get { return rNo; }
            set
            {
                rNo = value;
                FirePropertyChanges("RNo");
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
        /// Text forms of ExpiryDate, computed on each read from the backing field.
        /// </summary>
        public string ExpiryDateAsyyyyMMdd
        {
            get { return expiryDate.ToString("yyyy-MM-dd"); }
        }
        public string ExpiryDateAsddMMyyyy
        {
            get { return expiryDate.ToString("dd-MM-yyyy"); }
        }
        /// <summary>
        /// Setting Product triggers the product reaction in FirePropertyChanges, which reloads HSN,
        /// Unit, IsSerialNoProduct and the tax rates for the new Id.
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
        /// <summary>
        /// Used as the stock limit by the Qty and SalesPrice reaction, but only when it is greater
        /// than zero; at 0, any quantity is accepted.
        /// </summary>
        public Decimal AvailableQty
        {
            get { return availableQty; }
            set
            {
                availableQty = value;
                FirePropertyChanges("AvailableQty");
            }
        }
        public Decimal PendingBalanceQty
        {
            get { return pendingBalanceQty; }
            set
            {
                pendingBalanceQty = value;
                FirePropertyChanges("PendingBalanceQty");
            }
        }
        public CommonMstData ContraAccount
        {
            get { return contraAccount; }
            set
            {
                contraAccount = value;
                FirePropertyChanges("ContraAccount");
            }
        }
        /// <summary>
        /// Set by the Product reaction to the preferred sales unit or to the base unit. A null
        /// assignment is replaced with an empty CommonMstData.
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
        public CommonMstData StorageBin
        {
            get { return storageBin; }
            set
            {
                storageBin = value;
                FirePropertyChanges("StorageBin");
            }
        }
        public string Barcode
        {
            get { return barcode; }
            set
            {
                barcode = value;
                FirePropertyChanges("Barcode");
            }
        }
        public string PLUCode
        {
            get { return pluCode; }
            set
            {
                pluCode = value;
                FirePropertyChanges("PLUCode");
            }
        }
        public bool NewPLUCode
        {
            get { return newPLUCode; }
            set
            {
                newPLUCode = value;
                FirePropertyChanges("NewPLUCode");
            }
        }
        public string EANCode
        {
            get { return eanCode; }
            set
            {
                eanCode = value;
                FirePropertyChanges("EANCode");
            }
        }
        public string SKUCode
        {
            get { return skuCode; }
            set
            {
                skuCode = value;
                FirePropertyChanges("SKUCode");
            }
        }
        public Decimal BasicCost
        {
            get { return basicCost; }
            set
            {
                basicCost = value;
                FirePropertyChanges("BasicCost");
            }
        }
        public long PendingId
        {
            get { return pendingId; }
            set
            {
                pendingId = value;
                FirePropertyChanges("PendingId");
            }
        }
        public Decimal CostPrice
        {
            get { return costPrice; }
            set
            {
                costPrice = value;
                FirePropertyChanges("CostPrice");
            }
        }
        public Decimal MRP
        {
            get { return mrp; }
            set
            {
                mrp = value;
                FirePropertyChanges("MRP");
            }
        }
        public Decimal SDiscRate
        {
            get { return sDiscRate; }
            set
            {
                sDiscRate = value;
                FirePropertyChanges("SDiscRate");
            }
        }
        /// <summary>
        /// Changing SalesPrice runs the same reaction as Qty: first the stock check, then Gross =
        /// qty * salesPrice.
        /// </summary>
        public Decimal SalesPrice
        {
            get { return salesPrice; }
            set
            {
                salesPrice = value;
                FirePropertyChanges("SalesPrice");
            }
        }
        public Decimal WSPrice
        {
            get { return wsPrice; }
            set
            {
                wsPrice = value;
                FirePropertyChanges("WSPrice");
            }
        }
        /// <summary>
        /// Setting Qty runs the negative-stock check and recomputes Gross. A quantity above a
        /// positive AvailableQty can be reset to 0 there.
        /// </summary>
        public Decimal Qty
        {
            get { return qty; }
            set
            {
                qty = value;
                FirePropertyChanges("Qty");
            }
        }
        public Decimal PendingRaisedQty
        {
            get { return pendingRaisedQty; }
            set
            {
                pendingRaisedQty = value;
                FirePropertyChanges("PendingRaisedQty");
            }
        }

        public Decimal PendingQty
        {
            get { return pendingQty; }
            set
            {
                pendingQty = value;
                FirePropertyChanges("PendingQty");
            }
        }
        public Decimal CPValue
        {
            get { return cpValue; }
            set
            {
                cpValue = value;
                FirePropertyChanges("CPValue");
            }
        }
        public string PendingVNo
        {
            get { return pendingVNo; }
            set
            {
                pendingVNo = value;
                FirePropertyChanges("PendingVNo");
            }
        }
        public Decimal Disc1Percentage
        {
            get { return disc1Percentage; }
            set
            {
                disc1Percentage = value;
                FirePropertyChanges("Disc1Percentage");
            }
        }
        public Decimal Disc2Percentage
        {
            get { return disc2Percentage; }
            set
            {
                disc2Percentage = value;
                FirePropertyChanges("Disc2Percentage");
            }
        }
        public Decimal CDPercentage
        {
            get { return cdPercentage; }
            set
            {
                cdPercentage = value;
                FirePropertyChanges("CDPercentage");
            }
        }
        public Decimal CashDisc
        {
            get { return cashDisc; }
            set
            {
                cashDisc = value;
                FirePropertyChanges("CashDisc");
            }
        }
        public Decimal TaxPercentage
        {
            get { return taxPercentage; }
            set
            {
                taxPercentage = value;
                FirePropertyChanges("TaxPercentage");
            }
        }
        public Decimal TaxValue
        {
            get { return taxValue; }
            set
            {
                taxValue = value;
                FirePropertyChanges("TaxValue");
            }
        }
        public string Narration
        {
            get { return narration; }
            set
            {
                narration = value;
                FirePropertyChanges("Narration");
            }
        }
        public Decimal SKUQOH
        {
            get { return skuQOH; }
            set
            {
                skuQOH = value;
                FirePropertyChanges("SKUQOH");
            }
        }
        public Decimal PLUQty
        {
            get { return pluQty; }
            set
            {
                pluQty = value;
                FirePropertyChanges("PLUQty");
            }
        }
        /// <summary>
        /// Passes its arguments unchanged to GetBalanceByBranchAndLocation, so both methods return
        /// the same balance.
        /// </summary>
        public decimal GetBarcodeProductBalanceByBranchAndLocation(long branchId, long locationId, long storageBinId, CommonMstData givenProduct)
        {
            return GetBalanceByBranchAndLocation(branchId, locationId, storageBinId, givenProduct);
        }
        /// <summary>
        /// Returns the stored balance of givenProduct for one branch, location and storage bin. All
        /// four ids must be positive, or the result is 0 without any lookup. Otherwise the
        /// product's balance rows are fetched and filtered on exact matches of all three place ids.
        /// givenProduct is dereferenced before any check, so it must not be null.
        /// </summary>
        public decimal GetBalanceByBranchAndLocation(long branchId, long locationId, long storageBinId, CommonMstData givenProduct)
        {
            if(givenProduct.Id > 0 && storageBinId > 0 && branchId > 0  && locationId > 0)
            {
                List<ItemBalanceData> balanceListSource = _mph.GetProductMstBalanceDataByGivenId(givenProduct.Id);
                if(balanceListSource != null && balanceListSource.Count > 0)
                {
                    // If several rows match the same branch, location and bin, the first row in
                    // the helper's list is used; when nothing matches, the method returns the
                    // final 0. Example: given rows for bins 3 and 7 at branch 1, location 2,
                    // asking for bin 7 returns the bin-7 row's Balance.
                    List<ItemBalanceData> filterBalanceByBranchLocationAndStorageBin = balanceListSource.Where(x => x.BranchId.Equals(branchId) && x.LocationId.Equals(locationId) && x.StorageBinId.Equals(storageBinId)).ToList();
                    if(filterBalanceByBranchLocationAndStorageBin != null && filterBalanceByBranchLocationAndStorageBin.Count > 0)
                    {
                        return filterBalanceByBranchLocationAndStorageBin[0].Balance;
                    }
                }
                else
                    return 0;                
            }
            return 0;
        }
        /// <summary>
        /// Starts with an empty delegate, so PropertyChanged is non-null even with no subscribers
        /// and the null check in FirePropertyChanges passes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };
       
        /// <summary>
        /// Stores the view model and creates the helpers. No property setter runs here, so no
        /// reaction fires while the object is being built.
        /// </summary>
        public SMStockTransfersBodyData(SMStockTransfersViewModel viewModel)
        {
            _viewModel = viewModel;
            _mph = new MasterPropertiesHelper();
            lh = new ListHelper();
        }
        /// <summary>
        /// Raises PropertyChanged for the name first, then runs the reaction for that name; an
        /// empty or null name does nothing. Reactions set other properties through their setters,
        /// so they re-enter this method. Qty or SalesPrice leads to Gross, and Gross leads to Net
        /// and the view model summary. A null reference property is replaced, and the method runs
        /// again for that name with the new empty value.
        /// </summary>
        public void FirePropertyChanges(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));                    
                    // Product reaction. When Product is set to null, the nested assignment of an
                    // empty instance runs this whole branch once for that instance. The outer call
                    // then continues with that same instance.
                    if (propertyName == "Product")
                    {
                        if (propertyName.Equals("Product"))
                        {
                            if (Product == null)
                            {
                                Product = new CommonMstData();                                
                            }
                            if (Product != null)
                            {
                                // Preference and base unit data are fetched by the product's Id.
                                // Both results are dereferenced directly, so this branch relies on
                                // the helper returning objects for the given Id.
                                var preference = _mph.GetMstPreferencesDataByGivenId(Product.Id);
                                var mstBaseUnitData = _mph.GetMstBaseUnitDataByGivenId(Product.Id);

                                HSN = mstBaseUnitData.HSN;

                                // A sales unit from preferences wins when its Id is positive;
                                // otherwise the base unit is used. Example: a SalesUnit with Id 4
                                // becomes Unit, while a SalesUnit with Id 0 leaves Unit as the
                                // base unit.
                                if (preference.SalesUnit.Id > 0)
                                {
                                    Unit = preference.SalesUnit;
                                }
                                else
                                {
                                    Unit = mstBaseUnitData.BaseUnit;
                                }
                                IsSerialNoProduct = mstBaseUnitData.IsSerialNoProduct;
                                
                                // Tax rates are looked up last, after Unit and HSN, using the
                                // header's date and tax class.
                                SetTaxRates();
                            }
                            else
                            {
                                Unit = new CommonMstData();
                                Qty = 0;
                                MRP = 0;
                                VATRate = 0;
                            }
                        }
                    }
                    else if (propertyName.Equals("Qty") || propertyName.Equals("SalesPrice"))
                    {
                        // The stock check applies only when the negative-stock option is on and
                        // AvailableQty is positive. Example: with AvailableQty 5, setting Qty to 8
                        // resets Qty to 0, which re-enters here and gives Gross 0, while Qty 5 is
                        // allowed. The check also runs when SalesPrice changes, using the current
                        // qty.
                        if (LoginUserOptions.DoNotAllowNegativeStock && AvailableQty>0)
                        {
                            if(availableQty < qty)
                            {
                                Qty = 0;
                            }
                        }
                        // Example: qty 3 and salesPrice 12.50 give Gross 37.50, which then becomes
                        // Net. Gross is set even when its value has not changed, so the summary
                        // refreshes on every Qty or SalesPrice set.
                        Gross = GetGross();                        
                    }
                    else if(propertyName == "Gross")
                    {
                        // Net follows Gross one to one; this step applies no discount or tax
                        // before the view model recomputes its summary.
                        Net = gross;
                        _viewModel.UpdateSummaryData();
                    }
                    else if(propertyName == "ContraAccount")
                    {
                        // Null guard: assigning an empty instance re-enters this method with a
                        // non-null value, so the recursion stops after one step. The same pattern
                        // follows for Party, Executive, VoucherType, Unit, StorageBin and
                        // ToBranch.
                        if (ContraAccount == null)
                        {
                            ContraAccount = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Party")
                    {
                        if (Party == null)
                        {
                            Party = new CommonMstData();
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
                    else if (propertyName == "Unit")
                    {
                        if (Unit == null)
                        {
                            Unit = new CommonMstData();
                        }
                    }
                    else if (propertyName == "StorageBin")
                    {
                        if (StorageBin == null)
                        {
                            StorageBin = new CommonMstData();
                        }
                    }
                    else if (propertyName == "ToBranch")
                    {
                        if (ToBranch == null)
                        {
                            ToBranch = new CommonMstData();
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Chooses VATRate and CSTRate for the current Product from the header's tax class and
        /// date. A header tax class with Id 0 or less gives 0 for both rates. Product-level tax
        /// rows are tried first. If there are none and the group-wise option is on, rows stored
        /// under Product.ParentId are tried; with neither, both rates are 0.
        /// </summary>
        public void SetTaxRates()
        {
            // Date and tax class come from the header rather than from this line, so the line is
            // taxed as of the header date, not its own Date.
            var dataDate = _viewModel._headerData.Date;
            var taxClass = _viewModel._headerData.TaxClass;
            if (taxClass.Id > 0)
            {
                var productTaxesData = _mph.GetMstTaxesDataByGivenId(Product.Id);
                if (productTaxesData != null && productTaxesData.Count > 0)
                {
                    SetProductTaxes(dataDate, taxClass, productTaxesData);
                }
                else//If Product Taxes Not Found
                {
                    // Falls back to the product group's taxes, using Product.ParentId as the
                    // lookup id, only when the CalculateProductGroupWiseTaxes option is set.
                    if (LoginUserOptions.CalculateProductGroupWiseTaxes)
                    {
                        //Find Tax Rates From Product Group
                        var parentTaxesData = _mph.GetMstTaxesDataByGivenId(Product.ParentId);
                        if (parentTaxesData != null && parentTaxesData.Count > 0)
                        {
                            SetProductTaxes(dataDate, taxClass, parentTaxesData);
                        }
                        else
                        {
                            VATRate = 0;
                            CSTRate = 0;
                        }
                    }
                    else
                    {
                        VATRate = 0;
                        CSTRate = 0;
                    }
                }
            }
            else
            {
                VATRate = 0;
                CSTRate = 0;
            }
        }
        /// <summary>
        /// Picks the tax row for taxClass that took effect most recently on or before headerDate.
        /// It then looks up that row's TaxRates id in the session's tax rate list to get the VAT
        /// and CST rates.
        /// </summary>
        void SetProductTaxes(DateTime headerDate, CommonMstData taxClass,List<ItemTaxesData> taxesDataSource)
        {
            // Sorting in descending order before filtering puts the latest qualifying row first.
            // Example: of two rows effective on an earlier and a later day, both before the header
            // date, the later one is chosen. A row effective after the header date is dropped, and
            // rows of another tax class are ignored.
            IEnumerable<ItemTaxesData> products = taxesDataSource.OrderByDescending(vd => vd.EffectiveFrom)
               .Where(vd => vd.EffectiveFrom <= headerDate).Where(vd => vd.TaxClass.Id.Equals(taxClass.Id));
            List<ItemTaxesData> taxList = products.ToList();
            if (taxList != null && taxList.Count>0)
            {
                // Rates come from the session's cached list, matched on BaseData.Id. An empty list
                // or no match sets both rates to 0.
                if (LoginUserSession._taxRatesDataList.Count > 0)
                {
                    List<TalleTor.DataModel.TaxRatesData> rateDataList = LoginUserSession._taxRatesDataList.Where(x => x.BaseData.Id.Equals(taxList[0].TaxRates.Id)).ToList();
                    if (rateDataList.Count > 0)
                    {
                        var rate = rateDataList[0];
                        VATRate = rate.VATRate;
                        CSTRate = rate.CSTRate;
                        // Only rates flagged DoesNotPostToSalesAccount replace VATAccountId and
                        // CSTAccountId with their sales account ids; other matches leave the two
                        // fields as they were.
                        if (rate.DoesNotPostToSalesAccount)
                        {
                            VATAccountId = rate.VATAccountIdForSales;
                            CSTAccountId = rate.CSTAccountIdForSales;
                        }
                    }
                    else
                    {
                        VATRate = 0;
                        CSTRate = 0;
                    }
                }
                else
                {
                    VATRate = 0;
                    CSTRate = 0;
                }
            }
            else
            {
                VATRate = 0;
                CSTRate = 0;
            }
        }
        /// <summary>
        /// Line value before any discount or tax: quantity times sales price. It reads the backing
        /// fields, so it sees the values the setters have just stored.
        /// </summary>
        Decimal GetGross()
        {
            return qty * salesPrice;
        }
    }
}
