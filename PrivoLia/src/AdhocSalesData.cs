/*
 * Holds the fields for an ad hoc sales record or filter as a bindable object, covering voucher,
 * date range, product, stock location and bill totals. Most setters announce changes through
 * FirePropertyChanged. After raising the event, that method recomputes BalanceQty from TotalQty
 * and ReducedQty. It also replaces a null Branch, ProductType or MenuItemData with a new empty
 * instance. Product, ProductId, Qty, BranchId, LocationId and BinId are stored silently. Because
 * BalanceQty is derived, callers should set TotalQty and ReducedQty rather than BalanceQty.
 */
using BrivaVio;
using System;

namespace PrivoLia
{
    public class AdhocSalesData : System.ComponentModel.INotifyPropertyChanged
    {

        private string transactionName = string.Empty;
        private string voucherNo = string.Empty;
        private string vs = string.Empty;
        private int vn = 0;
        private long transId = (long)0;
        private int menuItemId = 0;

        private int select = 0;

        /// <summary>
        /// Both dates start at the moment of construction, time of day included, so a fresh
        /// instance spans a single day.
        /// </summary>
        private DateTime fromDate = System.DateTime.Now;
        private DateTime toDate = System.DateTime.Now;
        private string date = string.Empty;
        private string refBillNo = string.Empty;
        private string remarks = string.Empty;
        /// <summary>
        /// Starts as an empty instance, as Branch and ProductType do, so a fresh object has no null
        /// lookups.
        /// </summary>
        private TalleTor.Constants.LandevelMenuItemData menuItemData = new TalleTor.Constants.LandevelMenuItemData();

        private PrivoLia.CommonMstData branch = new PrivoLia.CommonMstData();
        private decimal deletionValue = 0.0M;

        private string product = string.Empty;

        /// <summary>
        /// BalanceQty follows TotalQty minus ReducedQty once either of those is set; until then all
        /// three are zero.
        /// </summary>
        private decimal totalQty = 0.0M;
        private decimal balanceQty = 0.0M;

        private PrivoLia.CommonMstData productType = new PrivoLia.CommonMstData();
        private long productId = 0;
        /// <summary>
        /// Qty is independent of TotalQty and does not feed BalanceQty.
        /// </summary>
        private decimal qty = 0.0M;
        private long branchId = 0;
        private long locationId = 0;
        private long binId = 0;
        /// <summary>
        /// Whole-number reduction, converted to decimal when it is subtracted from TotalQty.
        /// </summary>
        private int reducedQty = 0;

        private int 
            
            
            
            
            
            sCB = 0;

        private decimal 
            
            
            
            
            billValue = 0.0M;

        private int 
            
            
            
            
            
            billsCount = 0;

        private decimal 
            
            
            
            
            
            hBillsValue = 0.0M;

        private decimal taxRate = 0.00M;


        public string TransactionName
        {
            get { return transactionName; }
            set
            {
                transactionName = value;
                FirePropertyChanged("TransactionName");
            }
        }

        public string VoucherNo
        {
            get { return voucherNo; }
            set
            {
                voucherNo = value;
                FirePropertyChanged("VoucherNo");
            }

        }

        public string VS
        {
            get { return vs; }
            set
            {
                vs = value;
                FirePropertyChanged("VS");
            }
        }

        public int VN
        {
            get { return vn; }
            set
            {
                vn = value;
                FirePropertyChanged("VN");
            }
        }


        public long TransId
        {
            get { return transId; }
            set
            {
                transId = value;
                FirePropertyChanged("TransId");
            }
        }

        public int MenuItemId
        {
            get { return menuItemId; }
            set
            {
                menuItemId = value;
                FirePropertyChanged("MenuItemId");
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


        public DateTime FromDate
        {
            get { return fromDate; }
            set
            {
                fromDate = value;
                FirePropertyChanged("FromDate");
            }
        }

        /// <summary>
        /// Formatted from FromDate on each read; no event is raised under this name when FromDate
        /// changes.
        /// </summary>
        public string FromDateAsyyyyMMdd { get { return FromDate.ToString("yyyy-MM-dd"); } }


        public DateTime ToDate
        {
            get { return toDate; }
            set
            {
                toDate = value;
                FirePropertyChanged("ToDate");
            }
        }

        public string ToDateAsyyyyMMdd { get { return ToDate.ToString("yyyy-MM-dd"); } }

        public string Date
        {
            get { return date; }
            set
            {
                date = value;
                FirePropertyChanged("Date");
            }
        }

        public string RefBillNo
        {
            get { return refBillNo; }
            set
            {
                refBillNo = value;
                FirePropertyChanged("RefBillNo");
            }
        }

        public string Remarks
        {
            get { return remarks; }
            set
            {
                remarks = value;
                FirePropertyChanged("Remarks");
            }
        }

        public PrivoLia.CommonMstData Branch
        {
            get { return branch; }
            set
            {
                branch = value;
                FirePropertyChanged("Branch");
            }
        }

        public decimal DeletionValue
        {
            get { return deletionValue; }
            set
            {
                deletionValue = value;
                FirePropertyChanged("DeletionValue");
            }
        }

        /// <summary>
        /// This setter and those of ProductId, Qty, BranchId, LocationId and BinId store the value
        /// without raising PropertyChanged.
        /// </summary>
        public string Product
        {
            get { return product; }
            set
            {
                product = value;
            }
        }

        /// <summary>
        /// Each set also recomputes BalanceQty through FirePropertyChanged, even when the new value
        /// equals the old one.
        /// </summary>
        public decimal TotalQty
        {
            get { return totalQty; }
            set
            {
                totalQty = value;
                FirePropertyChanged("TotalQty");
            }
        }

        /// <summary>
        /// A direct assignment here is overwritten the next time TotalQty or ReducedQty is set. It
        /// raises its own event but triggers no rule, so no loop arises.
        /// </summary>
        public decimal BalanceQty
        {
            get { return balanceQty; }
            set
            {
                balanceQty = value;
                FirePropertyChanged("BalanceQty");
            }
        }

        public PrivoLia.CommonMstData ProductType
        {
            get { return productType; }
            set
            {
                productType = value;
                FirePropertyChanged("ProductType");
            }
        }

        public long ProductId
        {
            get { return productId; }
            set
            {
                productId = value;
            }
        }

        public decimal Qty
        {
            get { return qty; }
            set
            {
                qty = value;
            }
        }

        public long BranchId
        {
            get { return branchId; }
            set
            {
                branchId = value;
            }
        }

        public long LocationId
        {
            get { return locationId; }
            set
            {
                locationId = value;
            }
        }

        public long BinId
        {
            get { return binId; }
            set
            {
                binId = value;
            }
        }

        /// <summary>
        /// Changing this recomputes BalanceQty; for example, TotalQty 10.5 and ReducedQty 3 give
        /// BalanceQty 7.5.
        /// </summary>
        public int ReducedQty
        {
            get { return reducedQty; }
            set
            {
                reducedQty = value;
                FirePropertyChanged("ReducedQty");
            }
        }

        public int SCB
        {
            get { return sCB; }
            set
            {
                sCB = value;
                FirePropertyChanged("SCB");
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

        public int BillsCount
        {
            get { return billsCount; }
            set
            {
                billsCount = value;
                FirePropertyChanged("BillsCount");
            }
        }

        public decimal HBillsValue
        {
            get { return hBillsValue; }
            set
            {
                hBillsValue = value;
                FirePropertyChanged("HBillsValue");
            }
        }








        public decimal TaxRate
        {
            get { return taxRate; }
            set
            {
                taxRate = value;
                FirePropertyChanged("TaxRate");
            }
        }

        public TalleTor.Constants.LandevelMenuItemData MenuItemData
        {
            get { return menuItemData; }
            set
            {
                menuItemData = value;
                FirePropertyChanged("MenuItemData");
            }
        }


        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The event for the changed property goes out before the follow-up rules below. A handler
        /// for that name therefore still sees the old BalanceQty, or the null lookup before its
        /// replacement. The rules run whether or not anything subscribes to the event.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            // A null or empty name skips both the event and every rule.
            if (!String.IsNullOrEmpty(propertyName))
            {
                {
                    if (PropertyChanged != null)
                    {
                        PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
                    }
                    // Names without a case here, such as BalanceQty itself, only raise the event.
                    switch (propertyName)
                    {
                        #region Startup

                        case "Branch":
                            {
                                // Assigning through the setter re-enters this method under the
                                // same name. The second pass sees a non-null value and stops, so a
                                // null assignment raises the event twice.
                                if (Branch == null) { Branch = new PrivoLia.CommonMstData(); }
                                break;
                            }
                        case "ProductType":
                            {
                                if (ProductType == null) { ProductType = new PrivoLia.CommonMstData(); }
                                break;
                            }
                        case "ReducedQty":
                        case "TotalQty":
                            {
                                // Setting BalanceQty re-enters this method with a name that has no
                                // case, so recursion ends there. A negative result is kept as is
                                // when ReducedQty exceeds TotalQty, so 2 minus 5 gives -3.
                                BalanceQty = TotalQty - ReducedQty;
                                break;
                            }
                            case "MenuItemData":
                            {
                                // Same one-level re-entry as for Branch: the replacement fires
                                // MenuItemData again, and the second pass finds it non-null.
                                if(MenuItemData == null)
                                {
                                    MenuItemData = new TalleTor.Constants.LandevelMenuItemData();
                                }
                                break;

                            }

                            #endregion Startup
                    }
                }
            }
        }
    }
}
