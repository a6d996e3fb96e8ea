using TalleTor.Constants;
using TalleTor.Helpers;
using System;

namespace PrivoLia.ProductionModels
{
    /// <summary>
    /// Model for Service Tax Payment voucher Header
    /// will store the information of all fields in the header section.
    /// Notifies attached UI controls when their values change.
    /// </summary>
    public class ServiceTaxPaymentsHeaderData : System.ComponentModel.INotifyPropertyChanged
    {
        // Attach the PropertyChageHandler
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;


        #region Property getters and setters *****************************************
        

        // Property to store Branch
        PartyMstData branch = new PartyMstData();
        /// <summary>
        /// Branch holds a PartyMstData, while the other header masters hold CommonMstData.
        /// </summary>
        public PartyMstData Branch
        {
            get { return branch; }
            set
            {
                branch = value;
                FirePropertyChanges("Branch");
            }
        }
                
        // Property to store Executive
        private CommonMstData executive = new CommonMstData();
        public CommonMstData Executive
        {
            get { return executive; }
            set
            {
                executive = value;
                FirePropertyChanges("Executive");
            }
        }
        

        // Property to Store VoucherType
        private CommonMstData voucherType = new CommonMstData();
        public CommonMstData VoucherType
        {
            get { return voucherType; }
            set
            {
                voucherType = value;
                FirePropertyChanges("VoucherType");
            }
        }

        // Property to store Division
        private CommonMstData division = new CommonMstData();
        public CommonMstData Division
        {
            get { return division; }
            set
            {
                division = value;
                FirePropertyChanges("Division");
            }
        }

        // Property to store CostCentre
        private CommonMstData costCentre = new CommonMstData();
        public CommonMstData CostCentre
        {
            get { return costCentre; }
            set
            {
                costCentre = value;
                FirePropertyChanges("CostCentre");
            }
        }

        // Property to hold Reference Bill No
        private string refBillNo = string.Empty;
        public string RefBillNo
        {
            get { return refBillNo; }
            set
            {
                refBillNo = value;
                FirePropertyChanges("RefBillNo");
            }
        }

        // Property to hold the Reference Bill Date
        private DateTime refBillDate = DateTime.Now;
        /// <summary>
        /// The default is the moment the header object is created, including the time of day.
        /// </summary>
        public DateTime RefBillDate
        {
            get { return refBillDate; }
            set
            {
                refBillDate = value;
                FirePropertyChanges("RefBillDate");
            }
        }

        //Property to store the Reference Bill Date as a string.
        public string RefBillDateAsString
        {
            // This text is computed on each read and drops the time of day. The dashes in the
            // format are literal, so the separator does not depend on culture. A RefBillDate
            // change raises only RefBillDate, so a binding to this text is not refreshed by this
            // class.
            get { return refBillDate.ToString("yyyy-MM-dd"); }
        }

        //Property to store the Remarks.
        private string remarks = string.Empty;
        public string Remarks
        {
            get { return remarks; }
            set
            {
                remarks = value;
                FirePropertyChanges("Remarks");
            }
        }

        // Property to store the Broker.
        private string broker = string.Empty;
        public string Broker
        {
            get { return broker; }
            set 
            { 
                broker = value;
                FirePropertyChanges("Broker");
            }
        }

        // Property to hold the WayBill Number.
        private string waybill = string.Empty;
        public string Waybill
        {
            get { return waybill; }
            set 
            { 
                waybill = value;
                FirePropertyChanges("Waybill");
            }
        }

        // Property to store the Vehicle Number.
        private string vehicle = string.Empty;
        public string Vehicle
        {
            get { return vehicle; }
            set 
            { 
                vehicle = value;
                FirePropertyChanges("Vehicle");
            }
        }

        // Property to store the Driver Name.
        private string driver = string.Empty;
        public string Driver
        {
            get { return driver; }
            set 
            { 
                driver = value;
                FirePropertyChanges("Driver");
            }
        }

        // Property to store the Date.
        private DateTime date = DateTime.Now;
        /// <summary>
        /// Like RefBillDate, this starts at the creation time of the header.
        /// </summary>
        public DateTime Date
        {
            get { return date; }
            set 
            { 
                date = value;
                // Only Date is raised here. The DateAs texts derived from the same field raise
                // nothing of their own. DateAsString and DateAsyyyyMMdd return identical text.
                FirePropertyChanges("Date");
            }
        }

        // Property to store Date as a YYYYMMDD format.
        public string DateAsyyyyMMdd { get { return date.ToString("yyyy-MM-dd"); } }
        // Property to store Date as a DDMMYYYY format.
        public string DateAsddMMyyyy { get { return date.ToString("dd-MM-yyyy"); } }
        // Property to store Date as a MMDDYYYY format.
        public string DateAsMMddyyyy { get { return date.ToString("MM-dd-yyyy"); } }
        // Property to store Date as a string.
        public string DateAsString { get { return date.ToString("yyyy-MM-dd"); } }

        // Property to store the Period as a string value.
        private string period = string.Empty;
        public string Period
        {
            get { return period; }
            set 
            { 
                period = value;
                FirePropertyChanges("Period");
            }
        }

        private string lastVNo = string.Empty;
        public string LastVNo
        {
            get { return lastVNo; }
            set 
            { 
                lastVNo = value;
                FirePropertyChanges("LastVNo");
            }
        }

        // Property to store the manual voucher value.
        private int manualVoucher = 0;
        public int ManualVoucher
        {
            get { return manualVoucher; }
            set
            {
                manualVoucher = value;
                FirePropertyChanges("ManualVoucher");
            }
        }

        // Property to store a common Account
        private CommonMstData account = new CommonMstData();
        public CommonMstData Account
        {
            get { return account; }
            set
            {
                account = value;
                FirePropertyChanges("Account");
            }
        }

        // Property to store the voucher no value.
        private int voucherNo = 0;
        public int VoucherNo
        {
            get { return voucherNo; }
            set
            {
                voucherNo = value;
                FirePropertyChanges("VoucherNo");
            }
        }

        // Property to store the voucher series
        private string voucherSeries = string.Empty;
        public string VoucherSeries
        {
            get { return voucherSeries; }
            set
            {
                voucherSeries = value;
                FirePropertyChanges("VoucherSeries");
            }
        }

        // Property to hold the Voucher Series No
        public string VoucherSeriesNo { get; set; }
                
                     

        #endregion

        private ServiceTaxPaymentsViewModel _viewModel;
        private MasterPropertiesHelper _mph;
        private ListHelper lh;

        /// <summary>
        /// Constructor. Attach all the models with their parent ViewModel.
        /// </summary>
        /// <param name="viewModel">parent VM</param>
        public ServiceTaxPaymentsHeaderData(ServiceTaxPaymentsViewModel viewModel)
        {
            _viewModel = viewModel;
            lh = new ListHelper();
            _mph = new MasterPropertiesHelper();
        }

        /// <summary>
        /// invoke the notifier of the property to update the UI.
        /// </summary>
        /// <param name="propertyName">the name of the property changed</param>
        private void FirePropertyChanges(string propertyName)
        {
            // PropertyChanged has no initial handler, so nothing is raised until a listener
            // attaches. Until then the null replacement for Branch and Account below is also
            // skipped, and a null that is assigned stays null. The method is private, so only the
            // setters in this class raise notifications.
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // Listeners see the new value, which may be null, before any replacement
                    // happens.
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
                    if (propertyName == "Branch")
                    {
                        // Replacing null reassigns Branch, which raises Branch a second time. The
                        // new instance is not null, so the recursion stops after one extra
                        // notification.
                        if (Branch == null)
                        {
                            Branch = new PartyMstData();
                        }
                    }
                    else if (propertyName == "Account")
                    {
                        // The same replacement as for Branch applies here, with the same double
                        // notification.
                        if (Account == null)
                        {
                            Account = new CommonMstData();
                        }
                    }
                    
                }
            }
        }
    }
}
