using System;
using System.ComponentModel;

namespace PrivoLia.HotelManagementModel
{
    /// <summary>
    /// The totals row of a group reservation (per day and for the stay).
    /// </summary>
    public class RoomGroupReservationFooterData : INotifyPropertyChanged
    {
        private decimal _roomRentPerDay = decimal.Zero;
        private decimal _roomRent = decimal.Zero;
        private decimal _discPerDay = decimal.Zero;
        private decimal _disc = decimal.Zero;
        private decimal _sT = decimal.Zero;
        private decimal _sTPerDay = decimal.Zero;
        private decimal _luxuryTaxPerDay = decimal.Zero;
        private decimal _luxuryTax = decimal.Zero;
        private decimal _guestCharge = decimal.Zero;
        private decimal _guestChargePerDay = decimal.Zero;
        private decimal _finalDisc = decimal.Zero;
        private decimal _finalDiscPerDay = decimal.Zero;
        private decimal _amountBeforeTaxes = decimal.Zero;
        private decimal _amountBeforeTaxesPerDay = decimal.Zero;
        private decimal _totalAmountPerDay = decimal.Zero;
        private decimal _totalAmount = decimal.Zero;
        private decimal _cash = decimal.Zero;
        private decimal _card = decimal.Zero;
        private decimal _ePCharges = decimal.Zero;
        private decimal _eBCharges = decimal.Zero;
        private decimal _complimentaryAmount = decimal.Zero;

        private RoomGroupReservationViewModel _viewModel;

        public RoomGroupReservationFooterData(RoomGroupReservationViewModel viewModel)
        {
            _viewModel = viewModel;
        }

        public decimal RoomRentPerDay { get { return _roomRentPerDay; } set { _roomRentPerDay = value; FirePropertyChanged("RoomRentPerDay"); } }
        public decimal RoomRent { get { return _roomRent; } set { _roomRent = value; FirePropertyChanged("RoomRent"); } }
        public decimal DiscPerDay { get { return _discPerDay; } set { _discPerDay = value; FirePropertyChanged("DiscPerDay"); } }
        public decimal Disc { get { return _disc; } set { _disc = value; FirePropertyChanged("Disc"); } }
        public decimal ST { get { return _sT; } set { _sT = value; FirePropertyChanged("ST"); } }
        public decimal STPerDay { get { return _sTPerDay; } set { _sTPerDay = value; FirePropertyChanged("STPerDay"); } }
        public decimal LuxuryTaxPerDay { get { return _luxuryTaxPerDay; } set { _luxuryTaxPerDay = value; FirePropertyChanged("LuxuryTaxPerDay"); } }
        public decimal LuxuryTax { get { return _luxuryTax; } set { _luxuryTax = value; FirePropertyChanged("LuxuryTax"); } }
        public decimal GuestCharge { get { return _guestCharge; } set { _guestCharge = value; FirePropertyChanged("GuestCharge"); } }
        public decimal GuestChargePerDay { get { return _guestChargePerDay; } set { _guestChargePerDay = value; FirePropertyChanged("GuestChargePerDay"); } }
        public decimal FinalDisc { get { return _finalDisc; } set { _finalDisc = value; FirePropertyChanged("FinalDisc"); } }
        public decimal FinalDiscPerDay { get { return _finalDiscPerDay; } set { _finalDiscPerDay = value; FirePropertyChanged("FinalDiscPerDay"); } }
        public decimal AmountBeforeTaxes { get { return _amountBeforeTaxes; } set { _amountBeforeTaxes = value; FirePropertyChanged("AmountBeforeTaxes"); } }
        public decimal AmountBeforeTaxesPerDay { get { return _amountBeforeTaxesPerDay; } set { _amountBeforeTaxesPerDay = value; FirePropertyChanged("AmountBeforeTaxesPerDay"); } }
        public decimal TotalAmountPerDay { get { return _totalAmountPerDay; } set { _totalAmountPerDay = value; FirePropertyChanged("TotalAmountPerDay"); } }
        public decimal TotalAmount { get { return _totalAmount; } set { _totalAmount = value; FirePropertyChanged("TotalAmount"); } }
        public decimal Cash { get { return _cash; } set { _cash = value; FirePropertyChanged("Cash"); } }
        public decimal Card { get { return _card; } set { _card = value; FirePropertyChanged("Card"); } }
        public decimal EPCharges { get { return _ePCharges; } set { _ePCharges = value; FirePropertyChanged("EPCharges"); } }
        public decimal EBCharges { get { return _eBCharges; } set { _eBCharges = value; FirePropertyChanged("EBCharges"); } }
        public decimal ComplimentaryAmount { get { return _complimentaryAmount; } set { _complimentaryAmount = value; FirePropertyChanged("ComplimentaryAmount"); } }

        public event PropertyChangedEventHandler PropertyChanged;

        public void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null && !string.IsNullOrEmpty(propertyName))
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
