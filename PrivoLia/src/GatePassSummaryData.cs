using System.ComponentModel;

namespace PrivoLia
{
    /// <summary>
    /// Footer of a gate pass (GatePassViewModel._footerData), written from its callers: the line
    /// totals the view model sums, the service charges, which are SCPerc and AddlSCRate percent of
    /// the amount, and the bill's advance and balance (total less advance paid).
    /// </summary>
    public class GatePassSummaryData : INotifyPropertyChanged
    {
        private decimal bags = 0;
        private decimal mt = 0;
        private decimal km = 0;
        private decimal rate = 0;
        private decimal amount = 0;
        private decimal st = 0;
        private decimal vat = 0;
        private decimal cst = 0;
        private decimal cess = 0;
        private decimal assVal = 0;
        private decimal gross = 0;
        private decimal totalAmount = 0;
        private decimal advancePaid = 0;
        private decimal billValue = 0;
        private decimal sCPercForConfiguration = 0;
        private decimal addlSCRateForConfiguration = 0;
        private int cashBill = 0;
        private int creditBill = 0;
        private decimal sCPerc = 0;
        private decimal addlSCRate = 0;
        private decimal serviceCharge = 0;
        private decimal addlServiceCharge = 0;

        public event PropertyChangedEventHandler PropertyChanged = delegate { };

        public GatePassSummaryData(GatePassViewModel viewModel)
        {
        }

        public decimal Bags
        {
            get { return bags; }
            set { bags = value; FirePropertyChanged("Bags"); }
        }

        public decimal MT
        {
            get { return mt; }
            set { mt = value; FirePropertyChanged("MT"); }
        }

        public decimal KM
        {
            get { return km; }
            set { km = value; FirePropertyChanged("KM"); }
        }

        public decimal Rate
        {
            get { return rate; }
            set { rate = value; FirePropertyChanged("Rate"); }
        }

        public decimal Amount
        {
            get { return amount; }
            set { amount = value; FirePropertyChanged("Amount"); SetServiceCharges(); }
        }

        public decimal ST
        {
            get { return st; }
            set { st = value; FirePropertyChanged("ST"); }
        }

        public decimal VAT
        {
            get { return vat; }
            set { vat = value; FirePropertyChanged("VAT"); }
        }

        public decimal CST
        {
            get { return cst; }
            set { cst = value; FirePropertyChanged("CST"); }
        }

        public decimal Cess
        {
            get { return cess; }
            set { cess = value; FirePropertyChanged("Cess"); }
        }

        public decimal AssVal
        {
            get { return assVal; }
            set { assVal = value; FirePropertyChanged("AssVal"); }
        }

        public decimal Gross
        {
            get { return gross; }
            set { gross = value; FirePropertyChanged("Gross"); }
        }

        public decimal TotalAmount
        {
            get { return totalAmount; }
            set { totalAmount = value; FirePropertyChanged("TotalAmount"); FirePropertyChanged("Balance"); }
        }

        public decimal AdvancePaid
        {
            get { return advancePaid; }
            set { advancePaid = value; FirePropertyChanged("AdvancePaid"); FirePropertyChanged("Balance"); }
        }

        public decimal BillValue
        {
            get { return billValue; }
            set { billValue = value; FirePropertyChanged("BillValue"); }
        }

        public decimal SCPercForConfiguration
        {
            get { return sCPercForConfiguration; }
            set { sCPercForConfiguration = value; FirePropertyChanged("SCPercForConfiguration"); }
        }

        public decimal AddlSCRateForConfiguration
        {
            get { return addlSCRateForConfiguration; }
            set { addlSCRateForConfiguration = value; FirePropertyChanged("AddlSCRateForConfiguration"); }
        }

        public int CashBill
        {
            get { return cashBill; }
            set { cashBill = value; FirePropertyChanged("CashBill"); }
        }

        public int CreditBill
        {
            get { return creditBill; }
            set { creditBill = value; FirePropertyChanged("CreditBill"); }
        }

        public decimal SCPerc
        {
            get { return sCPerc; }
            set { sCPerc = value; FirePropertyChanged("SCPerc"); ServiceCharge = amount * sCPerc / 100; }
        }

        public decimal AddlSCRate
        {
            get { return addlSCRate; }
            set { addlSCRate = value; FirePropertyChanged("AddlSCRate"); AddlServiceCharge = amount * addlSCRate / 100; }
        }

        public decimal ServiceCharge
        {
            get { return serviceCharge; }
            set { serviceCharge = value; FirePropertyChanged("ServiceCharge"); }
        }

        public decimal AddlServiceCharge
        {
            get { return addlServiceCharge; }
            set { addlServiceCharge = value; FirePropertyChanged("AddlServiceCharge"); }
        }

        public decimal Balance
        {
            get { return totalAmount - advancePaid; }
        }

        private void SetServiceCharges()
        {
            ServiceCharge = amount * sCPerc / 100;
            AddlServiceCharge = amount * addlSCRate / 100;
        }

        private void FirePropertyChanged(string propertyName)
        {
            PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
