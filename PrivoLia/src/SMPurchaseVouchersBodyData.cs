/*
 * Bindable data object for one purchase-voucher line plus its header-style fields. It raises
 * change notifications and recalculates the money fields whenever certain properties change. A
 * change to BasicCost, Qty or a discount flows to Gross, then to cash discount and the assessable
 * value, which is stored in CPValue. CPValue in turn looks up tax rates by the header's tax class
 * and date, then computes tax amounts and Net. All of this work happens inside
 * FirePropertyChanges, which re-enters itself through the setters it calls. The object reads
 * shared state from the owning view model's header data and from the static LoginUserOptions and
 * LoginUserSession. It also offers a stock-balance lookup for a product at a given branch,
 * location and bin.
 */
using System.ComponentModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using TalleTor.Constants;
using System.Collections;
using TalleTor.Helpers;
using System.Windows;
using TalleTor.DataModel;


namespace PrivoLia
{
    /// <summary>
    /// Every setter stores its field and then calls FirePropertyChanges, and all derived values are
    /// computed there; the getters never recalculate anything.
    /// </summary>
    public class SMPurchaseVouchersBodyData : INotifyPropertyChanged
    {
        /// <summary>
        /// Owning view model. Its header data (Inclusive, Date, TaxClass) is read during the
        /// assessable-value and tax calculations, and UpdateSummaryData is called on it after a
        /// quantity change. It must therefore be set before Qty, Gross, CashDisc or CPValue change.
        /// </summary>
        public SMPurchaseVouchersViewModel _viewModel = null;
        /// <summary>
        /// Supplies the per-product stock-balance lists and the tax lists used by
        /// GetBalanceByBranchAndLocation and SetTaxRates; it is created once in the constructor.
        /// </summary>
        private MasterPropertiesHelper _mph;
        private ListHelper lh;
        #region Private Variables
        private DateTime date = DateTime.Now;
        private CommonMstData party = new CommonMstData();
        private DateTime refBillDate = DateTime.Now;
        private string refBillNo = string.Empty;
        private string remarks = string.Empty;
        private CommonMstData voucherType = new CommonMstData();
        private CommonMstData executive = new CommonMstData();
        /// <summary>
        /// Switched between 1 and 0 by the Product handler, and only when the static-barcode price
        /// option is on; otherwise it keeps whatever value it was last given.
        /// </summary>
        private int isItemPrice = 0;
        private decimal cessRate = 0;
        private decimal cess = 0;
        /// <summary>
        /// Filled from the matched tax-rate record in SetProductTaxes. It is reset to 0 only when
        /// no rate record matches; the other zero-rate paths leave the previous value in place.
        /// </summary>
        public int taxTypeId = 0;
        string hSN = string.Empty;
        decimal marginPercentage = 0;
        decimal pendingQty = 0;
        decimal pendingBalanceQty = 0;
        decimal returnQty = 0;
        decimal invQty = 0;
        decimal cf = 0;
        long againstRNo = 0;
        private CommonMstData product = new CommonMstData();
        private CommonMstData contraAccount = new CommonMstData();
        private CommonMstData unit = new CommonMstData();
        private CommonMstData storageBin = new CommonMstData();        
        private string barcode = string.Empty;
        private string pluCode = string.Empty;
        private bool newPLUCode = false;
        private string enCode = string.Empty;
        private decimal basicCost = 0;
        private decimal costPrice = 0;
        private decimal mrp = 0;
        private decimal salesDiscount = 0;
        private decimal salesPrice = 0;
        private decimal wsPrice = 0;
        private decimal qty = 0;
        private decimal freeQty = 0;
        private decimal cpValue = 0;
        private decimal disc1Percentage = 0;
        private decimal disc2Percentage = 0;
        private decimal cdPercentage = 0;
        private decimal cashDisc = 0;
        private decimal taxPercentage = 0;
        private decimal taxValue = 0;
        private string narration = string.Empty;
        private decimal skuQOH = 0;
        private decimal pluQty = 0;

        /// <summary>
        /// The expiry date starts at a fixed far-past value rather than DateTime.MinValue, so the
        /// ExpiryDateAs* properties format that value until a real date is assigned.
        /// </summary>
        private DateTime expiryDate = Convert.ToDateTime("1800-01-01 00:00:00.000");
        private int rNo = 0;
        private decimal vatRate = 0;
        private decimal vat = 0;
        private decimal net = 0;
        private decimal cst = 0;
        private decimal cstRate = 0;

        public long VATAccountId = 0;
        public long CSTAccountId = 0;
        public long STAccountId = 0;
        private decimal disc1 = 0;
        private decimal disc2 = 0;
        private int isSerialNoProduct = 0;
        private string lineInfo = string.Empty;
        private bool btnNewClicked = false;
        private long pendingId = 0;
        CommonMstData transitBin = new CommonMstData();
        private CommonMstData toBranch = new CommonMstData();
        private CommonMstData toLocation = new CommonMstData();
        private CommonMstData toStorageBin = new CommonMstData();
        private bool isDuplicate = false;
        private string toolTip = string.Empty;
        private string errorLabel = string.Empty;
        private decimal stRate = 0;
        private decimal st = 0;
        private decimal calCPVal = 0;

        public long CessAccountId = 0;
        private decimal gross = 0;
        /// <summary>
        /// Re-entrancy guard shared by the CDPercentage and CashDisc handlers. Each handler sets
        /// the other property, and without this flag the two would keep triggering each other.
        /// </summary>
        private bool hitCashDisc = false;
        #endregion

        #region Public Properties
        public decimal ReturnQty
        {
            get { return returnQty; }
            set { returnQty = value; FirePropertyChanges("ReturnQty"); }
        }
        public decimal InvQty
        {
            get { return invQty; }
            set { invQty = value; FirePropertyChanges("InvQty"); }
        }
        public decimal CF
        {
            get { return cf; }
            set { cf = value; FirePropertyChanges("CF"); }
        }

        public long AgainstRNo
        {
            get { return againstRNo; }
            set { againstRNo = value; FirePropertyChanges("AgainstRNo"); }
        }

        public decimal PendingQty
        {
            get { return pendingQty; }
            set
            {
                pendingQty = value;
                FirePropertyChanges("PendingQty");

            }
        }

        public decimal PendingBalanceQty
        {
            get { return pendingBalanceQty; }
            set
            {
                pendingBalanceQty = value;
                FirePropertyChanges("PendingBalanceQty");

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

        public string HSN
        {
            get { return hSN; }
            set
            {
                hSN = value;
                FirePropertyChanges("HSN");
            }
        }

        public decimal CessRate
        {
            get { return cessRate; }
            set
            {
                cessRate = value;
                FirePropertyChanges("CessRate");
            }
        }
        public decimal Cess
        {
            get { return cess; }
            set
            {
                cess = value;
                FirePropertyChanges("Cess");
            }
        }



        public decimal STRate
        {
            get { return stRate; }
            set
            {
                stRate = value;
                FirePropertyChanges("STRate");
            }
        }
        public decimal ST
        {
            get { return st; }
            set
            {
                st = value;
                FirePropertyChanges("ST");
            }
        }
        public int IsItemPrice
        {
            get { return isItemPrice; }
            set
            {
                isItemPrice = value;
                FirePropertyChanges("IsItemPrice");
            }
        }



        public CommonMstData VoucherType
        {
            get { return voucherType; }
            set { voucherType = value; FirePropertyChanges("VoucherType"); }
        }
        public CommonMstData Executive
        {
            get { return executive; }
            set { executive = value; FirePropertyChanges("Executive"); }
        }
        public string Remarks
        {
            get { return remarks; }
            set { remarks = value; FirePropertyChanges("Remarks"); }
        }
        public CommonMstData Party
        {
            get { return party; }
            set { party = value; FirePropertyChanges("Party"); }
        }
        public string RefBillNo
        {
            get { return refBillNo; }
            set { refBillNo = value; FirePropertyChanges("RefBillNo"); }
        }
        public DateTime RefBillDate
        {
            get { return refBillDate; }
            set { refBillDate = value; FirePropertyChanges("RefBillDate"); }
        }
        /// <summary>
        /// Produces the same text as RefBillDateAsyyyyMMdd. None of these formatted-date properties
        /// raise their own notification, so a binding to them is not refreshed when RefBillDate
        /// changes.
        /// </summary>
        public string RefBillDateAsString
        {
            get { return this.refBillDate.ToString("yyyy-MM-dd"); }
        }
        public string RefBillDateAsddMMyyyy
        {
            get { return this.refBillDate.ToString("dd-MM-yyyy"); }
        }
        public string RefBillDateAsMMddyyyy
        {
            get { return this.refBillDate.ToString("MM-dd-yyyy"); }
        }

        public string RefBillDateAsyyyyMMdd
        {
            get { return this.refBillDate.ToString("yyyy-MM-dd"); }
        }

        public decimal CalCPVal
        {
            get { return calCPVal; }
            set { calCPVal = value; FirePropertyChanges("CalCPVal"); }
        }
        public string ToolTip
        {
            get { return toolTip; }
            set { toolTip = value; FirePropertyChanges("ToolTip"); }
        }
        public string ErrorLabel
        {
            get { return errorLabel; }
            set { errorLabel = value; FirePropertyChanges("ErrorLabel"); }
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
        #region RequiredOnlyForStockTransfer
        public CommonMstData ToBranch
        {
            get { return toBranch; }
            set { toBranch = value; FirePropertyChanges("ToBranch"); }
        }
        public CommonMstData ToLocation
        {
            get { return toLocation; }
            set { toLocation = value; FirePropertyChanges("ToLocation"); }
        }

        public CommonMstData ToStorageBin
        {
            get { return toStorageBin; }
            set { toStorageBin = value; FirePropertyChanges("ToStorageBin"); }
        }
        #endregion
        public DateTime Date
        {
            get { return date; }
            set { date = value; FirePropertyChanges("Date"); }
        }
        /// <summary>
        /// Same output as DateAsyyyyMMdd. Like the other Date* text properties, it is recomputed on
        /// each read but never announced through PropertyChanged.
        /// </summary>
        public string DateAsString
        {
            get { return this.date.ToString("yyyy-MM-dd"); }
        }
        public string DateAsyyyyMMdd
        {
            get { return this.date.ToString("yyyy-MM-dd"); }
        }
        public string DateAsddMMyyyy
        {
            get { return this.date.ToString("dd-MM-yyyy"); }
        }
        public string DateAsMMddyyyy
        {
            get { return this.date.ToString("MM-dd-yyyy"); }
        }
        public CommonMstData TransitBin
        {
            get { return transitBin; }
            set { transitBin = value; FirePropertyChanges("TransitBin"); }
        }
        public bool BtnNewClicked
        {
            get { return btnNewClicked; }
            set { btnNewClicked = value; FirePropertyChanges("BtnNewClicked"); }
        }
        #region AlsoAppearedInItemGrid

        public string LineInfo
        {
            get { return lineInfo; }
            set { lineInfo = value; FirePropertyChanges("LineInfo"); }
        }
        public int IsSerialNoProduct
        {
            get { return isSerialNoProduct; }
            set { isSerialNoProduct = value; FirePropertyChanges("IsSerialNoProduct"); }
        }
        public decimal Disc1
        {
            get { return disc1; }
            set { disc1 = value; FirePropertyChanges("Disc1"); }
        }
        public decimal Disc2
        {
            get { return disc2; }
            set { disc2 = value; FirePropertyChanges("Disc2"); }
        }
        public decimal CSTRate
        {
            get { return cstRate; }
            set { cstRate = value; FirePropertyChanges("CSTRate"); }
        }
        public decimal CST
        {
            get { return cst; }
            set { cst = value; FirePropertyChanges("CST"); }
        }
        public decimal Net
        {
            get { return net; }
            set { net = value; FirePropertyChanges("Net"); }
        }
        public decimal VAT
        {
            get { return vat; }
            set { vat = value; FirePropertyChanges("VAT"); }
        }
        public decimal VATRate
        {
            get { return vatRate; }
            set { vatRate = value; FirePropertyChanges("VATRate"); }
        }
        public int RNo
        {
            get { return rNo; }
            set { rNo = value; FirePropertyChanges("RNo"); }
        }
        public DateTime ExpiryDate
        {
            get { return expiryDate; }
            set { expiryDate = value; FirePropertyChanges("ExpiryDate"); }
        }
        /// <summary>
        /// The format strings use '-' as a literal separator, so the output does not pick up the
        /// culture's date separator.
        /// </summary>
        public string ExpiryDateAsyyyyMMdd
        {
            get { return this.expiryDate.ToString("yyyy-MM-dd"); }
        }
        public string ExpiryDateAsddMMyyyy
        {
            get { return this.expiryDate.ToString("dd-MM-yyyy"); }
        }
        public CommonMstData Product
        {
            get { return product; }
            set { product = value; FirePropertyChanges("Product"); }
        }
        public CommonMstData ContraAccount
        {
            get { return contraAccount; }
            set { contraAccount = value; FirePropertyChanges("ContraAccount"); }
        }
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
            set { storageBin = value; FirePropertyChanges("StorageBin"); }
        }
        public string Barcode
        {
            get { return barcode; }
            set { barcode = value; FirePropertyChanges("Barcode"); }
        }
        public string PLUCode
        {
            get { return pluCode; }
            set { pluCode = value; FirePropertyChanges("PLUCode"); }
        }
        public bool NewPLUCode
        {
            get { return newPLUCode; }
            set { newPLUCode = value; FirePropertyChanges("NewPLUCode"); }
        }
        public string ENCode
        {
            get { return enCode; }
            set { enCode = value; FirePropertyChanges("ENCode"); }
        }
        public decimal BasicCost
        {
            get { return basicCost; }
            set { basicCost = value; FirePropertyChanges("BasicCost"); }
        }
        public long PendingId
        {
            get { return pendingId; }
            set { pendingId = value; FirePropertyChanges("PendingId"); }
        }
        public decimal CostPrice
        {
            get { return costPrice; }
            set
            {
                costPrice = value;
                FirePropertyChanges("CostPrice");

            }
        }
        public decimal MRP
        {
            get { return mrp; }
            set { mrp = value; FirePropertyChanges("MRP"); }
        }
        public decimal SalesDiscount
        {
            get { return salesDiscount; }
            set { salesDiscount = value; FirePropertyChanges("SalesDiscount"); }
        }
        public decimal SalesPrice
        {
            get { return salesPrice; }
            set { salesPrice = value; FirePropertyChanges("SalesPrice"); }
        }
        public decimal WSPrice
        {
            get { return wsPrice; }
            set { wsPrice = value; FirePropertyChanges("WSPrice"); }
        }
        public decimal Qty
        {
            get { return qty; }
            set
            {
                qty = value;

                FirePropertyChanges("Qty");

            }


        }
        public decimal FreeQty
        {
            get { return freeQty; }
            set { freeQty = value; FirePropertyChanges("FreeQty"); }
        }
        public decimal CPValue
        {
            get { return cpValue; }
            set { cpValue = value; FirePropertyChanges("CPValue"); }
        }
        public decimal Disc1Percentage
        {
            get { return disc1Percentage; }
            set { disc1Percentage = value; FirePropertyChanges("Disc1Percentage"); }
        }
        public decimal Disc2Percentage
        {
            get { return disc2Percentage; }
            set { disc2Percentage = value; FirePropertyChanges("Disc2Percentage"); }
        }
        public decimal CDPercentage
        {
            get { return cdPercentage; }
            set { cdPercentage = value; FirePropertyChanges("CDPercentage"); }
        }
        public decimal CashDisc
        {
            get { return cashDisc; }
            set { cashDisc = value; FirePropertyChanges("CashDisc"); }
        }
        public decimal TaxPercentage
        {
            get { return taxPercentage; }
            set { taxPercentage = value; FirePropertyChanges("TaxPercentage"); }
        }
        public decimal TaxValue
        {
            get { return taxValue; }
            set { taxValue = value; FirePropertyChanges("TaxValue"); }
        }
        public string Narration
        {
            get { return narration; }
            set { narration = value; FirePropertyChanges("Narration"); }
        }
        public decimal SKUQOH
        {
            get { return skuQOH; }
            set { skuQOH = value; FirePropertyChanges("SKUQOH"); }
        }
        public decimal PLUQty
        {
            get { return pluQty; }
            set { pluQty = value; FirePropertyChanges("PLUQty"); }
        }
        /// <summary>
        /// Thin wrapper with identical behaviour; it exists so barcode callers share the same
        /// branch/location/bin balance rule.
        /// </summary>
        public decimal GetBarcodeProductBalanceByBranchAndLocation(long branchId, long locationId, long storageBinId, CommonMstData givenProduct)
        {
            return GetBalanceByBranchAndLocation(branchId, locationId, storageBinId, givenProduct);
        }
        /// <summary>
        /// Returns the stored balance of one product at one branch, location and storage bin, or 0
        /// when it cannot be found.
        /// </summary>
        public decimal GetBalanceByBranchAndLocation(long branchId, long locationId, long storageBinId, CommonMstData givenProduct)
        {
            // All four ids must be positive. If any is 0 or negative, the lookup is skipped
            // entirely and 0 is returned.
            if (givenProduct.Id > 0 && storageBinId > 0 && branchId > 0 && locationId > 0)
            {
                List<ItemBalanceData> skuItemBalanceDataSource = _mph.GetProductMstBalanceDataByGivenId(givenProduct.Id);

                if (skuItemBalanceDataSource != null && skuItemBalanceDataSource.Count > 0)
                {
                    // Keeps only rows matching all three place ids. If the data holds several rows
                    // for the same place, only the first one in list order is used.
                    List<ItemBalanceData> filteredBalanceDataList = skuItemBalanceDataSource.Where(x => x.BranchId.Equals(branchId) && x.LocationId.Equals(locationId) && x.StorageBinId.Equals(storageBinId)).ToList();
                    if (filteredBalanceDataList != null && filteredBalanceDataList.Count > 0)
                    {
                        return filteredBalanceDataList[0].Balance;
                    }
                }
                else
                    return 0;
            }
            // Also reached when the product has balance rows but none of them matches the
            // requested place.
            return 0;
        }
        #endregion
        public decimal Gross
        {
            get { return gross; }
            set
            {
                gross = value;
                FirePropertyChanges("Gross");
            }
        }
        #endregion
        /// <summary>
        /// Each instance gets its own helper objects; the view model passed in is stored for the
        /// callbacks described on _viewModel.
        /// </summary>
        public SMPurchaseVouchersBodyData(SMPurchaseVouchersViewModel viewModel)
        {
            _viewModel = viewModel;
            _mph = new MasterPropertiesHelper();
            lh = new ListHelper();
        }
        /// <summary>
        /// Starting with an empty handler means the event always has at least one subscriber, so it
        /// can be raised even when no view is bound.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };
        /// <summary>
        /// Raises the notification for a property and then runs the side effects for that name.
        /// Those side effects fall into three groups: null replacement for the master-data
        /// properties, the stock-transfer target checks, and the cost/discount/tax recalculation
        /// chain. Many side effects assign other properties, which calls this method again
        /// recursively before the current call finishes.
        /// </summary>
        public void FirePropertyChanges(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // Listeners are told about the new value before any derived values are
                    // updated. Those derived values then arrive as separate notifications
                    // afterwards.
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    if (propertyName == "Product")
                    {
                        // Assigning a fresh object re-enters this method for "Product". That
                        // nested call runs the price-flag lookup, and then this outer call runs it
                        // again on the same empty product.
                        if (Product == null)
                        {
                            Product = new CommonMstData();
                        }

                        if (Product != null)
                        {
                            // Only when the static-barcode option is on does the product's
                            // base-unit record decide IsItemPrice. It becomes 1 when the record's
                            // barcode type equals the STATIC type and 0 otherwise, including when
                            // no record is found.
                            if (LoginUserOptions.UpdateItemPriceInPurchaseForStaticBarcode)
                            {
                                // Uses a fresh helper instance rather than _mph; the lookup is by
                                // product id.
                                MstBaseUnitData baseUnitData = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(Product.Id);

                                if (baseUnitData != null && baseUnitData.IsSerialNoProduct.Equals(Convert.ToInt32(PrivoLia.BarcodeTypeId.STATIC)))
                                {
                                    IsItemPrice = 1;
                                }
                                else
                                {
                                    IsItemPrice = 0;
                                }

                            }
                        }

                    }
                    #region Required Command Variables are null Check
                    else if (propertyName == "ContraAccount")
                    {
                        // The branches below keep each master-data property non-null. A null
                        // assignment is immediately replaced by an empty object, and that
                        // replacement fires the same branch once more with a non-null value.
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
                    else if (propertyName == "TransitBin")
                    {

                        if (TransitBin == null)
                        {
                            TransitBin = new CommonMstData();
                        }
                    }
                    else if (propertyName == "ToBranch")
                    {

                        if (ToBranch == null)
                        {
                            ToBranch = new CommonMstData();
                        }
                    }
                    else if (propertyName == "ToLocation")
                    {

                        if (ToLocation == null)
                        {
                            ToLocation = new CommonMstData();
                        }
                        // A target location cannot exist without a target branch. Example: with
                        // ToBranch.Id 0, setting a location with Id 7 resets it to null, and the
                        // null branch then turns it into an empty object with Id 0.
                        if (ToBranch.Id == 0)
                        {
                            if (ToLocation.Id > 0)
                            {
                                ToLocation = null;
                            }
                        }
                    }
                    else if (propertyName == "ToStorageBin")
                    {

                        if (ToStorageBin == null)
                        {
                            ToStorageBin = new CommonMstData();
                        }
                        // The same rule applies one level down: a target bin is cleared when no
                        // target location is selected. ToLocation is read directly here, which
                        // relies on it having already been kept non-null.
                        if (ToLocation.Id == 0)
                        {
                            if (ToStorageBin.Id > 0)
                            {
                                ToStorageBin = null;
                            }

                        }
                    }

                    #endregion

                    if (propertyName == "BasicCost")
                    {
                        // Cost price is basic cost less the cash-discount percentage. Example:
                        // basic cost 200 with 5 percent gives 200 - 10 = 190.
                        CostPrice = basicCost - ((basicCost * cdPercentage) / 100);
                        // Assigning Gross starts the Gross branch, so cash discount, assessable
                        // value, taxes and Net all follow from this one change.
                        Gross = qty * basicCost;






                    }
                    else if (propertyName == "Gross")
                    {

                        // Recomputes the cash-discount amount from the stored percentage. Example:
                        // gross 1000 at 5 percent gives 50. This assignment enters the CashDisc
                        // branch, which derives the percentage back from the amount and runs
                        // CalculationOfAssVal itself before control returns here.
                        CashDisc = (gross * cdPercentage) / 100;

                        // Runs the assessable-value calculation a second time after the CashDisc
                        // branch has already done so, using the same gross and cash discount.
                        CalculationOfAssVal();

                    }
                    else if (propertyName == "Qty")
                    {
                        // Gross is updated before the limits below are checked, so an accepted
                        // quantity has already flowed through to CPValue and Net at this point.
                        Gross = qty * basicCost;
                        // When the line is tied to an invoice quantity, the quantity may not
                        // exceed what is still returnable. Example: InvQty 10 and ReturnQty 4
                        // leave 6, so entering 7 resets Qty to 0. That reset re-enters this branch
                        // and recomputes Gross as 0.
                        if (InvQty > 0)
                        {
                            decimal balanceON_InvReturn = invQty - ReturnQty;

                            if (balanceON_InvReturn < qty)
                            {
                                Qty = 0;
                            }
                        }
                        // Applies only when both pending quantities are positive. Example:
                        // PendingBalanceQty 5 with Qty 8 resets Qty to 0 through the same
                        // re-entry.
                        if (PendingQty > 0 && PendingBalanceQty > 0)
                        {
                            if (pendingBalanceQty < qty)
                            {
                                Qty = 0;
                            }
                        }


                        // Runs after the checks, so the summary sees the final quantity. When a
                        // reset happened, the nested call has already refreshed the summary once
                        // with Qty 0.
                        _viewModel.UpdateSummaryData();

                    }
                    else if (propertyName == "CDPercentage")
                    {
                        // Driven by a percentage change. It updates cost price and the
                        // cash-discount amount, and the flag stops the resulting CashDisc
                        // notification from recomputing the percentage again. Example: basic cost
                        // 200, 5 percent, gross 1000 gives cost price 190 and cash discount 50.
                        if (!hitCashDisc)
                        {
                            hitCashDisc = true;
                            CostPrice = basicCost - ((basicCost * cdPercentage) / 100);



                            // Uses the stored gross, so a percentage entered while gross is 0
                            // gives a cash discount of 0.
                            CashDisc = (gross * cdPercentage) / 100;

                            CalculationOfAssVal();
                            // The flag is cleared only after the chain returns. Any CashDisc or
                            // CDPercentage notifications raised inside the chain are therefore
                            // ignored.
                            hitCashDisc = false;
                        }

                    }
                    else if (propertyName == "CashDisc")
                    {
                        // Driven by an amount change. It derives the percentage from gross, then
                        // updates cost price and the assessable value. Example: gross 1000 and
                        // cash discount 50 give 5 percent, and with basic cost 200 a cost price of
                        // 190.
                        if (!hitCashDisc)
                        {
                            hitCashDisc = true;
                            // With gross 0 the division is skipped and the previous percentage is
                            // kept, so cost price is still computed from that older percentage.
                            if (gross > 0)
                                CDPercentage = (100 * cashDisc) / gross;
                            CostPrice = basicCost - ((basicCost * cdPercentage) / 100);

                            CalculationOfAssVal();
                            hitCashDisc = false;
                        }
                    }
                   else if (propertyName.Equals("CessRate"))
                    {
                        // Tax amounts are percentages of CPValue. Example: CPValue 805.08 at cess
                        // rate 1 gives 8.0508, which is stored unrounded.
                        Cess = (cpValue * cessRate) / 100;
                        // Only this branch and the CPValue branch include cess in Net. The
                        // VATRate, CSTRate and STRate branches below sum just the other three
                        // amounts.
                        Net = cpValue + vat + cst + st + cess;
                    }
                    else if (propertyName == "VATRate")
                    {
                        // Uses the current VAT, CST and ST amounts together. During SetTaxRates
                        // some of these may still hold values from the previous rates, and the
                        // CPValue branch recomputes all of them afterwards.
                        VAT = (cpValue * vatRate) / 100;
                        Net = cpValue + vat + cst + st;
                    }
                    else if (propertyName == "CSTRate")
                    {
                        // Same pattern as VAT; the resulting Net omits cess until the CPValue
                        // branch sets it again.
                        CST = (cpValue * cstRate) / 100;

                        Net = cpValue + vat + cst + st;

                    }
                    else if (propertyName == "STRate")
                    {
                        // Same pattern for the ST amount.
                        ST = (cpValue * stRate) / 100;
                        Net = cpValue + vat + cst + st;

                    }
                    else if (propertyName == "CPValue")
                    {
                        // Rates are looked up before the amounts are computed. Each rate
                        // assignment fires its own branch above, and this branch then overwrites
                        // all four amounts and Net with consistent values.
                        SetTaxRates();
                        VAT = (cpValue * vatRate) / 100;

                        CST = (cpValue * cstRate) / 100;

                        ST = (cpValue * stRate) / 100;

                        Cess = (cpValue * cessRate) / 100;

                        // In inclusive mode Net is rounded to 2 decimals. In exclusive mode it
                        // keeps the full precision of the unrounded tax amounts. Example: 805.08
                        // plus 72.4572 VAT and 72.4572 ST gives 949.9944, which rounds to 949.99.
                        if (_viewModel._headerData.Inclusive)
                        {
                            Net = Math.Round((cpValue + st + vat + cst + cess), 2);
                        }
                        else
                        {
                            Net = cpValue + vat + cst + st + cess;
                        }


                    }







                }
            }
        }
        /// <summary>
        /// Entry point for the assessable value. Assigning the rounded result to CPValue triggers
        /// tax lookup, tax amounts and Net.
        /// </summary>
        public void CalculationOfAssVal()
        {
            decimal assVal = GetAssessableValue();
            // Rounded to 2 decimals before storing. Example: 805.0847... becomes 805.08.
            CPValue = Math.Round(assVal, 2);

        }
        /// <summary>
        /// Gross minus both line discounts and the cash discount. In inclusive mode the taxes are
        /// then backed out of that total.
        /// </summary>
        private decimal GetAssessableValue()
        {
            if (_viewModel._headerData.Inclusive)
            {
                // Divides by 100 plus all four rate percentages. Example: gross 1000, cash
                // discount 50 and rates VAT 9, ST 9, CST 0, cess 0 give 950 * 100 / 118 =
                // 805.08... The rates used are whatever the fields hold now, because the CPValue
                // branch refreshes them only after this value is assigned.
                return (gross - disc1 - disc2 - cashDisc) * 100 / (100 + vatRate + cstRate + stRate + cessRate);
            }
            else
                return gross - disc1 - disc2 - cashDisc;
        }
        /// <summary>
        /// Picks the four tax rates for the current product. The header tax class and header date
        /// select the rate entry. Every path ends by assigning all four rates, and each assignment
        /// fires its rate branch.
        /// </summary>
        public void SetTaxRates()
        {
            DateTime headerDate = _viewModel._headerData.Date;
            CommonMstData taxClass = _viewModel._headerData.TaxClass;



            // Without a header tax class (Id 0), all rates become 0.
            if (taxClass.Id > 0)
            {

                // The product's own tax entries take precedence over any group entries.
                List<ItemTaxesData> taxesDataSource = _mph.GetMstTaxesDataByGivenId(Product.Id);

                if (taxesDataSource != null && taxesDataSource.Count > 0)
                {
                    SetProductTaxes(headerDate, taxClass, taxesDataSource);
                }
                else
                {

                    // When the product has no entries, its parent group is tried, but only if
                    // group-wise taxes are enabled. Otherwise the rates fall to 0.
                    if (LoginUserOptions.CalculateProductGroupWiseTaxes)
                    {
                        taxesDataSource = _mph.GetMstTaxesDataByGivenId(Product.ParentId);

                        if (taxesDataSource != null && taxesDataSource.Count > 0)
                        {
                            SetProductTaxes(headerDate, taxClass, taxesDataSource);
                        }
                        else
                        {
                            VATRate = 0;
                            CSTRate = 0;
                            STRate = 0;
                            CessRate = 0;
                        }
                    }
                    else
                    {
                        VATRate = 0;
                        CSTRate = 0;
                        STRate = 0;
                        CessRate = 0;
                    }
                }




            }
            else
            {
                VATRate = 0;
                CSTRate = 0;
                STRate = 0;
                CessRate = 0;
            }







        }
        /// <summary>
        /// Chooses the most recent tax entry for the header tax class that is already in effect on
        /// the header date. It then maps that entry to a session tax-rate record and sets rates
        /// according to the record's tax type.
        /// </summary>
        private void SetProductTaxes(DateTime headerDate, CommonMstData taxClass, List<ItemTaxesData> taxesDataSource)
        {
            // Sorted newest first and then filtered, so the first remaining item is the latest
            // entry not after the header date. Example: entries effective from day 1 and day 100
            // with a header on day 50 leave only the day-1 entry.
            IEnumerable<ItemTaxesData> taxListDS = taxesDataSource.OrderByDescending(vd => vd.EffectiveFrom).Where(vd => vd.EffectiveFrom <= headerDate).Where(vd => vd.TaxClass.Id.Equals(taxClass.Id));

            List<ItemTaxesData> taxList = taxListDS.ToList();

            // Also falls to zero rates when the session holds no rate records. In that case
            // taxTypeId keeps its previous value.
            if (taxList != null && taxList.Count > 0 && LoginUserSession._taxRatesDataList.Count > 0)
            {
                // Matches the chosen entry's rate id against the session's cached rate records;
                // only the first match is used.
                List<TalleTor.DataModel.TaxRatesData> filteredTaxRatesData = LoginUserSession._taxRatesDataList.Where(x => x.BaseData.Id.Equals(taxList[0].TaxRates.Id)).ToList();

                if (filteredTaxRatesData.Count > 0)
                {
                    TalleTor.DataModel.TaxRatesData taxRatesData = filteredTaxRatesData[0];


                    // Recorded before the tax-type branches, so it reflects the matched record
                    // whichever branch runs.
                    taxTypeId = taxRatesData.TaxTypeId;

                    TalleTor.Helpers.GSTHelper gh = new TalleTor.Helpers.GSTHelper();

                    // For the first tax type, GSTHelper returns the VATRate value and the STRate
                    // value through its out parameter. CST is forced to 0, and cess comes from the
                    // record's EdCessRate. The current cpValue and qty are passed in, which are
                    // the values that started this lookup.
                    if (gh.IsGSTTaxTypeId(taxRatesData))
                    {
                        decimal stRateVal;
                        VATRate = gh.SetProductGSTTaxes(taxRatesData, cpValue, qty,  out stRateVal);
                        STRate = stRateVal;
                        CSTRate = 0;
                        CessRate = taxRatesData.EdCessRate;
                    }
                    else if (gh.IsIGSTTaxType(taxRatesData))
                    {
                        // For the second tax type, only CSTRate is taken from the helper. VAT and
                        // ST are 0, and cess again comes from EdCessRate.
                        CSTRate = gh.SetProductIGSTTaxes(taxRatesData, cpValue, qty);
                        VATRate = 0;
                        STRate = 0;
                        CessRate = taxRatesData.EdCessRate;
                    }
                    else
                    {
                        // Any other tax type copies the three rates straight from the record and
                        // sets cess to 0.
                        VATRate = taxRatesData.VATRate;
                        CSTRate = taxRatesData.CSTRate;
                        STRate = taxRatesData.STRate;
                        CessRate = 0;


                    }

                }
                else
                {
                    // The entry points to a rate id with no session record, so all rates and the
                    // tax type id are cleared.
                    VATRate = 0;
                    CSTRate = 0;
                    STRate = 0;
                    CessRate = 0;
                    taxTypeId = 0;
                }
            }
            else
            {
                // No entry is in effect for this class and date, or the session rate list is
                // empty. Only the rates are cleared here; taxTypeId is left unchanged.
                VATRate = 0;
                CSTRate = 0;
                STRate = 0;
                CessRate = 0;

            }
        }
    }
}
