/*
 * Holds the editable state behind a purchase entry form: header details (date, party, reference
 * bill, voucher type, executive), the line item being entered (product, unit, bin, codes, prices,
 * quantities, discounts, taxes) and the destination branch, location and bin for a transfer. Every
 * property setter stores its value and then calls FirePropertyChanges. That method raises
 * PropertyChanged so bound views refresh. For the CommonMstData selections it also replaces a null
 * with an empty object, and it drops a destination location or bin that was chosen without its
 * parent selection. Stock balances are read through the MasterPropertiesHelper created in the
 * constructor and filtered by branch, location and storage bin.
 */
using TalleTor.Constants;
using TalleTor.DataModel;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using TalleTor.Helpers;

namespace PrivoLia
{
    /// <summary>
    /// Implements INotifyPropertyChanged by hand, and every public property below stores its value
    /// and then notifies. No setter compares the old and new values, so assigning an unchanged
    /// value still raises PropertyChanged.
    /// </summary>
    public class SMPurchaseBodyData : INotifyPropertyChanged
    {
        /// <summary>
        /// Public field set once by the constructor; no member of this class reads it.
        /// </summary>
        public SMPurchaseViewModel _viewModel;

        /// <summary>
        /// Must run before any balance lookup, because GetBalanceByBranchAndLocation dereferences
        /// _mph. The view model is stored exactly as given.
        /// </summary>
        public SMPurchaseBodyData(SMPurchaseViewModel viewModel)
        {
            _viewModel = viewModel;
            _mph = new MasterPropertiesHelper();
            lh = new ListHelper();
        }

        /// <summary>
        /// Supplies the per-product balance rows that GetBalanceByBranchAndLocation filters.
        /// </summary>
        private MasterPropertiesHelper _mph;
        /// <summary>
        /// The event starts as an empty delegate, and outside code can only add or remove its own
        /// handlers, so the event is never null. The null test in FirePropertyChanges therefore
        /// always passes, and its null-replacement logic runs even when no view is bound.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };
        private ListHelper lh;

        /// <summary>
        /// The header date and the reference bill date both start at the moment the object is
        /// built, time of day included. The string properties below drop the time part.
        /// </summary>
        private DateTime date = DateTime.Now;
        /// <summary>
        /// Selection fields start as empty CommonMstData objects rather than null. The ToLocation
        /// and ToStorageBin rules rely on this when they read ToBranch.Id and ToLocation.Id without
        /// a null test.
        /// </summary>
        private CommonMstData party = new CommonMstData();
        private DateTime refBillDate = DateTime.Now;
        private string refBillNo = string.Empty;
        private string remarks = string.Empty;
        private CommonMstData voucherType = new CommonMstData();
        private CommonMstData executive = new CommonMstData();

        /// <summary>
        /// From here down the fields describe the line item currently being entered. Each value is
        /// only stored and notified; nothing in this class derives one value from another. Changing
        /// Qty or a rate leaves Net, VAT, CST, Cess and TaxValue as they were until something
        /// assigns them.
        /// </summary>
        private CommonMstData product = new CommonMstData();
        private CommonMstData contraAccount = new CommonMstData();
        private CommonMstData unit = new CommonMstData();
        private CommonMstData storageBin = new CommonMstData();
        private string barcode = string.Empty;
        private string pluCode = string.Empty;
        private bool newPLUCode = false;
        private string enCode = string.Empty;
        private Decimal basicCost = default(decimal);
        private Decimal costPrice = default(decimal);
        private Decimal mrp = default(decimal);
        private Decimal salesDiscount = default(decimal);
        private Decimal salesPrice = default(decimal);
        private Decimal wsPrice = default(decimal);
        private Decimal qty = default(decimal);
        private Decimal freeQty = default(decimal);
        private Decimal cpValue = default(decimal);
        private Decimal disc1Percentage = default(decimal);
        private Decimal disc2Percentage = default(decimal);
        private Decimal cdPercentage = default(decimal);
        private Decimal cashDisc = default(decimal);
        private Decimal taxPercentage = default(decimal);
        private Decimal taxValue = default(decimal);
        private string narration = string.Empty;
        private Decimal skuQOH = default(decimal);
        private Decimal pluQty = default(decimal);
        /// <summary>
        /// Convert.ToDateTime parses this text under the current culture each time an instance is
        /// built. Until ExpiryDate is set, both expiry string properties return this fixed default.
        /// </summary>
        private DateTime expiryDate = Convert.ToDateTime("1800-01-01 00:00:00.000");
        private int rNo = 0;
        private Decimal vatRate = default(decimal);
        private Decimal vat = default(decimal);
        private Decimal net = default(decimal);
        private Decimal cst = default(decimal);
        private Decimal cstRate = default(decimal);
        /// <summary>
        /// These account ids, and taxTypeId below, are plain public fields rather than properties.
        /// Assigning them raises no PropertyChanged, so bound views do not refresh from them.
        /// </summary>
        public long VATAccountId = 0;
        public long CSTAccountId = 0;
        public long CessAccountId = 0;
        private Decimal disc1 = default(decimal);
        private Decimal disc2 = default(decimal);
        /// <summary>
        /// Held as an int, not a bool; the property passes through whatever number is assigned.
        /// </summary>
        private int isSerialNoProduct = 0;
        private string lineInfo = string.Empty;
        private bool btnNewClicked = false;
        private long pendingId = 0;
        /// <summary>
        /// Destination selections for a transfer. FirePropertyChanges keeps ToLocation and
        /// ToStorageBin consistent with the selection one level above them.
        /// </summary>
        private CommonMstData transitBin = new CommonMstData();
        private CommonMstData toBranch = new CommonMstData();
        private CommonMstData toLocation = new CommonMstData();
        private CommonMstData toStorageBin = new CommonMstData();
        private bool isDuplicate = false;
        private string toolTip = string.Empty;
        private string errorLabel = string.Empty;
        private Decimal cessRate = default(decimal);
        private Decimal cess = default(decimal);
        public int taxTypeId = 0;
        private string hSN = string.Empty;

        #region "=== PUBLIC PROPERTIES ==="
        /// <summary>
        /// As with the other CommonMstData properties, a null assigned here is swapped for an empty
        /// object by FirePropertyChanges. Listeners are first notified with the null value.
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
        public string Remarks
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
            get
            {
                return party;
            }
            set
            {
                party = value;
                FirePropertyChanges("Party");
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
        /// Gives the same output as RefBillDateAsyyyyMMdd: a four-digit year, two-digit month and
        /// two-digit day joined by dashes. In a custom format string the dashes are literals, so
        /// culture does not change them.
        /// </summary>
        public string RefBillDateAsString
        {
            get
            {
                return refBillDate.ToString("yyyy-MM-dd");
            }
        }
        /// <summary>
        /// This and RefBillDateAsMMddyyyy are the day-first and month-first forms of the same date.
        /// Both are zero-padded to two digits, so the two strings cannot be told apart by shape
        /// when day and month are both 12 or less.
        /// </summary>
        public string RefBillDateAsddMMyyyy
        {
            get
            {
                return refBillDate.ToString("dd-MM-yyyy");
            }
        }

        public string RefBillDateAsMMddyyyy
        {
            get
            {
                return refBillDate.ToString("MM-dd-yyyy");
            }
        }
        public string RefBillDateAsyyyyMMdd
        {
            get
            {
                return refBillDate.ToString("yyyy-MM-dd");
            }
        }
        public string HSN
        {
            get
            {
                return hSN;
            }
            set
            {
                hSN = value;
                FirePropertyChanges("HSN");
            }
        }
        public Decimal CessRate
        {
            get { return cessRate; }
            set
            {
                cessRate = value;
                FirePropertyChanges("CessRate");
            }
        }
        public Decimal Cess
        {
            get { return cess; }
            set
            {
                cess = value;
                FirePropertyChanges("Cess");
            }
        }
        public string ToolTip
        {
            get { return toolTip; }
            set
            {
                toolTip = value;
                FirePropertyChanges("ToolTip");
            }
        }
        public string ErrorLabel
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
        /// Changing the branch does not revisit ToLocation. A location kept from an earlier branch
        /// stays until ToLocation itself is assigned again.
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

        /// <summary>
        /// Setting a location with a positive Id while ToBranch.Id is 0 is undone.
        /// FirePropertyChanges nulls the location, and that re-entry installs a fresh empty object.
        /// </summary>
        public CommonMstData ToLocation
        {
            get { return toLocation; }
            set
            {
                toLocation = value;
                FirePropertyChanges("ToLocation");
            }
        }

        /// <summary>
        /// The same rule as ToLocation, one level down: a bin with a positive Id is cleared if
        /// ToLocation.Id is 0 at the moment this property is set.
        /// </summary>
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
            get
            {
                return date;
            }
            set
            {
                date = value;
                FirePropertyChanges("Date");
            }
        }

        /// <summary>
        /// Returns the same text as DateAsyyyyMMdd.
        /// </summary>
        public string DateAsString
        {
            get
            {
                return date.ToString("yyyy-MM-dd");
            }
        }
        public string DateAsyyyyMMdd
        {
            get
            {
                return date.ToString("yyyy-MM-dd");
            }
        }
        public string DateAsddMMyyyy
        {
            get
            {
                return date.ToString("dd-MM-yyyy");
            }
        }

        /// <summary>
        /// Month-first, where DateAsddMMyyyy is day-first. Callers must pick the one their target
        /// expects, because both have the same length and separators.
        /// </summary>
        public string DateAsMMddyyyy
        {
            get
            {
                return date.ToString("MM-dd-yyyy");
            }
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
            get
            {
                return btnNewClicked;
            }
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
        public int IsSerialNoProduct
        {
            get { return isSerialNoProduct; }
            set
            {
                isSerialNoProduct = value;
                FirePropertyChanges("IsSerialNoProduct");
            }
        }
        /// <summary>
        /// The amounts Disc1 and Disc2 are independent of Disc1Percentage and Disc2Percentage;
        /// nothing here converts one into the other.
        /// </summary>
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
        /// Stored as assigned; no total is computed from Qty, prices, discounts or tax here.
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

        /// <summary>
        /// Setting a new expiry changes only this property's notification. ExpiryDateAsyyyyMMdd and
        /// ExpiryDateAsddMMyyyy raise no notification of their own, so views bound to them need
        /// another refresh.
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
        public string ExpiryDateAsyyyyMMdd
        {
            get
            {
                return expiryDate.ToString("yyyy-MM-dd");
            }
        }

        public string ExpiryDateAsddMMyyyy
        {
            get
            {
                return expiryDate.ToString("dd-MM-yyyy");
            }
        }
        /// <summary>
        /// Assigning null raises PropertyChanged twice for "Product": once for the null, then again
        /// when FirePropertyChanges installs an empty CommonMstData through this same setter.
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
                FirePropertyChanges("Product");
            }
        }

        public CommonMstData ContraAccount
        {
            get
            {
                return contraAccount;
            }
            set
            {
                contraAccount = value;
                FirePropertyChanges("ContraAccount");
            }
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
        /// <summary>
        /// A separate flag from PLUCode; setting one never changes the other.
        /// </summary>
        public bool NewPLUCode
        {
            get { return newPLUCode; }
            set
            {
                newPLUCode = value;
                FirePropertyChanges("NewPLUCode");
            }
        }
        public string ENCode
        {
            get { return enCode; }
            set
            {
                enCode = value;
                FirePropertyChanges("ENCode");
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
            get
            {
                return pendingId;
            }
            set
            {
                pendingId = value;
                FirePropertyChanges("PendingId");
            }
        }

        public Decimal CostPrice
        {
            get
            {
                return costPrice;
            }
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
        public Decimal SalesDiscount
        {
            get { return salesDiscount; }
            set
            {
                salesDiscount = value;
                FirePropertyChanges("SalesDiscount");
            }
        }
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
        public Decimal Qty
        {
            get { return qty; }
            set
            {
                qty = value;
                FirePropertyChanges("Qty");
            }
        }
        public Decimal FreeQty
        {
            get { return freeQty; }
            set
            {
                freeQty = value;
                FirePropertyChanges("FreeQty");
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
        /// <summary>
        /// Stored only. GetBalanceByBranchAndLocation returns a balance but does not write it here.
        /// </summary>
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
        #endregion

        /// <summary>
        /// Passes the same arguments straight to GetBalanceByBranchAndLocation, so any change to
        /// the lookup rules also applies to barcode lookups.
        /// </summary>
        public decimal GetBarcodeProductBalanceByBranchAndLocation(long branchId, long locationId, long storageBinId,
            CommonMstData givenProduct)
        {
            return GetBalanceByBranchAndLocation(branchId, locationId, storageBinId, givenProduct);
        }
        /// <summary>
        /// Returns the stock balance of one product at one branch, location and storage bin, or
        /// zero when the lookup is skipped or finds nothing.
        /// </summary>
        public decimal GetBalanceByBranchAndLocation(long branchId, long locationId, long storageBinId,
            CommonMstData givenProduct)
        {
            // If any of the four ids is zero or negative, the lookup is skipped and the result is
            // zero, so callers cannot tell a missing selection from an empty stock balance.
            // givenProduct must not be null, since its Id is read first.
            if ((givenProduct.Id > 0) && (storageBinId > 0) && (branchId > 0) && (locationId > 0))
            {
                // Fetches every balance row for the product; narrowing to one branch, location and
                // bin happens in memory below.
                List<ItemBalanceData> balanceData = _mph.GetProductMstBalanceDataByGivenId(givenProduct.Id);
                if (balanceData != null && balanceData.Count > 0)
                {
                    // For example, take rows (branch 1, location 2, bin 3, balance 40) and (branch
                    // 1, location 2, bin 4, balance 10), called with ids 1, 2 and 3. Only the
                    // first row survives the filter, so the result is 40.
                    List<ItemBalanceData> specificBalData = balanceData.Where(x => x.BranchId.Equals(branchId) && x.LocationId.Equals(locationId)
                    && x.StorageBinId.Equals(storageBinId)).ToList();
                    if (specificBalData != null && specificBalData.Count > 0)
                    {
                        // If several rows match the same three ids, only the first is used; the
                        // balances are not summed.
                        return specificBalData[0].Balance;
                    }
                }
            }

            return Decimal.Zero;
        }

        /// <summary>
        /// Notifies first and then repairs the named property, so listeners see a null or rejected
        /// value before the correction. Each repair goes back through a setter, which re-enters
        /// this method and notifies again. An empty or null name does nothing.
        /// </summary>
        public void FirePropertyChanges(string propertyName)
        {
            // make sure at least one listener has registered 
            if (PropertyChanged != null &&
               !String.IsNullOrEmpty(propertyName))
            {
                // This goes out before the checks below, so a handler that reads the property
                // during this call may still see null.
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                // Only the CommonMstData properties get repairs; every other name just notifies.
                // Matching is by exact string, so renaming a property means updating its literal
                // here as well.
                if (propertyName == "Product")
                {
                    if (Product == null)
                    {
                        // This assignment re-enters with "Product". Product is then non-null, so
                        // the recursion stops after one level.
                        Product = new CommonMstData();
                    }
                }
                else if (propertyName == "ContraAccount")
                {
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
                    // Runs after the null fix, so ToLocation is non-null here. ToBranch is read
                    // without a null test, which relies on its own setter having replaced any
                    // null.
                    if (ToBranch.Id == 0)
                    {
                        if (ToLocation.Id > 0)
                        {
                            // This re-enters the same branch: listeners hear of the null, the null
                            // is replaced by a new CommonMstData, and the Id test runs again on
                            // that object.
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
                    // Reads ToLocation.Id without a null test; ToLocation's own branch above keeps
                    // it non-null.
                    if (ToLocation.Id == 0)
                    {
                        if (ToStorageBin.Id > 0)
                        {
                            // As with ToLocation, this nested assignment notifies the null and
                            // then installs an empty object through the null branch.
                            ToStorageBin = null;
                        }
                    }
                }
            }
        }

    }
}
