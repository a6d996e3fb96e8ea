using System;
using System.ComponentModel;

namespace PrivoLia
{
    /// <summary>
    /// Header of a vehicle inter-branch transfer: the branch, location and bin sent from, the branch
    /// sent to, the voucher's references and transport details, and the vehicle model, colour,
    /// quantity and rate being entered.
    /// </summary>
    public class AutoInterBranchHeaderData : INotifyPropertyChanged
    {
        private AutoInterBranchViewModel _viewModel;
        private DateTime date = DateTime.Now;
        private PartyMstData branch = new PartyMstData();
        private CommonMstData location = new CommonMstData();
        private CommonMstData storageBin = new CommonMstData();
        private CommonMstData toBranch = new CommonMstData();
        private CommonMstData branchTransfered = new CommonMstData();
        private CommonMstData voucherType = new CommonMstData();
        private CommonMstData contraAccount = new CommonMstData();
        private CommonMstData priceList = new CommonMstData();
        private CommonMstData taxClass = new CommonMstData();
        private CommonMstData currency = new CommonMstData();
        private CommonMstData executive = new CommonMstData();
        private string refBillNo = string.Empty;
        private DateTime refBillDate = DateTime.Now;
        private string remarks = string.Empty;
        private string broker = string.Empty;
        private string waybill = string.Empty;
        private string vehicle = string.Empty;
        private string driver = string.Empty;
        private CommonMstData vehicleModel = new CommonMstData();
        private CommonMstData color = new CommonMstData();
        private decimal qty = decimal.Zero;
        private decimal rate = decimal.Zero;

        public AutoInterBranchHeaderData(AutoInterBranchViewModel viewModel)
        {
            _viewModel = viewModel;
        }

        public DateTime Date
        {
            get { return date; }
            set { date = value; FirePropertyChanged("Date"); }
        }

        public PartyMstData Branch
        {
            get { return branch; }
            set { branch = value; FirePropertyChanged("Branch"); }
        }

        public CommonMstData Location
        {
            get { return location; }
            set { location = value; FirePropertyChanged("Location"); }
        }

        public CommonMstData StorageBin
        {
            get { return storageBin; }
            set { storageBin = value; FirePropertyChanged("StorageBin"); }
        }

        public CommonMstData ToBranch
        {
            get { return toBranch; }
            set { toBranch = value; FirePropertyChanged("ToBranch"); }
        }

        public CommonMstData BranchTransfered
        {
            get { return branchTransfered; }
            set { branchTransfered = value; FirePropertyChanged("BranchTransfered"); }
        }

        public CommonMstData VoucherType
        {
            get { return voucherType; }
            set { voucherType = value; FirePropertyChanged("VoucherType"); }
        }

        public CommonMstData ContraAccount
        {
            get { return contraAccount; }
            set { contraAccount = value; FirePropertyChanged("ContraAccount"); }
        }

        public CommonMstData PriceList
        {
            get { return priceList; }
            set { priceList = value; FirePropertyChanged("PriceList"); }
        }

        public CommonMstData TaxClass
        {
            get { return taxClass; }
            set { taxClass = value; FirePropertyChanged("TaxClass"); }
        }

        public CommonMstData Currency
        {
            get { return currency; }
            set { currency = value; FirePropertyChanged("Currency"); }
        }

        public CommonMstData Executive
        {
            get { return executive; }
            set { executive = value; FirePropertyChanged("Executive"); }
        }

        public string RefBillNo
        {
            get { return refBillNo; }
            set { refBillNo = value; FirePropertyChanged("RefBillNo"); }
        }

        public DateTime RefBillDate
        {
            get { return refBillDate; }
            set { refBillDate = value; FirePropertyChanged("RefBillDate"); }
        }

        public string Remarks
        {
            get { return remarks; }
            set { remarks = value; FirePropertyChanged("Remarks"); }
        }

        public string Broker
        {
            get { return broker; }
            set { broker = value; FirePropertyChanged("Broker"); }
        }

        public string Waybill
        {
            get { return waybill; }
            set { waybill = value; FirePropertyChanged("Waybill"); }
        }

        public string Vehicle
        {
            get { return vehicle; }
            set { vehicle = value; FirePropertyChanged("Vehicle"); }
        }

        public string Driver
        {
            get { return driver; }
            set { driver = value; FirePropertyChanged("Driver"); }
        }

        public CommonMstData VehicleModel
        {
            get { return vehicleModel; }
            set { vehicleModel = value; FirePropertyChanged("VehicleModel"); }
        }

        public CommonMstData Color
        {
            get { return color; }
            set { color = value; FirePropertyChanged("Color"); }
        }

        public decimal Qty
        {
            get { return qty; }
            set { qty = value; FirePropertyChanged("Qty"); }
        }

        public decimal Rate
        {
            get { return rate; }
            set { rate = value; FirePropertyChanged("Rate"); }
        }

        public string DateAsString { get { return Date.ToString("yyyy-MM-dd"); } }

        public string RefBillDateAsString { get { return RefBillDate.ToString("yyyy-MM-dd"); } }

        public event PropertyChangedEventHandler PropertyChanged;

        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
