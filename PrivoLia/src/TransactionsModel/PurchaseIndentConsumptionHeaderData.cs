/*
 * Holds the header of a purchase indent consumption voucher as properties a view can bind to:
 * dates, six CommonMstData master selections, free-text references and voucher numbering. Each
 * notifying setter stores its value and then calls FirePropertyChanges. That method raises
 * PropertyChanged, and for the six master selections it replaces a null value with an empty
 * CommonMstData by going back through the same setter. The string date properties are computed
 * from their DateTime on every read and raise no notification of their own.
 */
using System;
using TalleTor.Constants;
using TalleTor.Helpers;

namespace PrivoLia.TransactionsModel
{
    /// <summary>
    /// Every property except VoucherSeriesNo and the computed date strings raises PropertyChanged
    /// under its own name when set.
    /// </summary>
    public class PurchaseIndentConsumptionHeaderData : System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Public reference to the owning view model, set once by the constructor.
        /// </summary>
        public PurchaseIndentConsumptionViewModel _viewModel;
        private MasterPropertiesHelper _mph;
        private ListHelper lh;

        /// <summary>
        /// Defaults to the local current date and time, including the time of day, taken when the
        /// object is built.
        /// </summary>
        private DateTime date = DateTime.Now;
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
        /// Auto-property with no backing logic, so setting it raises no change notification.
        /// </summary>
        public string VoucherSeriesNo { get; set; }

        /// <summary>
        /// Starts at the same construction-time "now" as Date; nothing here keeps DueDate on or
        /// after Date.
        /// </summary>
        private DateTime dueDate = DateTime.Now;
        public DateTime DueDate
        {
            get
            {
                return dueDate;
            }
            set
            {
                dueDate = value;
                FirePropertyChanges("DueDate");
            }
        }
        /// <summary>
        /// Formatted on each read with a literal hyphen, four-digit year and zero-padded month and
        /// day. Changing Date does not raise a notification for this name, so a binding refreshes
        /// only when it re-reads.
        /// </summary>
        public string DateAsString
        {
            get
            {
                return Date.ToString("yyyy-MM-dd");
            }
        }
        /// <summary>
        /// Starts as an empty object rather than null, and FirePropertyChanges puts a new empty
        /// object back if null is assigned, so readers can use Branch without a null check.
        /// </summary>
        CommonMstData branch = new CommonMstData();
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
        /// <summary>
        /// Gives the same text as DueDateAsyyyyMMdd.
        /// </summary>
        public string DueDateAsString
        {
            get
            {
                return DueDate.ToString("yyyy-MM-dd");
            }
        }
        /// <summary>
        /// Day first, then month, then four-digit year, separated by hyphens.
        /// </summary>
        public string DueDateAsddMMyyyy
        {
            get
            {
                return DueDate.ToString("dd-MM-yyyy");
            }
        }
        /// <summary>
        /// Month first, then day, then year; with dd-MM-yyyy it is ambiguous for days 1 to 12, so
        /// consumers must know which property they read.
        /// </summary>
        public string DueDateAsMMddyyyy
        {
            get
            {
                return DueDate.ToString("MM-dd-yyyy");
            }
        }
        public string DueDateAsyyyyMMdd
        {
            get
            {
                return DueDate.ToString("yyyy-MM-dd");
            }
        }
        /// <summary>
        /// Like Branch, starts empty and is refilled with an empty object if set to null.
        /// </summary>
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
        CommonMstData costCentre = new CommonMstData();
        public CommonMstData CostCentre
        {
            get
            {
                return costCentre;
            }
            set
            {
                costCentre = value;
                FirePropertyChanges("CostCentre");
            }
        }
        /// <summary>
        /// Starts empty rather than null, but the setter accepts null and stores it unchanged,
        /// because only master-data properties are replaced.
        /// </summary>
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

        /// <summary>
        /// Defaults to construction time, independent of Date and DueDate.
        /// </summary>
        private DateTime refBillDate = DateTime.Now;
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
        /// <summary>
        /// Gives the same text as RefBillDateAsyyyyMMdd.
        /// </summary>
        public string RefBillDateAsString
        {
            get
            {
                return RefBillDate.ToString("yyyy-MM-dd");
            }
        }
        public string RefBillDateAsddMMyyyy
        {
            get
            {
                return RefBillDate.ToString("dd-MM-yyyy");
            }
        }
        public string RefBillDateAsMMddyyyy
        {
            get
            {
                return RefBillDate.ToString("MM-dd-yyyy");
            }
        }
        public string RefBillDateAsyyyyMMdd
        {
            get
            {
                return RefBillDate.ToString("yyyy-MM-dd");
            }
        }

        string broker = string.Empty;
        public string Broker
        {
            get
            {
                return broker;
            }
            set
            {
                broker = value;
                FirePropertyChanges("Broker");
            }
        }
        string waybill = string.Empty;
        public string Waybill
        {
            get
            {
                return waybill;
            }
            set
            {
                waybill = value;
                FirePropertyChanges("Waybill");
            }
        }
        string vehicle = string.Empty;
        public string Vehicle
        {
            get
            {
                return vehicle;
            }
            set
            {
                vehicle = value;
                FirePropertyChanges("Vehicle");
            }
        }
        string driver = string.Empty;
        public string Driver
        {
            get
            {
                return driver;
            }
            set
            {
                driver = value;
                FirePropertyChanges("Driver");
            }
        }
        string remarks = string.Empty;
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

        /// <summary>
        /// Plain integer starting at 0; the setter applies no range check.
        /// </summary>
        int import = 0;
        public int Import
        {
            get
            {
                return import;
            }
            set
            {
                import = value;
                FirePropertyChanges("Import");
            }
        }
        /// <summary>
        /// Free text with no link in this class to VoucherNo or VoucherSeries.
        /// </summary>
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
                FirePropertyChanges("VoucherSeries");
            }
        }
        /// <summary>
        /// Starts at 0; the setter does not check uniqueness or ordering.
        /// </summary>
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
                FirePropertyChanges("VoucherNo");
            }
        }

        /// <summary>
        /// Integer starting at 0, stored exactly as given.
        /// </summary>
        int manualVoucher = 0;
        public int ManualVoucher
        {
            get
            {
                return manualVoucher;
            }
            set
            {
                manualVoucher = value;
                FirePropertyChanges("ManualVoucher");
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
        /// <summary>
        /// The no-op handler is always in the invocation list, and code outside cannot remove it,
        /// so raising the event never meets a null delegate even with no subscribers.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged = (c, g) => { };

        /// <summary>
        /// The view model is stored as given, with no null check; the two helpers are new instances
        /// owned by this header.
        /// </summary>
        public PurchaseIndentConsumptionHeaderData(PurchaseIndentConsumptionViewModel viewModel)
        {
            _viewModel = viewModel;
            _mph = new MasterPropertiesHelper();
            lh = new ListHelper();
        }
        /// <summary>
        /// Sends the change notification first and then fixes a null master value. Subscribers
        /// therefore first see the property as null. The replacement goes through the setter, which
        /// calls this method again and sends a second notification with the empty object. The
        /// recursion stops after that second call because the value is no longer null.
        /// </summary>
        private void FirePropertyChanges(string propertyName)
        {
            // Always true, because PropertyChanged starts with a no-op handler.
            if (PropertyChanged != null)
            {
                // A null or empty name raises nothing and skips the null replacement.
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
                    // Names are matched as exact, case-sensitive strings, so a setter passing a
                    // differently spelled name would notify without the null replacement.
                    if (propertyName == "Branch")
                    {
                        if (Branch == null)
                        {
                            // Assigning through the property rather than the field is what
                            // triggers the second notification, so bound views receive the
                            // non-null object.
                            Branch = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Agent")
                    {
                        if (Agent == null)
                        {
                            // Same replacement as Branch: the first notification carries null, the
                            // second the empty object.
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
                            // A VoucherType set to null is replaced the same way.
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
                    else if (propertyName == "CostCentre")
                    {
                        if (CostCentre == null)
                        {
                            // Last of the six master properties handled; any other name only
                            // notifies.
                            CostCentre = new CommonMstData();
                        }
                    }
                }
            }
        }
    }
}
