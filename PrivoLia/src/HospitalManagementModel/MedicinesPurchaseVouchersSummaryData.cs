using System.ComponentModel;

namespace PrivoLia.HospitalManagementModel
{
    /// <summary>
    /// The totals of a hospital medicines purchase voucher (the members of the purchase voucher summary
    /// that the medicines purchase view model, its screens and prints use); the view model fills them.
    /// </summary>
    public class MedicinesPurchaseVouchersSummaryData : INotifyPropertyChanged
    {
        private HSPMedicinesPurchaseVouchersViewModel _viewModel;

        private decimal acceptedQty = decimal.Zero;
        private decimal addlDisc = decimal.Zero;
        private decimal addlDiscBase = decimal.Zero;
        private decimal adjusted = decimal.Zero;
        private decimal afterTDS = decimal.Zero;
        private decimal allocatedCharges = decimal.Zero;
        private decimal allocatedChargesInCC = decimal.Zero;
        private decimal allocatedCosts = decimal.Zero;
        private decimal allocatedDeduction = decimal.Zero;
        private decimal allocatedDeductionInCC = decimal.Zero;
        private decimal allocatedOtherCost = decimal.Zero;
        private decimal allocatedOtherCostInCC = decimal.Zero;
        private decimal allocatedTaxes = decimal.Zero;
        private decimal allocatedTaxesInCC = decimal.Zero;
        private decimal assVal = decimal.Zero;
        private decimal assValForVAT = decimal.Zero;
        private decimal bAPendingBalalnce = decimal.Zero;
        private decimal bAPendingValue = decimal.Zero;
        private decimal bED = decimal.Zero;
        private decimal balance = decimal.Zero;
        private decimal billDisc = decimal.Zero;
        private decimal billDiscRate = decimal.Zero;
        private decimal billValue = decimal.Zero;
        private decimal cST = decimal.Zero;
        private decimal cess = decimal.Zero;
        private decimal charges = decimal.Zero;
        private decimal chargesCST = decimal.Zero;
        private decimal chargesVAT = decimal.Zero;
        private decimal conversionQty = decimal.Zero;
        private decimal deductions = decimal.Zero;
        private decimal disc = decimal.Zero;
        private decimal discInCC = decimal.Zero;
        private decimal edCess = decimal.Zero;
        private long footerPendingId = 0;
        private long footerPendingIdForAuth = 0;
        private long footerPendingIdforCForm = 0;
        private decimal freeQty = decimal.Zero;
        private decimal gross = decimal.Zero;
        private decimal grossInCC = decimal.Zero;
        private decimal grossMinusDisc = decimal.Zero;
        private decimal iCValue = decimal.Zero;
        private decimal inclAddlDisc = decimal.Zero;
        private decimal inclAddlDiscBase = decimal.Zero;
        private decimal inclDisc = decimal.Zero;
        private decimal inclGross = decimal.Zero;
        private decimal inclTotalDisc = decimal.Zero;
        private decimal landedCostPerUnit = decimal.Zero;
        private decimal landedCostPerUnitInCC = decimal.Zero;
        private decimal nLC = decimal.Zero;
        private decimal nLCInCC = decimal.Zero;
        private decimal net = decimal.Zero;
        private decimal netInCC = decimal.Zero;
        private decimal otherCosts = decimal.Zero;
        private decimal payments = decimal.Zero;
        private decimal qty = decimal.Zero;
        private decimal qtyInBase = decimal.Zero;
        private decimal rejectedQty = decimal.Zero;
        private decimal roundoff = decimal.Zero;
        private MstType roundoffType = new MstType();
        private int rowCount = 0;
        private decimal sHEdCess = decimal.Zero;
        private decimal sT = decimal.Zero;
        private decimal salesDiscAmount = decimal.Zero;
        private decimal tDSAmounttoDeduct = decimal.Zero;
        private decimal totalCharges = decimal.Zero;
        private decimal totalDisc = decimal.Zero;
        private decimal totalQty = decimal.Zero;
        private decimal totalValue = decimal.Zero;
        private decimal totalValueInCC = decimal.Zero;
        private decimal totalWeight = decimal.Zero;
        private decimal unitWeight = decimal.Zero;
        private decimal vAT = decimal.Zero;
        private decimal vATInCC = decimal.Zero;

        public MedicinesPurchaseVouchersSummaryData(HSPMedicinesPurchaseVouchersViewModel viewModel)
        {
            _viewModel = viewModel;
        }

        public decimal AcceptedQty { get { return acceptedQty; } set { acceptedQty = value; FirePropertyChanged("AcceptedQty"); } }
        public decimal AddlDisc { get { return addlDisc; } set { addlDisc = value; FirePropertyChanged("AddlDisc"); } }
        public decimal AddlDiscBase { get { return addlDiscBase; } set { addlDiscBase = value; FirePropertyChanged("AddlDiscBase"); } }
        public decimal Adjusted { get { return adjusted; } set { adjusted = value; FirePropertyChanged("Adjusted"); } }
        public decimal AfterTDS { get { return afterTDS; } set { afterTDS = value; FirePropertyChanged("AfterTDS"); } }
        public decimal AllocatedCharges { get { return allocatedCharges; } set { allocatedCharges = value; FirePropertyChanged("AllocatedCharges"); } }
        public decimal AllocatedChargesInCC { get { return allocatedChargesInCC; } set { allocatedChargesInCC = value; FirePropertyChanged("AllocatedChargesInCC"); } }
        public decimal AllocatedCosts { get { return allocatedCosts; } set { allocatedCosts = value; FirePropertyChanged("AllocatedCosts"); } }
        public decimal AllocatedDeduction { get { return allocatedDeduction; } set { allocatedDeduction = value; FirePropertyChanged("AllocatedDeduction"); } }
        public decimal AllocatedDeductionInCC { get { return allocatedDeductionInCC; } set { allocatedDeductionInCC = value; FirePropertyChanged("AllocatedDeductionInCC"); } }
        public decimal AllocatedOtherCost { get { return allocatedOtherCost; } set { allocatedOtherCost = value; FirePropertyChanged("AllocatedOtherCost"); } }
        public decimal AllocatedOtherCostInCC { get { return allocatedOtherCostInCC; } set { allocatedOtherCostInCC = value; FirePropertyChanged("AllocatedOtherCostInCC"); } }
        public decimal AllocatedTaxes { get { return allocatedTaxes; } set { allocatedTaxes = value; FirePropertyChanged("AllocatedTaxes"); } }
        public decimal AllocatedTaxesInCC { get { return allocatedTaxesInCC; } set { allocatedTaxesInCC = value; FirePropertyChanged("AllocatedTaxesInCC"); } }
        public decimal AssVal { get { return assVal; } set { assVal = value; FirePropertyChanged("AssVal"); } }
        public decimal AssValForVAT { get { return assValForVAT; } set { assValForVAT = value; FirePropertyChanged("AssValForVAT"); } }
        public decimal BAPendingBalalnce { get { return bAPendingBalalnce; } set { bAPendingBalalnce = value; FirePropertyChanged("BAPendingBalalnce"); } }
        public decimal BAPendingValue { get { return bAPendingValue; } set { bAPendingValue = value; FirePropertyChanged("BAPendingValue"); } }
        public decimal BED { get { return bED; } set { bED = value; FirePropertyChanged("BED"); } }
        public decimal Balance { get { return balance; } set { balance = value; FirePropertyChanged("Balance"); } }
        public decimal BillDisc { get { return billDisc; } set { billDisc = value; FirePropertyChanged("BillDisc"); } }
        public decimal BillDiscRate { get { return billDiscRate; } set { billDiscRate = value; FirePropertyChanged("BillDiscRate"); } }
        public decimal BillValue { get { return billValue; } set { billValue = value; FirePropertyChanged("BillValue"); } }
        public decimal CST { get { return cST; } set { cST = value; FirePropertyChanged("CST"); } }
        public decimal Cess { get { return cess; } set { cess = value; FirePropertyChanged("Cess"); } }
        public decimal Charges { get { return charges; } set { charges = value; FirePropertyChanged("Charges"); } }
        public decimal ChargesCST { get { return chargesCST; } set { chargesCST = value; FirePropertyChanged("ChargesCST"); } }
        public decimal ChargesVAT { get { return chargesVAT; } set { chargesVAT = value; FirePropertyChanged("ChargesVAT"); } }
        public decimal ConversionQty { get { return conversionQty; } set { conversionQty = value; FirePropertyChanged("ConversionQty"); } }
        public decimal Deductions { get { return deductions; } set { deductions = value; FirePropertyChanged("Deductions"); } }
        public decimal Disc { get { return disc; } set { disc = value; FirePropertyChanged("Disc"); } }
        public decimal DiscInCC { get { return discInCC; } set { discInCC = value; FirePropertyChanged("DiscInCC"); } }
        public decimal EdCess { get { return edCess; } set { edCess = value; FirePropertyChanged("EdCess"); } }
        public long FooterPendingId { get { return footerPendingId; } set { footerPendingId = value; FirePropertyChanged("FooterPendingId"); } }
        public long FooterPendingIdForAuth { get { return footerPendingIdForAuth; } set { footerPendingIdForAuth = value; FirePropertyChanged("FooterPendingIdForAuth"); } }
        public long FooterPendingIdforCForm { get { return footerPendingIdforCForm; } set { footerPendingIdforCForm = value; FirePropertyChanged("FooterPendingIdforCForm"); } }
        public decimal FreeQty { get { return freeQty; } set { freeQty = value; FirePropertyChanged("FreeQty"); } }
        public decimal Gross { get { return gross; } set { gross = value; FirePropertyChanged("Gross"); } }
        public decimal GrossInCC { get { return grossInCC; } set { grossInCC = value; FirePropertyChanged("GrossInCC"); } }
        public decimal GrossMinusDisc { get { return grossMinusDisc; } set { grossMinusDisc = value; FirePropertyChanged("GrossMinusDisc"); } }
        public decimal ICValue { get { return iCValue; } set { iCValue = value; FirePropertyChanged("ICValue"); } }
        public decimal InclAddlDisc { get { return inclAddlDisc; } set { inclAddlDisc = value; FirePropertyChanged("InclAddlDisc"); } }
        public decimal InclAddlDiscBase { get { return inclAddlDiscBase; } set { inclAddlDiscBase = value; FirePropertyChanged("InclAddlDiscBase"); } }
        public decimal InclDisc { get { return inclDisc; } set { inclDisc = value; FirePropertyChanged("InclDisc"); } }
        public decimal InclGross { get { return inclGross; } set { inclGross = value; FirePropertyChanged("InclGross"); } }
        public decimal InclTotalDisc { get { return inclTotalDisc; } set { inclTotalDisc = value; FirePropertyChanged("InclTotalDisc"); } }
        public decimal LandedCostPerUnit { get { return landedCostPerUnit; } set { landedCostPerUnit = value; FirePropertyChanged("LandedCostPerUnit"); } }
        public decimal LandedCostPerUnitInCC { get { return landedCostPerUnitInCC; } set { landedCostPerUnitInCC = value; FirePropertyChanged("LandedCostPerUnitInCC"); } }
        public decimal NLC { get { return nLC; } set { nLC = value; FirePropertyChanged("NLC"); } }
        public decimal NLCInCC { get { return nLCInCC; } set { nLCInCC = value; FirePropertyChanged("NLCInCC"); } }
        public decimal Net { get { return net; } set { net = value; FirePropertyChanged("Net"); } }
        public decimal NetInCC { get { return netInCC; } set { netInCC = value; FirePropertyChanged("NetInCC"); } }
        public decimal OtherCosts { get { return otherCosts; } set { otherCosts = value; FirePropertyChanged("OtherCosts"); } }
        public decimal Payments { get { return payments; } set { payments = value; FirePropertyChanged("Payments"); } }
        public decimal Qty { get { return qty; } set { qty = value; FirePropertyChanged("Qty"); } }
        public decimal QtyInBase { get { return qtyInBase; } set { qtyInBase = value; FirePropertyChanged("QtyInBase"); } }
        public decimal RejectedQty { get { return rejectedQty; } set { rejectedQty = value; FirePropertyChanged("RejectedQty"); } }
        public decimal Roundoff { get { return roundoff; } set { roundoff = value; FirePropertyChanged("Roundoff"); } }
        public MstType RoundoffType { get { return roundoffType; } set { roundoffType = value; FirePropertyChanged("RoundoffType"); } }
        public int RowCount { get { return rowCount; } set { rowCount = value; FirePropertyChanged("RowCount"); } }
        public decimal SHEdCess { get { return sHEdCess; } set { sHEdCess = value; FirePropertyChanged("SHEdCess"); } }
        public decimal ST { get { return sT; } set { sT = value; FirePropertyChanged("ST"); } }
        public decimal SalesDiscAmount { get { return salesDiscAmount; } set { salesDiscAmount = value; FirePropertyChanged("SalesDiscAmount"); } }
        public decimal TDSAmounttoDeduct { get { return tDSAmounttoDeduct; } set { tDSAmounttoDeduct = value; FirePropertyChanged("TDSAmounttoDeduct"); } }
        public decimal TotalCharges { get { return totalCharges; } set { totalCharges = value; FirePropertyChanged("TotalCharges"); } }
        public decimal TotalDisc { get { return totalDisc; } set { totalDisc = value; FirePropertyChanged("TotalDisc"); } }
        public decimal TotalQty { get { return totalQty; } set { totalQty = value; FirePropertyChanged("TotalQty"); } }
        public decimal TotalValue { get { return totalValue; } set { totalValue = value; FirePropertyChanged("TotalValue"); } }
        public decimal TotalValueInCC { get { return totalValueInCC; } set { totalValueInCC = value; FirePropertyChanged("TotalValueInCC"); } }
        public decimal TotalWeight { get { return totalWeight; } set { totalWeight = value; FirePropertyChanged("TotalWeight"); } }
        public decimal UnitWeight { get { return unitWeight; } set { unitWeight = value; FirePropertyChanged("UnitWeight"); } }
        public decimal VAT { get { return vAT; } set { vAT = value; FirePropertyChanged("VAT"); } }
        public decimal VATInCC { get { return vATInCC; } set { vATInCC = value; FirePropertyChanged("VATInCC"); } }

        public event PropertyChangedEventHandler PropertyChanged;

        public void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
