using System;
using System.ComponentModel;

namespace PrivoLia
{
    /// <summary>
    /// The vehicle sales invoice's header: the fields its view model and lines read and write
    /// (the same fields as the import screen's ImportAutoSalesHeaderData, with the enquiry's
    /// TransId and the INT flag), each raising PropertyChanged; the dates' text forms follow
    /// their dates.
    /// </summary>
    public class AutoSalesHeaderData : INotifyPropertyChanged
    {
        public AutoSalesHeaderData(AutoSalesViewModel viewModel)
        {
        }

        private CommonMstData agent = new CommonMstData();
        public CommonMstData Agent { get { return agent; } set { agent = value; FirePropertyChanged("Agent"); } }
        private string bodyType = string.Empty;
        public string BodyType { get { return bodyType; } set { bodyType = value; FirePropertyChanged("BodyType"); } }
        private PartyMstData branch = new PartyMstData();
        public PartyMstData Branch { get { return branch; } set { branch = value; FirePropertyChanged("Branch"); } }
        private string broker = string.Empty;
        public string Broker { get { return broker; } set { broker = value; FirePropertyChanged("Broker"); } }
        private PartyMstData contraAccount = new PartyMstData();
        public PartyMstData ContraAccount { get { return contraAccount; } set { contraAccount = value; FirePropertyChanged("ContraAccount"); } }
        private CommonMstData costCentre = new CommonMstData();
        public CommonMstData CostCentre { get { return costCentre; } set { costCentre = value; FirePropertyChanged("CostCentre"); } }
        private CommonMstData currency = new CommonMstData();
        public CommonMstData Currency { get { return currency; } set { currency = value; FirePropertyChanged("Currency"); } }
        private decimal customerAmount;
        public decimal CustomerAmount { get { return customerAmount; } set { customerAmount = value; FirePropertyChanged("CustomerAmount"); } }
        private DateTime date = DateTime.Now;
        public DateTime Date { get { return date; } set { date = value; FirePropertyChanged("Date"); } }
        private CommonMstData division = new CommonMstData();
        public CommonMstData Division { get { return division; } set { division = value; FirePropertyChanged("Division"); } }
        private string driver = string.Empty;
        public string Driver { get { return driver; } set { driver = value; FirePropertyChanged("Driver"); } }
        private DateTime dueDate = DateTime.Now;
        public DateTime DueDate { get { return dueDate; } set { dueDate = value; FirePropertyChanged("DueDate"); } }
        private long enqVNoTransId;
        public long EnqVNoTransId { get { return enqVNoTransId; } set { enqVNoTransId = value; FirePropertyChanged("EnqVNoTransId"); } }
        private CommonMstData executive = new CommonMstData();
        public CommonMstData Executive { get { return executive; } set { executive = value; FirePropertyChanged("Executive"); } }
        private PartyMstData financerAccount = new PartyMstData();
        public PartyMstData FinancerAccount { get { return financerAccount; } set { financerAccount = value; FirePropertyChanged("FinancerAccount"); } }
        private decimal financerAmount;
        public decimal FinancerAmount { get { return financerAmount; } set { financerAmount = value; FirePropertyChanged("FinancerAmount"); } }
        private string frontA = string.Empty;
        public string FrontA { get { return frontA; } set { frontA = value; FirePropertyChanged("FrontA"); } }
        private int hypothecation;
        public int Hypothecation { get { return hypothecation; } set { hypothecation = value; FirePropertyChanged("Hypothecation"); } }
        private bool inclusive;
        public bool Inclusive { get { return inclusive; } set { inclusive = value; FirePropertyChanged("Inclusive"); } }
        private int iNT;
        public int INT { get { return iNT; } set { iNT = value; FirePropertyChanged("INT"); } }
        private string invDate = string.Empty;
        public string InvDate { get { return invDate; } set { invDate = value; FirePropertyChanged("InvDate"); } }
        private string invRefBillDate = string.Empty;
        public string InvRefBillDate { get { return invRefBillDate; } set { invRefBillDate = value; FirePropertyChanged("InvRefBillDate"); } }
        private string invRefBillNo = string.Empty;
        public string InvRefBillNo { get { return invRefBillNo; } set { invRefBillNo = value; FirePropertyChanged("InvRefBillNo"); } }
        private DateTime lRDate = DateTime.Now;
        public DateTime LRDate { get { return lRDate; } set { lRDate = value; FirePropertyChanged("LRDate"); } }
        private string lRNo = string.Empty;
        public string LRNo { get { return lRNo; } set { lRNo = value; FirePropertyChanged("LRNo"); } }
        private CommonMstData location = new CommonMstData();
        public CommonMstData Location { get { return location; } set { location = value; FirePropertyChanged("Location"); } }
        private string otherAxle = string.Empty;
        public string OtherAxle { get { return otherAxle; } set { otherAxle = value; FirePropertyChanged("OtherAxle"); } }
        private PartyMstData party = new PartyMstData();
        public PartyMstData Party { get { return party; } set { party = value; FirePropertyChanged("Party"); } }
        private CommonMstData priceList = new CommonMstData();
        public CommonMstData PriceList { get { return priceList; } set { priceList = value; FirePropertyChanged("PriceList"); } }
        private string rearA = string.Empty;
        public string RearA { get { return rearA; } set { rearA = value; FirePropertyChanged("RearA"); } }
        private CommonMstData reason = new CommonMstData();
        public CommonMstData Reason { get { return reason; } set { reason = value; FirePropertyChanged("Reason"); } }
        private DateTime refBillDate = DateTime.Now;
        public DateTime RefBillDate { get { return refBillDate; } set { refBillDate = value; FirePropertyChanged("RefBillDate"); } }
        private string refBillNo = string.Empty;
        public string RefBillNo { get { return refBillNo; } set { refBillNo = value; FirePropertyChanged("RefBillNo"); } }
        private string remarks = string.Empty;
        public string Remarks { get { return remarks; } set { remarks = value; FirePropertyChanged("Remarks"); } }
        private PartyMstData roundoffAccount = new PartyMstData();
        public PartyMstData RoundoffAccount { get { return roundoffAccount; } set { roundoffAccount = value; FirePropertyChanged("RoundoffAccount"); } }
        private CommonMstData storageBin = new CommonMstData();
        public CommonMstData StorageBin { get { return storageBin; } set { storageBin = value; FirePropertyChanged("StorageBin"); } }
        private string tandemAxle = string.Empty;
        public string TandemAxle { get { return tandemAxle; } set { tandemAxle = value; FirePropertyChanged("TandemAxle"); } }
        private CommonMstData taxClass = new CommonMstData();
        public CommonMstData TaxClass { get { return taxClass; } set { taxClass = value; FirePropertyChanged("TaxClass"); } }
        private CommonMstData transporter = new CommonMstData();
        public CommonMstData Transporter { get { return transporter; } set { transporter = value; FirePropertyChanged("Transporter"); } }
        private decimal unladenWeight;
        public decimal UnladenWeight { get { return unladenWeight; } set { unladenWeight = value; FirePropertyChanged("UnladenWeight"); } }
        private string vehicle = string.Empty;
        public string Vehicle { get { return vehicle; } set { vehicle = value; FirePropertyChanged("Vehicle"); } }
        private MstType vehicleGroup = new MstType();
        public MstType VehicleGroup { get { return vehicleGroup; } set { vehicleGroup = value; FirePropertyChanged("VehicleGroup"); } }
        private CommonMstData voucherType = new CommonMstData();
        public CommonMstData VoucherType { get { return voucherType; } set { voucherType = value; FirePropertyChanged("VoucherType"); } }
        private string waybill = string.Empty;
        public string Waybill { get { return waybill; } set { waybill = value; FirePropertyChanged("Waybill"); } }
        public string DateAsyyyyMMdd { get { return date.ToString("yyyy-MM-dd"); } }
        public string LRDateAsString { get { return lRDate.ToString("yyyy-MM-dd"); } }
        public string RefBillDateAsString { get { return refBillDate.ToString("yyyy-MM-dd"); } }

        public event PropertyChangedEventHandler PropertyChanged;

        public void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        private int import;
        public int Import { get { return import; } set { import = value; FirePropertyChanged("Import"); } }
        private int manualVoucher;
        public int ManualVoucher { get { return manualVoucher; } set { manualVoucher = value; FirePropertyChanged("ManualVoucher"); } }
        private string lastVNo = string.Empty;
        public string LastVNo { get { return lastVNo; } set { lastVNo = value; FirePropertyChanged("LastVNo"); } }
        private string voucherSeries = string.Empty;
        public string VoucherSeries { get { return voucherSeries; } set { voucherSeries = value; FirePropertyChanged("VoucherSeries"); } }
        private int voucherNo;
        public int VoucherNo { get { return voucherNo; } set { voucherNo = value; FirePropertyChanged("VoucherNo"); } }
        public string VoucherSeriesNo { get; set; }
        public string DateAsString { get { return date.ToString("yyyy-MM-dd"); } }
        private string vehicleCode = string.Empty;
        public string VehicleCode { get { return vehicleCode; } set { vehicleCode = value; FirePropertyChanged("VehicleCode"); } }
        private string vehicleDescription = string.Empty;
        public string VehicleDescription { get { return vehicleDescription; } set { vehicleDescription = value; FirePropertyChanged("VehicleDescription"); } }
        private string color = string.Empty;
        public string Color { get { return color; } set { color = value; FirePropertyChanged("Color"); } }
        private string vehicleType = string.Empty;
        public string VehicleType { get { return vehicleType; } set { vehicleType = value; FirePropertyChanged("VehicleType"); } }
        private string vehicleModel = string.Empty;
        public string VehicleModel { get { return vehicleModel; } set { vehicleModel = value; FirePropertyChanged("VehicleModel"); } }
        private decimal partyBalance;
        public decimal PartyBalance { get { return partyBalance; } set { partyBalance = value; FirePropertyChanged("PartyBalance"); } }
    }
}
