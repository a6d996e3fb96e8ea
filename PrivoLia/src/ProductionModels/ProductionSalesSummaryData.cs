using System;
using System.ComponentModel;
using TalleTor.Constants;

namespace PrivoLia.ProductionModels
{
    /// <summary>
    /// Bill-level totals of a production sales invoice. Net, Charges, Deductions, RoundoffType,
    /// BillDiscRate and BillDisc lead to a new BillValue and Roundoff; BillValue, Payments and
    /// Adjusted lead to a new Balance.
    /// </summary>
    public class ProductionSalesSummaryData : INotifyPropertyChanged
    {
        private ProductionSalesViewModel _viewModel;
        private MstType roundoffType = new MstType();
        private decimal avForED = decimal.Zero;
        private decimal avForVAT = decimal.Zero;
        private decimal addlDisc = decimal.Zero;
        private decimal addlDuty = decimal.Zero;
        private decimal assVal = decimal.Zero;
        private decimal bed = decimal.Zero;
        private decimal cst = decimal.Zero;
        private decimal customsDuty = decimal.Zero;
        private decimal differAmount = decimal.Zero;
        private decimal disc = decimal.Zero;
        private decimal discInCC = decimal.Zero;
        private decimal edm = decimal.Zero;
        private decimal edCess = decimal.Zero;
        private decimal gross = decimal.Zero;
        private decimal grossInCC = decimal.Zero;
        private decimal grossMinusDisc = decimal.Zero;
        private decimal mrpAmount = decimal.Zero;
        private decimal mrpAmountMinusGross = decimal.Zero;
        private decimal mrpMinusRate = decimal.Zero;
        private decimal netInCC = decimal.Zero;
        private decimal qty = decimal.Zero;
        private decimal qtyInBase = decimal.Zero;
        private decimal rmQty = decimal.Zero;
        private decimal shEdCess = decimal.Zero;
        private decimal totalDisc = decimal.Zero;
        private decimal totalExcise = decimal.Zero;
        private decimal totalTaxes = decimal.Zero;
        private decimal vat = decimal.Zero;
        private decimal vatInCC = decimal.Zero;
        private decimal adjusted = decimal.Zero;
        private decimal balance = decimal.Zero;
        private decimal billDisc = decimal.Zero;
        private decimal billDiscRate = decimal.Zero;
        private decimal billValue = decimal.Zero;
        private decimal charges = decimal.Zero;
        private decimal deductions = decimal.Zero;
        private decimal net = decimal.Zero;
        private decimal payments = decimal.Zero;
        private decimal roundoff = decimal.Zero;

        public ProductionSalesSummaryData(ProductionSalesViewModel viewModel)
        {
            _viewModel = viewModel;
        }

        public MstType RoundoffType
        {
            get { return roundoffType; }
            set { roundoffType = value; FirePropertyChanged("RoundoffType"); }
        }

        public decimal AddlDisc
        {
            get { return addlDisc; }
            set { addlDisc = value; FirePropertyChanged("AddlDisc"); }
        }

        public decimal AddlDuty
        {
            get { return addlDuty; }
            set { addlDuty = value; FirePropertyChanged("AddlDuty"); }
        }

        public decimal Adjusted
        {
            get { return adjusted; }
            set { adjusted = value; FirePropertyChanged("Adjusted"); }
        }

        public decimal AssVal
        {
            get { return assVal; }
            set { assVal = value; FirePropertyChanged("AssVal"); }
        }

        public decimal AVForED
        {
            get { return avForED; }
            set { avForED = value; FirePropertyChanged("AVForED"); }
        }

        public decimal AVForVAT
        {
            get { return avForVAT; }
            set { avForVAT = value; FirePropertyChanged("AVForVAT"); }
        }

        public decimal Balance
        {
            get { return balance; }
            set { balance = value; FirePropertyChanged("Balance"); }
        }

        public decimal BED
        {
            get { return bed; }
            set { bed = value; FirePropertyChanged("BED"); }
        }

        public decimal BillDisc
        {
            get { return billDisc; }
            set { billDisc = value; FirePropertyChanged("BillDisc"); }
        }

        public decimal BillDiscRate
        {
            get { return billDiscRate; }
            set { billDiscRate = value; FirePropertyChanged("BillDiscRate"); }
        }

        public decimal BillValue
        {
            get { return billValue; }
            set { billValue = value; FirePropertyChanged("BillValue"); }
        }

        public decimal Charges
        {
            get { return charges; }
            set { charges = value; FirePropertyChanged("Charges"); }
        }

        public decimal CST
        {
            get { return cst; }
            set { cst = value; FirePropertyChanged("CST"); }
        }

        public decimal CustomsDuty
        {
            get { return customsDuty; }
            set { customsDuty = value; FirePropertyChanged("CustomsDuty"); }
        }

        public decimal Deductions
        {
            get { return deductions; }
            set { deductions = value; FirePropertyChanged("Deductions"); }
        }

        public decimal DifferAmount
        {
            get { return differAmount; }
            set { differAmount = value; FirePropertyChanged("DifferAmount"); }
        }

        public decimal Disc
        {
            get { return disc; }
            set { disc = value; FirePropertyChanged("Disc"); }
        }

        public decimal DiscInCC
        {
            get { return discInCC; }
            set { discInCC = value; FirePropertyChanged("DiscInCC"); }
        }

        public decimal EdCess
        {
            get { return edCess; }
            set { edCess = value; FirePropertyChanged("EdCess"); }
        }

        public decimal EDM
        {
            get { return edm; }
            set { edm = value; FirePropertyChanged("EDM"); }
        }

        public decimal Gross
        {
            get { return gross; }
            set { gross = value; FirePropertyChanged("Gross"); }
        }

        public decimal GrossInCC
        {
            get { return grossInCC; }
            set { grossInCC = value; FirePropertyChanged("GrossInCC"); }
        }

        public decimal GrossMinusDisc
        {
            get { return grossMinusDisc; }
            set { grossMinusDisc = value; FirePropertyChanged("GrossMinusDisc"); }
        }

        public decimal MRPAmount
        {
            get { return mrpAmount; }
            set { mrpAmount = value; FirePropertyChanged("MRPAmount"); }
        }

        public decimal MRPAmountMinusGross
        {
            get { return mrpAmountMinusGross; }
            set { mrpAmountMinusGross = value; FirePropertyChanged("MRPAmountMinusGross"); }
        }

        public decimal MRPMinusRate
        {
            get { return mrpMinusRate; }
            set { mrpMinusRate = value; FirePropertyChanged("MRPMinusRate"); }
        }

        public decimal Net
        {
            get { return net; }
            set { net = value; FirePropertyChanged("Net"); }
        }

        public decimal NetInCC
        {
            get { return netInCC; }
            set { netInCC = value; FirePropertyChanged("NetInCC"); }
        }

        public decimal Payments
        {
            get { return payments; }
            set { payments = value; FirePropertyChanged("Payments"); }
        }

        public decimal Qty
        {
            get { return qty; }
            set { qty = value; FirePropertyChanged("Qty"); }
        }

        public decimal QtyInBase
        {
            get { return qtyInBase; }
            set { qtyInBase = value; FirePropertyChanged("QtyInBase"); }
        }

        public decimal RMQty
        {
            get { return rmQty; }
            set { rmQty = value; FirePropertyChanged("RMQty"); }
        }

        public decimal Roundoff
        {
            get { return roundoff; }
            set { roundoff = value; FirePropertyChanged("Roundoff"); }
        }

        public decimal SHEdCess
        {
            get { return shEdCess; }
            set { shEdCess = value; FirePropertyChanged("SHEdCess"); }
        }

        public decimal TotalDisc
        {
            get { return totalDisc; }
            set { totalDisc = value; FirePropertyChanged("TotalDisc"); }
        }

        public decimal TotalExcise
        {
            get { return totalExcise; }
            set { totalExcise = value; FirePropertyChanged("TotalExcise"); }
        }

        public decimal TotalTaxes
        {
            get { return totalTaxes; }
            set { totalTaxes = value; FirePropertyChanged("TotalTaxes"); }
        }

        public decimal VAT
        {
            get { return vat; }
            set { vat = value; FirePropertyChanged("VAT"); }
        }

        public decimal VATInCC
        {
            get { return vatInCC; }
            set { vatInCC = value; FirePropertyChanged("VATInCC"); }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public void FirePropertyChanged(string propertyName)
        {
            if (string.IsNullOrEmpty(propertyName))
                return;
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            if (propertyName == "RoundoffType" && RoundoffType == null)
                RoundoffType = new MstType();
            else if (propertyName == "BillDiscRate" && LoginUserOptions.CalculateRowWiseBillDiscRateInSales)
            {
                // Row-wise: the rate goes onto each line with a product; the bill discount stays.
                foreach (var q in _viewModel._bodyDataSource)
                    if (q.Product != null && q.Product.Id > 0)
                        q.DiscRate = billDiscRate;
            }
            else if (propertyName == "BillDiscRate")
                BillDisc = (net + charges - deductions) * billDiscRate / 100;
            else if (propertyName == "Net" || propertyName == "RoundoffType" || propertyName == "Charges" || propertyName == "Deductions" || (!LoginUserOptions.CalculateRowWiseBillDiscRateInSales && propertyName == "BillDisc"))
                RoundoffCalculationUsingRoundoffType();
            else if (propertyName == "BillValue" || propertyName == "Payments" || propertyName == "Adjusted")
                Balance = billValue - adjusted - payments;
        }

        /// <summary>
        /// BillValue is Net plus charges less deductions (less the bill discount unless it is in
        /// the lines), rounded by the round-off type: "Nearest Rupee" (and any other name) to the
        /// nearest whole, halves away from zero; "Nearest Next Rupee" up; "Lowest Rupee" down;
        /// "None" not at all. Roundoff is BillValue less the unrounded total.
        /// </summary>
        private void RoundoffCalculationUsingRoundoffType()
        {
            decimal temp = net + charges - deductions - (LoginUserOptions.CalculateRowWiseBillDiscRateInSales ? 0 : billDisc);
            string name = RoundoffType.Name;
            if (name == "Nearest Next Rupee")
                BillValue = Math.Ceiling(temp);
            else if (name == "Lowest Rupee")
                BillValue = Math.Floor(temp);
            else if (name == "None")
                BillValue = temp;
            else
                BillValue = decimal.Round(temp, 0, MidpointRounding.AwayFromZero);
            Roundoff = billValue - temp;
        }
    }
}
