using System;
using System.ComponentModel;

namespace PrivoLia
{
    /// <summary>
    /// Header of the retail purchase voucher by supplier barcode (MB): the voucher, party,
    /// accounts, branch, location and bin, price lists and tax class, and the bill totals (gross,
    /// discount, add, less) that the barcode lines share out and the header validation sends.
    /// </summary>
    public class RPVHeaderData : INotifyPropertyChanged
    {
        public RPVHeaderData(RetailPurchaseVouchersMBViewModel viewModel)
        {
        }

        DateTime date = DateTime.Now, dueDate = DateTime.Now, refBillDate = DateTime.Now;
        PartyMstData branch = new PartyMstData(), party = new PartyMstData(), contraAccount = new PartyMstData();
        PartyMstData vatAccount = new PartyMstData(), roundoffAccount = new PartyMstData();
        CommonMstData location = new CommonMstData(), storageBin = new CommonMstData(), voucherType = new CommonMstData();
        CommonMstData executive = new CommonMstData(), priceList = new CommonMstData(), salesPriceList = new CommonMstData();
        CommonMstData taxClass = new CommonMstData();
        string refBillNo = string.Empty, remarks = string.Empty;
        bool inclusive = false;
        decimal totalGross = 0, totalDisc = 0, add = 0, less = 0, billMargin = 0, totalValidationQty = 0;

        public DateTime Date { get { return date; } set { date = value; FirePropertyChanges("Date"); } }
        public string DateAsString { get { return date.ToString("yyyy-MM-dd"); } }
        public string DateAsyyyyMMdd { get { return date.ToString("yyyy-MM-dd"); } }
        public DateTime DueDate { get { return dueDate; } set { dueDate = value; FirePropertyChanges("DueDate"); } }
        public string DueDateAsString { get { return dueDate.ToString("yyyy-MM-dd"); } }
        public DateTime RefBillDate { get { return refBillDate; } set { refBillDate = value; FirePropertyChanges("RefBillDate"); } }
        public string RefBillDateAsString { get { return refBillDate.ToString("yyyy-MM-dd"); } }
        public string RefBillNo { get { return refBillNo; } set { refBillNo = value; FirePropertyChanges("RefBillNo"); } }
        public string Remarks { get { return remarks; } set { remarks = value; FirePropertyChanges("Remarks"); } }
        public PartyMstData Branch { get { return branch; } set { branch = value ?? new PartyMstData(); FirePropertyChanges("Branch"); } }
        public PartyMstData Party { get { return party; } set { party = value ?? new PartyMstData(); FirePropertyChanges("Party"); } }
        public PartyMstData ContraAccount { get { return contraAccount; } set { contraAccount = value ?? new PartyMstData(); FirePropertyChanges("ContraAccount"); } }
        public PartyMstData VATAccount { get { return vatAccount; } set { vatAccount = value ?? new PartyMstData(); FirePropertyChanges("VATAccount"); } }
        public PartyMstData RoundoffAccount { get { return roundoffAccount; } set { roundoffAccount = value ?? new PartyMstData(); FirePropertyChanges("RoundoffAccount"); } }
        public CommonMstData Location { get { return location; } set { location = value ?? new CommonMstData(); FirePropertyChanges("Location"); } }
        public CommonMstData StorageBin { get { return storageBin; } set { storageBin = value ?? new CommonMstData(); FirePropertyChanges("StorageBin"); } }
        public CommonMstData VoucherType { get { return voucherType; } set { voucherType = value ?? new CommonMstData(); FirePropertyChanges("VoucherType"); } }
        public CommonMstData Executive { get { return executive; } set { executive = value ?? new CommonMstData(); FirePropertyChanges("Executive"); } }
        public CommonMstData PriceList { get { return priceList; } set { priceList = value ?? new CommonMstData(); FirePropertyChanges("PriceList"); } }
        public CommonMstData SalesPriceList { get { return salesPriceList; } set { salesPriceList = value ?? new CommonMstData(); FirePropertyChanges("SalesPriceList"); } }
        public CommonMstData TaxClass { get { return taxClass; } set { taxClass = value ?? new CommonMstData(); FirePropertyChanges("TaxClass"); } }
        public bool Inclusive { get { return inclusive; } set { inclusive = value; FirePropertyChanges("Inclusive"); } }
        public decimal TotalGross { get { return totalGross; } set { totalGross = value; FirePropertyChanges("TotalGross"); } }
        public decimal TotalDisc { get { return totalDisc; } set { totalDisc = value; FirePropertyChanges("TotalDisc"); } }
        public decimal Add { get { return add; } set { add = value; FirePropertyChanges("Add"); } }
        public decimal Less { get { return less; } set { less = value; FirePropertyChanges("Less"); } }
        public decimal BillMargin { get { return billMargin; } set { billMargin = value; FirePropertyChanges("BillMargin"); } }
        public decimal TotalValidationQty { get { return totalValidationQty; } set { totalValidationQty = value; FirePropertyChanges("TotalValidationQty"); } }

        public event PropertyChangedEventHandler PropertyChanged = delegate { };
        private void FirePropertyChanges(string propertyName)
        {
            PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
