using System;
using System.ComponentModel;

namespace PrivoLia
{
    /// <summary>
    /// Header of the spares issue voucher against a jobcard: the voucher, branch, location and
    /// bin, the jobcard and its vehicle, and the references the spares issue view model reads and
    /// writes.
    /// </summary>
    public class AutoServiceSparesHeaderData : INotifyPropertyChanged
    {
        public AutoServiceSparesHeaderData(SparesIssueViewModel viewModel)
        {
        }

        DateTime date = DateTime.Now, refBillDate = DateTime.Now, deliveryDate = DateTime.Now;
        CommonMstData branch = new CommonMstData(), location = new CommonMstData(), storageBin = new CommonMstData();
        CommonMstData voucherType = new CommonMstData(), executive = new CommonMstData(), serviceExecutive = new CommonMstData();
        CommonMstData serviceType = new CommonMstData(), customer = new CommonMstData(), vehicle = new CommonMstData();
        CommonMstData currency = new CommonMstData(), priceList = new CommonMstData(), taxClass = new CommonMstData();
        string barcode = string.Empty, chassisNo = string.Empty, engNo = string.Empty, mileage = string.Empty, couponNo = string.Empty;
        string jobcardNo = string.Empty, refBillNo = string.Empty, refBillDates = string.Empty, remarks = string.Empty;
        string delDate = string.Empty, deliveryTime = string.Empty, transactedUser = string.Empty;
        long baseTransId = 0, jobcardTransId = 0, pendingId = 0;
        bool inclusive = false;

        public DateTime Date { get { return date; } set { date = value; FirePropertyChanged("Date"); } }
        public string DateAsString { get { return date.ToString("yyyy-MM-dd"); } }
        public string DateAsyyyyMMdd { get { return date.ToString("yyyy-MM-dd"); } }
        public DateTime RefBillDate { get { return refBillDate; } set { refBillDate = value; FirePropertyChanged("RefBillDate"); } }
        public string RefBillDateAsString { get { return refBillDate.ToString("yyyy-MM-dd"); } }
        public string RefBillDates { get { return refBillDates; } set { refBillDates = value; FirePropertyChanged("RefBillDates"); } }
        public string RefBillNo { get { return refBillNo; } set { refBillNo = value; FirePropertyChanged("RefBillNo"); } }
        public DateTime DeliveryDate { get { return deliveryDate; } set { deliveryDate = value; FirePropertyChanged("DeliveryDate"); } }
        public string DelDate { get { return delDate; } set { delDate = value; FirePropertyChanged("DelDate"); } }
        public string DeliveryTime { get { return deliveryTime; } set { deliveryTime = value; FirePropertyChanged("DeliveryTime"); } }
        public CommonMstData Branch { get { return branch; } set { branch = value ?? new CommonMstData(); FirePropertyChanged("Branch"); } }
        public CommonMstData Location { get { return location; } set { location = value ?? new CommonMstData(); FirePropertyChanged("Location"); } }
        public CommonMstData StorageBin { get { return storageBin; } set { storageBin = value ?? new CommonMstData(); FirePropertyChanged("StorageBin"); } }
        public CommonMstData VoucherType { get { return voucherType; } set { voucherType = value ?? new CommonMstData(); FirePropertyChanged("VoucherType"); } }
        public CommonMstData Executive { get { return executive; } set { executive = value ?? new CommonMstData(); FirePropertyChanged("Executive"); } }
        public CommonMstData ServiceExecutive { get { return serviceExecutive; } set { serviceExecutive = value ?? new CommonMstData(); FirePropertyChanged("ServiceExecutive"); } }
        public CommonMstData ServiceType { get { return serviceType; } set { serviceType = value ?? new CommonMstData(); FirePropertyChanged("ServiceType"); } }
        public CommonMstData Customer { get { return customer; } set { customer = value ?? new CommonMstData(); FirePropertyChanged("Customer"); } }
        public CommonMstData Vehicle { get { return vehicle; } set { vehicle = value ?? new CommonMstData(); FirePropertyChanged("Vehicle"); } }
        public CommonMstData Currency { get { return currency; } set { currency = value ?? new CommonMstData(); FirePropertyChanged("Currency"); } }
        public CommonMstData PriceList { get { return priceList; } set { priceList = value ?? new CommonMstData(); FirePropertyChanged("PriceList"); } }
        public CommonMstData TaxClass { get { return taxClass; } set { taxClass = value ?? new CommonMstData(); FirePropertyChanged("TaxClass"); } }
        public bool Inclusive { get { return inclusive; } set { inclusive = value; FirePropertyChanged("Inclusive"); } }
        public string Barcode { get { return barcode; } set { barcode = value; FirePropertyChanged("Barcode"); } }
        public string ChassisNo { get { return chassisNo; } set { chassisNo = value; FirePropertyChanged("ChassisNo"); } }
        public string EngNo { get { return engNo; } set { engNo = value; FirePropertyChanged("EngNo"); } }
        public string Mileage { get { return mileage; } set { mileage = value; FirePropertyChanged("Mileage"); } }
        public string CouponNo { get { return couponNo; } set { couponNo = value; FirePropertyChanged("CouponNo"); } }
        public string JobcardNo { get { return jobcardNo; } set { jobcardNo = value; FirePropertyChanged("JobcardNo"); } }
        public long JobcardTransId { get { return jobcardTransId; } set { jobcardTransId = value; FirePropertyChanged("JobcardTransId"); } }
        public long BaseTransId { get { return baseTransId; } set { baseTransId = value; FirePropertyChanged("BaseTransId"); } }
        public long PendingId { get { return pendingId; } set { pendingId = value; FirePropertyChanged("PendingId"); } }
        public string Remarks { get { return remarks; } set { remarks = value; FirePropertyChanged("Remarks"); } }
        public string TransactedUser { get { return transactedUser; } set { transactedUser = value; FirePropertyChanged("TransactedUser"); } }

        public event PropertyChangedEventHandler PropertyChanged = delegate { };
        private void FirePropertyChanged(string propertyName)
        {
            PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
