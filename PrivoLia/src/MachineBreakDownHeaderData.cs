/*
 * Holds the header fields of a machine breakdown record as a bindable object. Each notifying
 * setter stores its value and calls FirePropertyChanges, which raises PropertyChanged and then
 * replaces a null master-data reference with an empty CommonMstData. Branch, PriceList, Executive,
 * Agent, Transporter and VoucherType stay non-null this way, both at construction and after any
 * later assignment. The three DateTime properties default to the moment of construction and are
 * also exposed as read-only strings in fixed day, month and year orders.
 */
namespace PrivoLia
{
    public class MachineBreakDownHeaderData : System.ComponentModel.INotifyPropertyChanged
    {
        public string TransactedUser
        {
            get { return transactedUser; }
            set
            {
                transactedUser = value;
                FirePropertyChanges("TransactedUser");
            }
        }
        public int ManualVoucher
        {
            get { return manualVoucher; }
            set
            {
                manualVoucher = value;
                FirePropertyChanges("ManualVoucher");
            }
        }

        /// <summary>
        /// A plain auto-property, so changing it raises no PropertyChanged notice, unlike most of
        /// its neighbours.
        /// </summary>
        public int Import { get; set; }

        public string LastVNo
        {
            get { return lastVNo; }
            set
            {
                lastVNo = value;
                FirePropertyChanges("LastVNo");
            }
        }
        
        public PrivoLia.CommonMstData Branch
        {
            get { return branch; }
            set
            {
                branch = value;
                FirePropertyChanges("Branch");
            }
        }

        public PrivoLia.CommonMstData Agent
        {
            get { return agent; }
            set
            {
                agent = value;
                FirePropertyChanges("Agent");
            }
        }
        public PrivoLia.CommonMstData Transporter
        {
            get { return transporter; }
            set
            {
                transporter = value;
                FirePropertyChanges("Transporter");
            }
        }
        public string Broker
        {
            get { return broker; }
            set
            {
                broker = value;
                FirePropertyChanges("Broker");
            }
        }
        public string Waybill
        {
            get { return waybill; }
            set
            {
                waybill = value;
                FirePropertyChanges("Waybill");
            }
        }
        public string Vehicle
        {
            get { return vehicle; }
            set
            {
                vehicle = value;
                FirePropertyChanges("Vehicle");
            }
        }
        public string Driver
        {
            get { return driver; }
            set
            {
                driver = value;
                FirePropertyChanges("Driver");
            }
        }
        public string LRNo
        {
            get { return lrNo; }
            set
            {
                lrNo = value;
                FirePropertyChanges("LRNo");
            }
        }
        public System.DateTime LRDate
        {
            get { return lrDate; }
            set
            {
                lrDate = value;
                FirePropertyChanges("LRDate");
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
        public System.DateTime RefBillDate
        {
            get { return refBillDate; }
            set
            {
                refBillDate = value;
                FirePropertyChanges("RefBillDate");
            }
        }
        public PrivoLia.CommonMstData PriceList
        {
            get { return priceList; }
            set
            {
                priceList = value;
                FirePropertyChanges("PriceList");
            }
        }
        public PrivoLia.CommonMstData VoucherType
        {
            get { return voucherType; }
            set
            {
                voucherType = value;
                FirePropertyChanges("VoucherType");
            }
        }
        public PrivoLia.CommonMstData Executive
        {
            get { return executive; }
            set
            {
                executive = value;
                FirePropertyChanges("Executive");
            }
        }
        /// <summary>
        /// The custom format strings use literal hyphens rather than "/", so the text does not
        /// depend on the culture's date separator, and the time of day is dropped.
        /// RefBillDateAsString and RefBillDateAsyyyyMMdd return identical text.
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
        public string Remarks
        {
            get { return remarks; }
            set
            {
                remarks = value;
                FirePropertyChanges("Remarks");
            }
        }

        /// <summary>
        /// LRDate is exposed in the same fixed orders as RefBillDate, and LRDateAsString gives
        /// year-month-day.
        /// </summary>
        public string LRDateAsString
        {
            get { return lrDate.ToString("yyyy-MM-dd"); }
        }
        public string LRDateAsddMMyyyy
        {
            get { return lrDate.ToString("dd-MM-yyyy"); }
        }
        public string LRDateAsMMddyyyy
        {
            get { return lrDate.ToString("MM-dd-yyyy"); }
        }
        public string VoucherSeries
        {
            get { return voucherSeries; }
            set
            {
                voucherSeries = value;
                FirePropertyChanges("VoucherSeries");
            }
        }
        public int VoucherNo
        {
            get { return voucherNo; }
            set
            {
                voucherNo = value;
                FirePropertyChanges("VoucherNo");
            }
        }

        /// <summary>
        /// An auto-property with no change notice. Nothing in this class keeps it in step with
        /// VoucherSeries or VoucherNo.
        /// </summary>
        public string VoucherSeriesNo { get; set; }
        public System.DateTime Date
        {
            get { return date; }
            set
            {
                date = value;
                FirePropertyChanges("Date");
            }
        }
        /// <summary>
        /// DateAsString and DateAsyyyyMMdd produce identical year-month-day text. The other two
        /// getters only reorder the same parts.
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

        /// <summary>
        /// The three dates start as DateTime.Now, local time including the time of day, so a new
        /// header is dated to its creation moment instead of DateTime.MinValue.
        /// </summary>
        private System.DateTime date = System.DateTime.Now;
        private PrivoLia.CommonMstData agent = new PrivoLia.CommonMstData();
        private PrivoLia.CommonMstData transporter = new PrivoLia.CommonMstData();
        private string lrNo = string.Empty;
        private System.DateTime lrDate = System.DateTime.Now;
        private string broker = string.Empty;
        private string waybill = string.Empty;
        private string vehicle = string.Empty;
        private string driver = string.Empty;
        private string lastVNo = string.Empty;
        private System.DateTime refBillDate = System.DateTime.Now;
        private string refBillNo = string.Empty;
        private string remarks = string.Empty;
        private int manualVoucher = 0;
        private string transactedUser = string.Empty;
        private string voucherSeries = string.Empty;
        private int voucherNo = 0;
        /// <summary>
        /// Starts with an empty handler, so the event is non-null from the start and the
        /// null-replacement rules in FirePropertyChanges run even with no subscribers.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged = (c,g) => { };

        /// <summary>
        /// Creates these four master-data references here, while agent and transporter come from
        /// their field initializers; either way all six start non-null.
        /// </summary>
        public MachineBreakDownHeaderData()
        {
            branch = new PrivoLia.CommonMstData();
            priceList = new PrivoLia.CommonMstData();
            voucherType = new PrivoLia.CommonMstData();
            executive = new PrivoLia.CommonMstData();
        }
        private PrivoLia.CommonMstData branch;
        private PrivoLia.CommonMstData priceList;
        private PrivoLia.CommonMstData voucherType;
        private PrivoLia.CommonMstData executive;
        /// <summary>
        /// Raises the notice before checking for null. Assigning null to one of the six master-data
        /// properties therefore sends two notices: first one carrying null, then one with the new
        /// empty CommonMstData, sent when the setter re-enters this method. The second call sees a
        /// non-null value and stops. Every other property only gets its notice.
        /// </summary>
        private void FirePropertyChanges(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
                    if (propertyName == "Branch")
                    {
                        if (Branch == null)
                        {
                            Branch = new PrivoLia.CommonMstData();
                        }
                    }
                    else if (propertyName == "PriceList")
                    {
                        if (PriceList == null)
                        {
                            PriceList = new PrivoLia.CommonMstData();
                        }
                    }
                    else if (propertyName == "Executive")
                    {
                        if (Executive == null)
                        {
                            Executive = new PrivoLia.CommonMstData();
                        }
                    }
                    else if (propertyName == "Agent")
                    {
                        if (Agent == null)
                        {
                            Agent = new PrivoLia.CommonMstData();
                        }
                    }
                    else if (propertyName == "Transporter")
                    {
                        if (Transporter == null)
                        {
                            Transporter = new PrivoLia.CommonMstData();
                        }
                    }
                    else if (propertyName == "VoucherType")
                    {
                        if (VoucherType == null)
                        {
                            VoucherType = new PrivoLia.CommonMstData();
                        }
                    }
                }
            }

        }
    }
}
