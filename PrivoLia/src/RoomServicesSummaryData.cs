/*
 * Holds the running totals of a room services bill as bindable decimal and account properties,
 * each raising PropertyChanged through one helper. The helper derives the service charge, the
 * whole-number bill value and the round-off from Net, ServiceChargeRate, Charges and Deductions.
 * It does this only when Net or ServiceChargeRate is assigned and a handler is attached. A change
 * of service charge rate is also passed on to every body row of the view model as a
 * ServiceChargeRate notification.
 */
using System;
using TalleTor.Constants;

namespace PrivoLia
{
    public class RoomServicesSummaryData : System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Supplies _bodyDataSource, which the ServiceChargeRate branch walks without a null test,
        /// so the view model and its body collection must exist before the rate is changed.
        /// </summary>
        private RoomServicesViewModel _viewModel;

        decimal qty = 0;
        public Decimal Qty { get { return qty; } set { qty = value; FirePropertyChanged("Qty"); } }
        decimal qtyInBase = 0;
        public Decimal QtyInBase { get { return qtyInBase; } set { qtyInBase = value; FirePropertyChanged("QtyInBase"); } }
        decimal gross = 0;
        public Decimal Gross { get { return gross; } set { gross = value; FirePropertyChanged("Gross"); } }
        decimal disc = 0;
        public Decimal Disc { get { return disc; } set { disc = value; FirePropertyChanged("Disc"); } }
        decimal grossMinusDisc = 0;
        public Decimal GrossMinusDisc { get { return grossMinusDisc; } set { grossMinusDisc = value; FirePropertyChanged("GrossMinusDisc"); } }
        decimal assVal = 0;
        public Decimal AssVal { get { return assVal; } set { assVal = value; FirePropertyChanged("AssVal"); } }
        decimal vat = 0;
        public Decimal VAT { get { return vat; } set { vat = value; FirePropertyChanged("VAT"); } }
        decimal cst = 0;
        public Decimal CST { get { return cst; } set { cst = value; FirePropertyChanged("CST"); } }
        decimal st = 0;
        public Decimal ST { get { return st; } set { st = value; FirePropertyChanged("ST"); } }
        decimal edCess = 0;
        public Decimal EdCess { get { return edCess; } set { edCess = value; FirePropertyChanged("EdCess"); } }
        decimal shEdCess = 0;
        public Decimal SHEdCess { get { return shEdCess; } set { shEdCess = value; FirePropertyChanged("SHEdCess"); } }
        decimal net = 0;
        public Decimal Net { get { return net; } set { net = value; FirePropertyChanged("Net"); } }
        decimal charges = 0;
        public Decimal Charges { get { return charges; } set { charges = value; FirePropertyChanged("Charges"); } }
        decimal deductions = 0;
        public Decimal Deductions { get { return deductions; } set { deductions = value; FirePropertyChanged("Deductions"); } }
        MstType roundoffType = new MstType();
        public MstType RoundoffType { get { return roundoffType; } set { roundoffType = value; FirePropertyChanged("RoundoffType"); } }
        decimal roundoff = 0;
        public Decimal Roundoff { get { return roundoff; } set { roundoff = value; FirePropertyChanged("Roundoff"); } }
        decimal billDiscRate = 0;
        public Decimal BillDiscRate { get { return billDiscRate; } set { billDiscRate = value; FirePropertyChanged("BillDiscRate"); } }
        decimal billDisc = 0;
        public Decimal BillDisc { get { return billDisc; } set { billDisc = value; FirePropertyChanged("BillDisc"); } }
        /// <summary>
        /// Holds the rounded bill value; FirePropertyChanged uses a local of the same name for the
        /// unrounded sum.
        /// </summary>
        decimal billValue = 0;
        public Decimal BillValue { get { return billValue; } set { billValue = value; FirePropertyChanged("BillValue"); } }
        decimal adjusted = 0;
        public Decimal Adjusted { get { return adjusted; } set { adjusted = value; FirePropertyChanged("Adjusted"); } }
        decimal payments = 0;
        public Decimal Payments { get { return payments; } set { payments = value; FirePropertyChanged("Payments"); } }
        decimal balance = 0;
        public Decimal Balance { get { return balance; } set { balance = value; FirePropertyChanged("Balance"); } }
        decimal mrpAmount = 0;
        public Decimal MRPAmount { get { return mrpAmount; } set { mrpAmount = value; FirePropertyChanged("MRPAmount"); } }

        decimal mrpMinusRate = 0;
        public Decimal MRPMinusRate { get { return mrpMinusRate; } set { mrpMinusRate = value; FirePropertyChanged("MRPMinusRate"); } }

        decimal mrpAmountMinusGross = 0;
        public Decimal MRPAmountMinusGross { get { return mrpAmountMinusGross; } set { mrpAmountMinusGross = value; FirePropertyChanged("MRPAmountMinusGross"); } }
        PartyMstData cashAccount = new PartyMstData();
        public PartyMstData CashAccount { get { return cashAccount; } set { cashAccount = value; FirePropertyChanged("CashAccount"); } }
        PartyMstData cardAccount = new PartyMstData();
        public PartyMstData CardAccount { get { return cardAccount; } set { cardAccount = value; FirePropertyChanged("CardAccount"); } }

        decimal cash = 0;
        public decimal Cash { get { return cash; } set { cash = value; FirePropertyChanged("Cash"); } }
        decimal card = 0;
        public decimal Card { get { return card; } set { card = value; FirePropertyChanged("Card"); } }

        decimal serviceChargeRate = 0;

        public decimal ServiceChargeRate { get { return serviceChargeRate; } set { serviceChargeRate = value; FirePropertyChanged("ServiceChargeRate"); } }

        decimal serviceCharges = 0;

        public decimal ServiceCharges { get { return serviceCharges; } set { serviceCharges = value; FirePropertyChanged("ServiceCharges"); } }

        decimal totalTaxes = 0;

        public decimal TotalTaxes { get { return totalTaxes; } set { totalTaxes = value; FirePropertyChanged("TotalTaxes"); } }

        decimal defaultServiceChargeRate = 0;

        public decimal DefaultServiceChargeRate { get { return defaultServiceChargeRate; } set { defaultServiceChargeRate = value; FirePropertyChanged("DefaultServiceChargeRate"); } }

        public RoomServicesSummaryData(RoomServicesViewModel viewModel)
        {
            _viewModel = viewModel;
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Assigning Charges, Deductions or any other total only raises its own event, so BillValue
        /// and Roundoff are refreshed only by a later Net or ServiceChargeRate assignment. The
        /// assignments made here re-enter this method with names that match no branch, so they do
        /// not loop.
        /// </summary>
        private void FirePropertyChanged(String propertyName)
        {
            // With no subscriber nothing is recomputed.
            if (PropertyChanged != null)
            {
                if (!String.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));

                    if (propertyName == "Net")
                    {
                        // The service charge is a percentage of Net rounded to two places with
                        // Math.Round's default to-even rounding; for example, net 1234.50 at rate
                        // 10 gives 123.45. It must be set before the sum on the next line, which
                        // includes it.
                        ServiceCharges = Math.Round(net * serviceChargeRate / 100, 2);
                        decimal billValue = net + charges - deductions + serviceCharges;

                        // The bill is rounded to a whole amount with midpoints going away from
                        // zero, unlike the two-place rounding above. With no charges or
                        // deductions, 1234.50 + 123.45 = 1357.95 becomes 1358; a raw 99.50 becomes
                        // 100 and -99.50 becomes -100.
                        BillValue = Decimal.Round(billValue, 0, MidpointRounding.AwayFromZero);
                        // Roundoff is positive when the sum was rounded up and negative when
                        // rounded down, so BillValue always equals the raw sum plus Roundoff; in
                        // the example above it is 0.05.
                        Roundoff = BillValue - billValue;
                    }
                    else if (propertyName == "ServiceChargeRate")
                    {
                        // This is the same computation as the Net branch, run with the newly
                        // assigned rate.
                        ServiceCharges = Math.Round(net * serviceChargeRate / 100, 2);
                        decimal billValue = net + charges - deductions + serviceCharges;
                        BillValue = Decimal.Round(billValue, 0, MidpointRounding.AwayFromZero);
                        Roundoff = BillValue - billValue;

                        // After the totals above are updated, each body row receives a
                        // ServiceChargeRate notification through its own FirePropertyChanged.
                        foreach (RoomServicesBodyData bodyItem in _viewModel._bodyDataSource)
                        {
                            bodyItem.FirePropertyChanged("ServiceChargeRate");
                        }
                    }
                }
            }
        }
    }
}
