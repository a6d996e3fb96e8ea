/*
 * Holds the editable header of a stock transfer: date, source and destination branch, location and
 * bin, party, accounts, voucher numbers and reference bill, and raises a change notification from
 * every setter that calls FirePropertyChanges. That method does more than notify. It replaces null
 * references with fresh empty instances and clears a location or bin whose parent has Id 0, on
 * both the source and destination side. When the source branch, location or bin changes, it
 * recomputes AvailableQty on each body row of the owning view model. The view model passed to the
 * constructor is the only route to those rows.
 */
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using System;
using System.ComponentModel;
using System.Linq;

namespace PrivoLia
{
   /// <summary>
   /// Instances are tied to one view model and change the body rows it holds, so a header is not
   /// meant to be shared between view models.
   /// </summary>
   public class SMStockTransfersHeaderData : INotifyPropertyChanged
    {
        /// <summary>
        /// Read only by SetBodyProductBalanceByChangeOfBranchOrLocation, which reaches the body
        /// rows through its _bodyDataSource.
        /// </summary>
        SMStockTransfersViewModel _viewModel;

        /// <summary>
        /// Starting the event with an empty handler means it is never null. The check at the top of
        /// FirePropertyChanges therefore always passes, and the normalisation and balance refresh
        /// run even when nothing has subscribed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };

        /// <summary>
        /// Defaults to the moment the header is constructed, including the time of day, which the
        /// string getters below drop.
        /// </summary>
        DateTime date = DateTime.Now;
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
        DateTime dueDate = DateTime.Now;

        /// <summary>
        /// Uses the same pattern as DateAsyyyyMMdd, so the two always return the same text. None of
        /// the formatted getters raises its own notification; only "Date" is raised when the date
        /// changes.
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
        /// <summary>
        /// Day first, then month. For the fifth day of the third month the result starts "05-03-",
        /// while DateAsMMddyyyy starts "03-05-".
        /// </summary>
        public string DateAsddMMyyyy
        {
            get
            {
                return date.ToString("dd-MM-yyyy");
            }
        }
        public string DateAsMMddyyyy
        {
            get
            {
                return date.ToString("MM-dd-yyyy");
            }
        }

        /// <summary>
        /// Starts as an empty instance rather than null. The Location and refresh logic read
        /// branch.Id directly and depend on that.
        /// </summary>
        CommonMstData branch = new CommonMstData();

        /// <summary>
        /// Assigning a branch, including null, triggers a recompute of AvailableQty on the body
        /// rows via FirePropertyChanges.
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
                FirePropertyChanges("Branch");
            }
        }

        CommonMstData location = new CommonMstData();

        public CommonMstData Location
        {
            get
            {
                return location;
            }
            set
            {
                location = value;
                FirePropertyChanges("Location");
            }
        }

        /// <summary>
        /// Source bin. Its Id is read inside the balance refresh and compared with EditBinId to
        /// decide whether pending raised quantity is added back.
        /// </summary>
        CommonMstData storageBin = new CommonMstData();

        public CommonMstData StorageBin
        {
            get
            {
                return storageBin;
            }
            set
            {
                storageBin = value;
                FirePropertyChanges("StorageBin");
            }
        }
        /// <summary>
        /// When it equals StorageBin.Id, the balance refresh adds each row's PendingRaisedQty to
        /// the looked-up balance.
        /// </summary>
        long editBinId = 0;

        public long EditBinId
        {
            get
            {
                return editBinId;
            }
            set
            {
                editBinId = value;
                FirePropertyChanges("EditBinId");
            }
        }

        /// <summary>
        /// Only null replacement applies here; changing it does not touch body balances.
        /// </summary>
        CommonMstData transitBin = new CommonMstData();

        public CommonMstData TransitBin
        {
            get
            {
                return transitBin;
            }
            set
            {
                transitBin = value;
                FirePropertyChanges("TransitBin");
            }
        }

        /// <summary>
        /// Destination side. Its Id gates ToLocation the same way Branch gates Location, but
        /// destination changes never recompute body balances.
        /// </summary>
        CommonMstData toBranch = new CommonMstData();

        public CommonMstData ToBranch
        {
            get
            {
                return toBranch;
            }
            set
            {
                toBranch = value;
                FirePropertyChanges("ToBranch");
            }
        }

        CommonMstData toLocation = new CommonMstData();

        public CommonMstData ToLocation
        {
            get
            {
                return toLocation;
            }
            set
            {
                toLocation = value;
                FirePropertyChanges("ToLocation");
            }
        }

        CommonMstData toStorageBin = new CommonMstData();

        public CommonMstData ToStorageBin
        {
            get
            {
                return toStorageBin;
            }
            set
            {
                toStorageBin = value;
                FirePropertyChanges("ToStorageBin");
            }
        }

        CommonMstData party = new CommonMstData();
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

        /// <summary>
        /// Defaults to construction time, like date. The four RefBillDate string getters format it
        /// the same way the Date getters do.
        /// </summary>
        DateTime refBillDate = DateTime.Now;
        string refBillNo = string.Empty;

        public string RefBillNo
        {
            get
            {
                return refBillNo;
            }
            set
            {
                refBillNo = value;
                FirePropertyChanges("RefBillNo");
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
                FirePropertyChanges("RefBillDate");
            }
        }

        public string RefBillDateAsString
        {
            get
            {
                return refBillDate.ToString("yyyy-MM-dd");
            }
        }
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

        string lastVNo = string.Empty;

        public string LastVNo
        {
            get
            {
                return lastVNo;
            }
            set
            {
                lastVNo = value;
                FirePropertyChanges("LastVNo");
            }
        }
        string serialNo = string.Empty;

        public string SerialNo
        {
            get
            {
                return serialNo;
            }
            set
            {
                serialNo = value;
                FirePropertyChanges("SerialNo");
            }
        }

        BarcodePolicyMstData barcodePolicyData = new BarcodePolicyMstData();

        public BarcodePolicyMstData BarcodePolicyData
        {
            get
            {
                return barcodePolicyData;
            }
            set
            {
                barcodePolicyData = value;
                FirePropertyChanges("BarcodePolicyData");
            }
        }

        /// <summary>
        /// Raises PropertyChanged, then applies the per-property rule. A setter called from inside
        /// a rule runs this method again for the same name, so a null assignment is handled in a
        /// nested call before the outer one continues. Names without a branch here, such as Date or
        /// Remarks, only notify.
        /// </summary>
        protected void FirePropertyChanges(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // Subscribers are told before normalisation. Assigning null can therefore
                    // produce a notification with null followed by a second one with the
                    // replacement instance.
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    if (propertyName == "Branch")
                    {
                        // The replacement goes through the setter. The nested call sees a non-null
                        // branch and runs the balance refresh itself.
                        if (Branch == null)
                        {
                            Branch = new CommonMstData();
                        }
                        // Always true after the step above. When null was assigned, the refresh
                        // runs once in the nested call and again here.
                        if(Branch != null)
                        {
                            SetBodyProductBalanceByChangeOfBranchOrLocation(branch.Id, location.Id);
                        }
                    }
                    else if (propertyName == "ShortDesc")
                    {
                        if (ShortDesc == null)
                        {
                            ShortDesc = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Location")
                    {
                        // Must come first: the branch check below dereferences Location.
                        if (Location == null)
                        {
                            Location = new CommonMstData();
                        }
                        // A location cannot stay chosen without a branch. Example: Branch.Id 0 and
                        // Location.Id 7 gives Location = null. The nested call swaps in a new
                        // CommonMstData, and the outer call then sees that instance.
                        if (this.Branch.Id == 0)
                        {
                            if (Location.Id > 0)
                            {
                                Location = null;
                            }
                        }
                        // Not null at this point, because any null was replaced by the nested
                        // call.
                        if (Location != null)
                        {
                            SetBodyProductBalanceByChangeOfBranchOrLocation(branch.Id, location.Id);
                        }
                    }
                    else if (propertyName == "StorageBin")
                    {
                        if (StorageBin == null)
                        {
                            StorageBin = new CommonMstData();
                        }
                        // The same parent rule one level down: a bin with a positive Id is cleared
                        // while the source location has Id 0.
                        if (this.Location.Id == 0)
                        {
                            if (StorageBin.Id > 0)
                            {
                                StorageBin = null;
                            }
                        }
                        if (StorageBin != null)
                        {
                            // Passes the branch and location ids; the bin Id is read inside the
                            // refresh itself. A bin change re-reads balances for the current
                            // branch and location.
                            SetBodyProductBalanceByChangeOfBranchOrLocation(branch.Id, location.Id);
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
                        // The same parent rule as Location, applied to the destination side
                        // without any balance refresh.
                        if (this.ToBranch.Id == 0)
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
                        // Reads ToLocation.Id, which is non-null only because the ToLocation rule
                        // replaces null with an empty instance.
                        if (this.ToLocation.Id == 0)
                        {
                            if (ToStorageBin.Id > 0)
                            {
                                ToStorageBin = null;
                            }
                        }
                    }
                    else if (propertyName == "Party")
                    {
                        if (Party == null)
                        {
                            Party = new CommonMstData();
                        }
                    }
                    else if (propertyName == "BarcodePolicyData")
                    {
                        // Like every remaining branch, this only swaps a null for a fresh empty
                        // instance, so bindings and callers can read members such as Id without
                        // null checks.
                        if (BarcodePolicyData == null)
                        {
                            BarcodePolicyData = new BarcodePolicyMstData();
                        }
                    }
                    else if (propertyName == "ContraAccount")
                    {
                        // The backing field contraAccount is declared further down the class, next
                        // to VoucherSeries.
                        if (ContraAccount == null)
                        {
                            ContraAccount = new CommonMstData();
                        }
                    }
                    else if (propertyName == "VATAccount")
                    {
                        if (VATAccount == null)
                        {
                            VATAccount = new CommonMstData();
                        }
                    }
                    else if (propertyName == "RoundoffAccount")
                    {
                        if (RoundoffAccount == null)
                        {
                            RoundoffAccount = new CommonMstData();
                        }
                    }
                    else if (propertyName == "PriceList")
                    {
                        if (PriceList == null)
                        {
                            PriceList = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Agent")
                    {
                        if (Agent == null)
                        {
                            Agent = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Transporter")
                    {
                        if (Transporter == null)
                        {
                            Transporter = new CommonMstData();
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
                    else if (propertyName == "CSTAccount")
                    {
                        if (CSTAccount == null)
                        {
                            CSTAccount = new CommonMstData();
                        }
                    }
                    else if (propertyName == "TaxClass")
                    {
                        if (TaxClass == null)
                        {
                            TaxClass = new CommonMstData();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The view model is stored for the balance refresh, which dereferences it whenever Branch,
        /// Location or StorageBin is set.
        /// </summary>
        public SMStockTransfersHeaderData(SMStockTransfersViewModel viewModel)
        {
            this._viewModel = viewModel;
        }

        /// <summary>
        /// Recomputes AvailableQty for every body row with a positive product Id. It runs only when
        /// the body source exists and both branchId and locationId are positive; otherwise the rows
        /// keep their current values.
        /// </summary>
        void SetBodyProductBalanceByChangeOfBranchOrLocation(long branchId,long locationId)
        {
            if (_viewModel._bodyDataSource != null)
            {

                if (branchId > 0)
                {
                    if (locationId > 0)
                    {
                        // Chooses whether to add each row's PendingRaisedQty. When the selected
                        // bin is the one recorded in EditBinId, that quantity is added to the
                        // balance.
                        if (StorageBin.Id == EditBinId)
                        {
                            // Select is lazy. ToList forces every row through the lambda, and that
                            // is what applies the assignments; the resulting list is not used
                            // further.
                            var bodydata = _viewModel._bodyDataSource.Where(y => y.Product.Id > 0 ).Select(x =>
                            {
                                // Example: a balance lookup of 10 and PendingRaisedQty of 3 gives
                                // AvailableQty 13.
                                x.AvailableQty = x.GetBarcodeProductBalanceByBranchAndLocation(branchId, locationId, StorageBin.Id, x.Product) + x.PendingRaisedQty;
                                return x;
                            }).ToList();
                        }
                        else
                        {
                            var bodydata = _viewModel._bodyDataSource.Where(y => y.Product.Id > 0 ).Select(x =>
                            {
                                // For any other bin the looked-up balance is used as is, so the
                                // same row with balance 10 gets AvailableQty 10.
                                x.AvailableQty = x.GetBarcodeProductBalanceByBranchAndLocation(branchId, locationId, StorageBin.Id, x.Product);
                                return x;
                            }).ToList();
                        }
                    }
                }
                
            }
        }
        bool inclusive = false;
        string remarks = string.Empty;
        CommonMstData cstAccount = new CommonMstData();

        public CommonMstData CSTAccount
        {
            get
            {
                return cstAccount;
            }
            set
            {
                cstAccount = value;
                FirePropertyChanges("CSTAccount");
            }
        }
        CommonMstData taxClass = new CommonMstData();

        public CommonMstData TaxClass
        {
            get
            {
                return taxClass;
            }
            set
            {
                taxClass = value;
                FirePropertyChanges("TaxClass");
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
                FirePropertyChanges("Remarks");
            }
        }

        public bool Inclusive
        {
            get
            {
                return inclusive;
            }
            set
            {
                inclusive = value;
                FirePropertyChanges("Inclusive");
            }
        }

        CommonMstData vatAccount = new CommonMstData();

        public CommonMstData VATAccount
        {
            get
            {
                return vatAccount;
            }
            set
            {
                vatAccount = value;
                FirePropertyChanges("VATAccount");
            }
        }
        CommonMstData roundoffAccount = new CommonMstData();

        public CommonMstData RoundoffAccount
        {
            get
            {
                return roundoffAccount;
            }
            set
            {
                roundoffAccount = value;
                FirePropertyChanges("RoundoffAccount");
            }
        }
        CommonMstData priceList = new CommonMstData();

        public CommonMstData PriceList
        {
            get
            {
                return priceList;
            }
            set
            {
                priceList = value;
                FirePropertyChanges("PriceList");
            }
        }
        CommonMstData agent = new CommonMstData();

        public CommonMstData Agent
        {
            get
            {
                return agent;
            }
            set
            {
                agent = value;
                FirePropertyChanges("Agent");
            }
        }
        CommonMstData transporter = new CommonMstData();

        public CommonMstData Transporter
        {
            get
            {
                return transporter;
            }
            set
            {
                transporter = value;
                FirePropertyChanges("Transporter");
            }
        }
        CommonMstData voucherType = new CommonMstData();

        public CommonMstData VoucherType
        {
            get
            {
                return voucherType;
            }
            set
            {
                voucherType = value;
                FirePropertyChanges("VoucherType");
            }
        }
        CommonMstData executive = new CommonMstData();

        public CommonMstData Executive
        {
            get
            {
                return executive;
            }
            set
            {
                executive = value;
                FirePropertyChanges("Executive");
            }
        }
        string voucherSeriesNo = string.Empty;

        public string VoucherSeriesNo
        {
            get
            {
                return voucherSeriesNo;
            }
            set
            {
                voucherSeriesNo = value;
            }
        }
        string transactedUser = string.Empty;

        public string TransactedUser
        {
            get
            {
                return transactedUser;
            }
            set
            {
                transactedUser = value;
                FirePropertyChanges("TransactedUser");
            }
        }
        string partyEmail = string.Empty;

        public string PartyEmail
        {
            get
            {
                return partyEmail;
            }
            set
            {
                partyEmail = value;
                FirePropertyChanges("PartyEmail");
            }
        }
        CommonMstData currency = new CommonMstData();

        public CommonMstData Currency
        {
            get
            {
                return currency;
            }
            set
            {
                currency = value;
                FirePropertyChanges("Currency");
            }
        }

        /// <summary>
        /// An int used as a flag, defaulting to 0, with notification like the other fields.
        /// </summary>
        int isTBDisable = 0;

        public int IsTBDisable
        {
            get
            {
                return isTBDisable;
            }
            set
            {
                isTBDisable = value;
                FirePropertyChanges("IsTBDisable");
            }
        }

        CommonMstData contraAccount = new CommonMstData();
        string voucherSeries = string.Empty;

        public string VoucherSeries
        {
            get
            {
                return voucherSeries;
            }
            set
            {
                voucherSeries = value;
            }
        }
        int voucherNo = 0;

        public int VoucherNo
        {
            get
            {
                return voucherNo;
            }
            set
            {
                voucherNo = value;
            }
        }
        /// <summary>
        /// Starts at 1 rather than 0, so an amount multiplied by it is unchanged until a rate is
        /// set.
        /// </summary>
        decimal exchangeRate = 1;

        public decimal ExchangeRate
        {
            get
            {
                return exchangeRate;
            }
            set
            {
                exchangeRate = value;
                FirePropertyChanges("ExchangeRate");
            }
        }

        decimal qty = 0;

        public decimal Qty
        {
            get
            {
                return qty;
            }
            set
            {
                qty = value;
                FirePropertyChanges("Qty");
            }
        }
        /// <summary>
        /// Header-level quantity fields with notification only. The balance refresh writes to the
        /// body rows' AvailableQty, not to this one.
        /// </summary>
        decimal availableQty = 0;

        public decimal AvailableQty
        {
            get
            {
                return availableQty;
            }
            set
            {
                availableQty = value;
                FirePropertyChanges("AvailableQty");
            }
        }

        /// <summary>
        /// Null assignments are replaced by an empty instance in FirePropertyChanges, like the
        /// other master references.
        /// </summary>
        CommonMstData shortDesc = new CommonMstData();

        public CommonMstData ShortDesc
        {
            get
            {
                return shortDesc;
            }
            set
            {
                shortDesc = value;
                FirePropertyChanges("ShortDesc");
            }
        }
        string barcode = string.Empty;

        public string Barcode
        {
            get
            {
                return barcode;
            }
            set
            {
                barcode = value;
                FirePropertyChanges("Barcode");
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
    }
}
