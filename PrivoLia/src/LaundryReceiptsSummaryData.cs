/*
 * Holds the totals of a laundry receipt as bindable decimal properties, each setter storing its
 * value and calling FirePropertyChanged. Most totals are set from outside and only notify. A
 * change to Net or ServiceChargeRate recalculates ServiceCharges, BillValue and Roundoff in that
 * order, each through its own setter. A service charge rate change is also forwarded to every row
 * in the view model's _bodyDataSource. None of this follow-up work runs unless PropertyChanged has
 * a subscriber.
 */
using System;
using System.ComponentModel;
using TalleTor.Constants;

namespace PrivoLia
{
    public class LaundryReceiptsSummaryData:INotifyPropertyChanged 
    {
        /// <summary>
        /// Used only to reach the body rows when the service charge rate changes.
        /// </summary>
        LaundryReceiptsViewModel _viewModel;
        /// <summary>
        /// All amounts start at zero, so before any value is set the computed bill is zero.
        /// </summary>
        private Decimal qty = 0;
        private Decimal qtyInBase = 0 ;
        private Decimal gross = 0 ;
        private Decimal disc = 0 ;
        private Decimal grossMinusDisc = 0;
        private Decimal assVal = 0 ;
        private Decimal vat = 0 ;
        private Decimal cst = 0;
        private Decimal st = 0 ;
        private Decimal edCess = 0;
        private Decimal shEdCess = 0 ;
        private Decimal net = 0;
        private Decimal charges = 0 ;
        private Decimal deductions = 0 ;
        /// <summary>
        /// Stored and notified only; the rounding in FirePropertyChanged always rounds the bill to
        /// whole units, whatever this holds.
        /// </summary>
        private MstType roundoffType = new MstType();
        private Decimal roundoff = 0 ;
        private Decimal billDiscRate = 0;
        private Decimal billDisc = 0 ;
        private Decimal billValue= 0;
        private Decimal adjusted = 0;
        private Decimal payments= 0;
        private Decimal balance = 0;
        private Decimal mrpAmount = 0;
        private Decimal mrpMinusRate = 0 ;
        private Decimal mrpAmountMinusGross = 0 ;
        private PartyMstData cashAccount = new PartyMstData();
        private PartyMstData cardAccount = new PartyMstData();
        private Decimal cash = 0;
        private Decimal card = 0;
        private Decimal serviceChargeRate = 0;
        private Decimal serviceCharges = 0;
        private Decimal totalTaxes = 0;
        private Decimal defaultServiceChargeRate = 0;
        private string lrNo = string.Empty;
        private decimal lrQty = 0;
        private decimal cancelQty = 0;
        private decimal cancelQtyInBase = 0;

        private CommonMstData reason = new CommonMstData();
        private Decimal pendingQty = 0;
        /// <summary>
        /// The view model passed here is the one whose _bodyDataSource is iterated when
        /// ServiceChargeRate changes.
        /// </summary>
        public LaundryReceiptsSummaryData(LaundryReceiptsViewModel viewModel)
        {
            _viewModel = viewModel;
        }


        /// <summary>
        /// PendingQty, LRNo, Reason, LRQty and the cancel quantities are stored and notified only,
        /// with no follow-up calculation here.
        /// </summary>
        public decimal PendingQty
        {
            get { return pendingQty; }
            set
            {
                pendingQty = value;
                FirePropertyChanged("PendingQty");
            }
        }



        public string LRNo
        {
            get { return lrNo; }
            set { lrNo = value;
            FirePropertyChanged("LRNo");
            }
        }

        public CommonMstData Reason
        {
            get { return reason; }
            set
            {
                reason = value;
                FirePropertyChanged("Reason");
            }
        }


        public decimal LRQty
        {
            get { return lrQty; }
            set { lrQty = value;
            FirePropertyChanged("LRQty");
            }
        }

        public decimal CancelQty
        {
            get { return cancelQty; }
            set { cancelQty = value;
            FirePropertyChanged("CancelQty");
            }
        }

        public decimal CancelQtyInBase
        {
            get { return cancelQtyInBase; }
            set { cancelQtyInBase = value;
            FirePropertyChanged("CancelQtyInBase");
            }
        }






        /// <summary>
        /// Stored and notified only; the service charge calculation reads ServiceChargeRate, not
        /// this value.
        /// </summary>
        public decimal DefaultServiceChargeRate
        {
            get { return defaultServiceChargeRate; }
            set { defaultServiceChargeRate = value;
            FirePropertyChanged("DefaultServiceChargeRate");
            }
        }

        public decimal TotalTaxes
        {
            get { return totalTaxes; }
            set { totalTaxes = value;
            FirePropertyChanged("TotalTaxes");
            }
        }

        /// <summary>
        /// Normally written by FirePropertyChanged from Net and ServiceChargeRate; a value set
        /// directly is overwritten on the next change of either.
        /// </summary>
        public decimal ServiceCharges
        {
            get { return serviceCharges; }
            set { serviceCharges = value;
            FirePropertyChanged("ServiceCharges");
            }
        }

        public decimal ServiceChargeRate
        {
            get { return serviceChargeRate; }
            set { serviceChargeRate = value;
            FirePropertyChanged("ServiceChargeRate");
            }
        }

        /// <summary>
        /// Cash, Card and their accounts are stored and notified only; Payments and Balance are not
        /// derived from them in this class.
        /// </summary>
        public decimal Cash
        {
            get { return cash; }
            set { cash = value;
            FirePropertyChanged("Cash");

            }
        }

        public decimal Card
        {
            get { return card; }
            set { card = value;
            FirePropertyChanged("Card");
            }
        }

        public PartyMstData CardAccount
        {
            get { return cardAccount; }
            set { cardAccount = value;
            FirePropertyChanged("CardAccount");
            }
        }

        public PartyMstData CashAccount
        {
            get { return cashAccount; }
            set { cashAccount = value;
            FirePropertyChanged("CashAccount");
            }
        }



        public Decimal MRPAmountMinusGross
        {
            get { return mrpAmountMinusGross; }
            set { mrpAmountMinusGross = value;
            FirePropertyChanged("MRPAmountMinusGross");
            }
        }

        public Decimal MRPMinusRate
        {
            get { return mrpMinusRate; }
            set { mrpMinusRate = value;
            FirePropertyChanged("MRPMinusRate");
            }
        }

        public Decimal MRPAmount
        {
            get { return mrpAmount; }
            set { mrpAmount = value;
            FirePropertyChanged("MRPAmount");
            }
        }



        public Decimal Qty
        {
            get {return  qty; }
            set{
                qty = value;
                FirePropertyChanged("Qty");
            }
        }

        public Decimal QtyInBase
        {
            get {return  qtyInBase; }
            set{ qtyInBase = value;
            FirePropertyChanged("QtyInBase");
            }
        }

        public Decimal Gross
        {
            get { return gross; }
            set{ gross = value;
            FirePropertyChanged("Gross");
            }
        }

        public Decimal Disc
        {
            get {return  disc; }
            set{ disc = value;
            FirePropertyChanged("Disc");
            }
        }

        public Decimal GrossMinusDisc
        {
            get {return  grossMinusDisc; }
            set{ grossMinusDisc = value;
            FirePropertyChanged("GrossMinusDisc");
            }
        }

        public Decimal AssVal
        {
            get {

                return  assVal; }
            set{ assVal = value;
            FirePropertyChanged("AssVal");
            }
        }

        public Decimal VAT
        {
            get {

                return  vat; }
            set{ vat = value;
            FirePropertyChanged("VAT");
            }
        }

        public Decimal CST
        {
            get {

                return  cst; }
            set{ cst = value;
            FirePropertyChanged("CST");
            }
        }

        public Decimal ST
        {
            get {

                return  st; }
            set{ st = value;
            FirePropertyChanged("ST");
            }
        }

        public Decimal EdCess
        {
            get {

                return  edCess; }
            set{ edCess = value;
            FirePropertyChanged("EdCess");
            }
        }

        public Decimal SHEdCess
        {
            get {

                return  shEdCess; }
            set{ shEdCess = value;
            FirePropertyChanged("SHEdCess");
            }
        }

        /// <summary>
        /// Setting Net drives the bill calculation in FirePropertyChanged.
        /// </summary>
        public Decimal Net
        {
            get {

                return  net; }
            set{ net = value;
            FirePropertyChanged("Net");
            }
        }

        /// <summary>
        /// Charges and Deductions enter the bill total, but changing only them does not recompute
        /// BillValue or Roundoff; those are refreshed on the next Net or ServiceChargeRate change.
        /// </summary>
        public Decimal Charges
        {
            get {

                return  charges; }
            set{ charges = value;
            FirePropertyChanged("Charges");
            }
        }

        public Decimal Deductions
        {
            get {

                return  deductions; }
            set{ deductions = value;
            FirePropertyChanged("Deductions");
            }
        }

        public MstType RoundoffType
        {
            get { return roundoffType; }
            set{ roundoffType = value;
            FirePropertyChanged("RoundoffType");
            }
        }

        /// <summary>
        /// Holds BillValue minus the unrounded total, so it lies between -0.5 and 0.5.
        /// </summary>
        public Decimal Roundoff
        {
            get {return  roundoff; }
            set{ roundoff = value;
            FirePropertyChanged("Roundoff");
            }
        }

        public Decimal BillDiscRate
        {
            get {

                return  billDiscRate; }
            set{ billDiscRate = value;
            FirePropertyChanged("BillDiscRate");
            }
        }

        public Decimal BillDisc
        {
            get {

                return  billDisc; }
            set{ billDisc = value;
            FirePropertyChanged("BillDisc");
            }
        }

        /// <summary>
        /// Whole-unit bill amount, normally set by FirePropertyChanged.
        /// </summary>
        public Decimal BillValue
        {
            get {

                return  billValue; }
            set
            {
                billValue = value;
                FirePropertyChanged("BillValue");
            }
        }

        /// <summary>
        /// Payments, Adjusted and Balance are stored and notified only; nothing here keeps them
        /// consistent with BillValue.
        /// </summary>
        public Decimal Payments
        {
            get {

                return  payments; }
            set{ payments = value;
            FirePropertyChanged("Payments");
            }
        }

        public Decimal Adjusted
        {
            get { return  adjusted; }
            set{ adjusted = value;
            FirePropertyChanged("Adjusted");
            }
        }

        public Decimal Balance
        {
            get { return  balance; }
            set{ balance = value;
            FirePropertyChanged("Balance");
            }
        }


        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Central hook for every setter: it raises PropertyChanged, then recalculates bill totals
        /// only for Net and ServiceChargeRate. The derived setters it calls re-enter this method,
        /// but their names have no branch, so there is no further recursion.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    // Example: net 1234.56 at rate 5 gives ServiceCharges 61.73 (61.728 rounded).
                    // With no charges or deductions the exact total is 1296.29, so BillValue is
                    // 1296 and Roundoff is -0.29.
                    if (propertyName == "Net")
                    {
                        // Math.Round on a decimal rounds midpoints to even, so a charge of 0.125
                        // becomes 0.12. The bill total below instead rounds midpoints away from
                        // zero, so 1296.50 becomes 1297.
                        ServiceCharges = Math.Round((net * serviceChargeRate / 100), 2);
                        // Reads the serviceCharges field just updated by the setter above, so this
                        // line must follow it.
                        BillValue = decimal.Round(net + charges - deductions + serviceCharges,0, MidpointRounding.AwayFromZero);
                        // Uses the billValue field just set, so it must come after BillValue is
                        // assigned.
                        Roundoff = (billValue-(net + charges - deductions + serviceCharges));
                    }
                    else if (propertyName == "ServiceChargeRate")
                    {
                        // Same three steps as for Net, because the rate and the net amount both
                        // feed the service charge.
                        ServiceCharges = Math.Round((net * serviceChargeRate / 100), 2);
                        BillValue = decimal.Round(net + charges - deductions + serviceCharges,0, MidpointRounding.AwayFromZero);
                        Roundoff = (billValue-(net + charges - deductions + serviceCharges));
                        // Rows are notified after the summary totals are recalculated, so a row
                        // reacting to the new rate sees the updated summary.
                        foreach (LaundryReceiptsBodyData ob in _viewModel._bodyDataSource)
                        {
                            ob.FirePropertyChanged("ServiceChargeRate");
                        }

                    }
                    
                        
                }
            }
        }
    }
}
