using System;
using System.ComponentModel;

namespace PrivoLia
{
    /// <summary>
    /// One room row of a hotel check-out.
    /// Each setter stores the value and raises PropertyChanged; nothing is recalculated here.
    /// </summary>
    public class RoomCheckOutBodyData : INotifyPropertyChanged
    {
        public int isRoomTransfer = 0;
        RoomCheckOUTViewModel _viewModel;

        public RoomCheckOutBodyData(RoomCheckOUTViewModel viewModel)
        {
            _viewModel = viewModel;
        }

        private decimal assVal = decimal.Zero;
        private string checkInDate = string.Empty;
        private string checkInTime = string.Empty;
        private int checkIndays = 0;
        private long checkinTransId = 0;
        private decimal complimentaryAmount = decimal.Zero;
        private PartyMstData customerAccount = null;
        private decimal disc = decimal.Zero;
        private decimal discPerDay = decimal.Zero;
        private decimal discRate = decimal.Zero;
        private decimal eBCharges = decimal.Zero;
        private decimal ePCharges = decimal.Zero;
        private int extraBeds = 0;
        private int extraPersons = 0;
        private decimal finalDisc = decimal.Zero;
        private decimal finalDiscPerDay = decimal.Zero;
        private decimal finalDiscRate = decimal.Zero;
        private int grace = 0;
        private decimal guestCharge = decimal.Zero;
        private DateTime intermediateDate = DateTime.Now;
        private string intermediateTime = string.Empty;
        private decimal luxuryTax = decimal.Zero;
        private decimal luxuryTaxPerDay = decimal.Zero;
        private decimal luxuryTaxRate = decimal.Zero;
        private string mobile = string.Empty;
        private string name = string.Empty;
        private CommonMstData occupancyType = new CommonMstData();
        private CommonMstData room = new CommonMstData();
        private CommonMstData roomPlanning = new CommonMstData();
        private decimal roomRent = decimal.Zero;
        private decimal roomRentPerDay = decimal.Zero;
        private CommonMstData roomType = new CommonMstData();
        private decimal sT = decimal.Zero;
        private decimal sTPerDay = decimal.Zero;
        private decimal sTRate = decimal.Zero;
        private int select = 0;
        private decimal servicesAmount = decimal.Zero;
        private string status = string.Empty;
        private decimal totalAmountPerDay = decimal.Zero;
        private decimal vAT = decimal.Zero;
        private decimal vATRate = decimal.Zero;

        public decimal AssVal
        {
            get { return assVal; }
            set { assVal = value; FirePropertyChanged("AssVal"); }
        }

        public string CheckInDate
        {
            get { return checkInDate; }
            set { checkInDate = value; FirePropertyChanged("CheckInDate"); }
        }

        public string CheckInTime
        {
            get { return checkInTime; }
            set { checkInTime = value; FirePropertyChanged("CheckInTime"); }
        }

        public int CheckIndays
        {
            get { return checkIndays; }
            set { checkIndays = value; FirePropertyChanged("CheckIndays"); }
        }

        public long CheckinTransId
        {
            get { return checkinTransId; }
            set { checkinTransId = value; FirePropertyChanged("CheckinTransId"); }
        }

        public decimal ComplimentaryAmount
        {
            get { return complimentaryAmount; }
            set { complimentaryAmount = value; FirePropertyChanged("ComplimentaryAmount"); }
        }

        public PartyMstData CustomerAccount
        {
            get { return customerAccount; }
            set { customerAccount = value; FirePropertyChanged("CustomerAccount"); }
        }

        public decimal Disc
        {
            get { return disc; }
            set { disc = value; FirePropertyChanged("Disc"); }
        }

        public decimal DiscPerDay
        {
            get { return discPerDay; }
            set { discPerDay = value; FirePropertyChanged("DiscPerDay"); }
        }

        public decimal DiscRate
        {
            get { return discRate; }
            set { discRate = value; FirePropertyChanged("DiscRate"); }
        }

        public decimal EBCharges
        {
            get { return eBCharges; }
            set { eBCharges = value; FirePropertyChanged("EBCharges"); }
        }

        public decimal EPCharges
        {
            get { return ePCharges; }
            set { ePCharges = value; FirePropertyChanged("EPCharges"); }
        }

        public int ExtraBeds
        {
            get { return extraBeds; }
            set { extraBeds = value; FirePropertyChanged("ExtraBeds"); }
        }

        public int ExtraPersons
        {
            get { return extraPersons; }
            set { extraPersons = value; FirePropertyChanged("ExtraPersons"); }
        }

        public decimal FinalDisc
        {
            get { return finalDisc; }
            set { finalDisc = value; FirePropertyChanged("FinalDisc"); }
        }

        public decimal FinalDiscPerDay
        {
            get { return finalDiscPerDay; }
            set { finalDiscPerDay = value; FirePropertyChanged("FinalDiscPerDay"); }
        }

        public decimal FinalDiscRate
        {
            get { return finalDiscRate; }
            set { finalDiscRate = value; FirePropertyChanged("FinalDiscRate"); }
        }

        public int Grace
        {
            get { return grace; }
            set { grace = value; FirePropertyChanged("Grace"); }
        }

        public decimal GuestCharge
        {
            get { return guestCharge; }
            set { guestCharge = value; FirePropertyChanged("GuestCharge"); }
        }

        public DateTime IntermediateDate
        {
            get { return intermediateDate; }
            set { intermediateDate = value; FirePropertyChanged("IntermediateDate"); }
        }

        public string IntermediateTime
        {
            get { return intermediateTime; }
            set { intermediateTime = value; FirePropertyChanged("IntermediateTime"); }
        }

        public decimal LuxuryTax
        {
            get { return luxuryTax; }
            set { luxuryTax = value; FirePropertyChanged("LuxuryTax"); }
        }

        public decimal LuxuryTaxPerDay
        {
            get { return luxuryTaxPerDay; }
            set { luxuryTaxPerDay = value; FirePropertyChanged("LuxuryTaxPerDay"); }
        }

        public decimal LuxuryTaxRate
        {
            get { return luxuryTaxRate; }
            set { luxuryTaxRate = value; FirePropertyChanged("LuxuryTaxRate"); }
        }

        public string Mobile
        {
            get { return mobile; }
            set { mobile = value; FirePropertyChanged("Mobile"); }
        }

        public string Name
        {
            get { return name; }
            set { name = value; FirePropertyChanged("Name"); }
        }

        public CommonMstData OccupancyType
        {
            get { return occupancyType; }
            set { occupancyType = value; FirePropertyChanged("OccupancyType"); }
        }

        public CommonMstData Room
        {
            get { return room; }
            set { room = value; FirePropertyChanged("Room"); }
        }

        public CommonMstData RoomPlanning
        {
            get { return roomPlanning; }
            set { roomPlanning = value; FirePropertyChanged("RoomPlanning"); }
        }

        public decimal RoomRent
        {
            get { return roomRent; }
            set { roomRent = value; FirePropertyChanged("RoomRent"); }
        }

        public decimal RoomRentPerDay
        {
            get { return roomRentPerDay; }
            set { roomRentPerDay = value; FirePropertyChanged("RoomRentPerDay"); }
        }

        public CommonMstData RoomType
        {
            get { return roomType; }
            set { roomType = value; FirePropertyChanged("RoomType"); }
        }

        public decimal ST
        {
            get { return sT; }
            set { sT = value; FirePropertyChanged("ST"); }
        }

        public decimal STPerDay
        {
            get { return sTPerDay; }
            set { sTPerDay = value; FirePropertyChanged("STPerDay"); }
        }

        public decimal STRate
        {
            get { return sTRate; }
            set { sTRate = value; FirePropertyChanged("STRate"); }
        }

        public int Select
        {
            get { return select; }
            set { select = value; FirePropertyChanged("Select"); }
        }

        public decimal ServicesAmount
        {
            get { return servicesAmount; }
            set { servicesAmount = value; FirePropertyChanged("ServicesAmount"); }
        }

        public string Status
        {
            get { return status; }
            set { status = value; FirePropertyChanged("Status"); }
        }

        public decimal TotalAmountPerDay
        {
            get { return totalAmountPerDay; }
            set { totalAmountPerDay = value; FirePropertyChanged("TotalAmountPerDay"); }
        }

        public decimal VAT
        {
            get { return vAT; }
            set { vAT = value; FirePropertyChanged("VAT"); }
        }

        public decimal VATRate
        {
            get { return vATRate; }
            set { vATRate = value; FirePropertyChanged("VATRate"); }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null && !string.IsNullOrEmpty(propertyName))
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        private string checkOutDate = string.Empty;
        private string checkOutTime = string.Empty;

        public string CheckOutDate
        {
            get { return checkOutDate; }
            set { checkOutDate = value; FirePropertyChanged("CheckOutDate"); }
        }

        public string CheckOutTime
        {
            get { return checkOutTime; }
            set { checkOutTime = value; FirePropertyChanged("CheckOutTime"); }
        }
    }
}
