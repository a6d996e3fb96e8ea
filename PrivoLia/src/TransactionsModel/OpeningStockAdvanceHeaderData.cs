using System;
using System.ComponentModel;
using System.Linq;

namespace PrivoLia.TransactionsModel
{
    /// <summary>
    /// Header of the advanced opening stock voucher. As in the medicines opening stock header, a
    /// change of bin refreshes the body balances, a change of date or price list re-rates the body
    /// rows, currency, rate type and date fetch the exchange rate, and a new exchange rate
    /// re-rates the rows and the footer.
    /// </summary>
    public class OpeningStockAdvanceHeaderData : INotifyPropertyChanged
    {
        private OpeningStockAdvanceViewModel _viewModel;
        private ListHelper lh;

        public OpeningStockAdvanceHeaderData(OpeningStockAdvanceViewModel viewModel)
        {
            _viewModel = viewModel;
            lh = new ListHelper();
            date = lh.GetServerDate();
        }

        DateTime date = DateTime.Now, asAtDate = DateTime.Now, refBillDate = DateTime.Now;
        CommonMstData branch = new CommonMstData(), location = new CommonMstData(), storageBin = new CommonMstData();
        CommonMstData account = new CommonMstData(), contraAccount = new CommonMstData(), costCentre = new CommonMstData();
        CommonMstData currency = new CommonMstData(), exchangeRateType = new CommonMstData(), executive = new CommonMstData();
        CommonMstData priceList = new CommonMstData(), product = new CommonMstData(), voucherType = new CommonMstData();
        BarcodePolicyMstData barcodePolicyData = new BarcodePolicyMstData();
        string broker = string.Empty, driver = string.Empty, vehicle = string.Empty, waybill = string.Empty, refBillNo = string.Empty;
        string remarks = string.Empty, serialNo = string.Empty, transactedUser = string.Empty, voucherSeries = string.Empty;
        decimal exchangeRate = 1;
        long editBinId = 0;
        int import = 0, voucherNo = 0;
        bool amltsr = false, sMarkUp = false, fetchMRP = false, fillSR = false, isRatioPropertiesFill = false;

        public DateTime Date { get { return date; } set { date = value; FirePropertyChanges("Date"); } }
        public string DateAsString { get { return date.ToString("yyyy-MM-dd"); } }
        public DateTime AsAtDate { get { return asAtDate; } set { asAtDate = value; FirePropertyChanges("AsAtDate"); } }
        public string AsAtDateAsString { get { return asAtDate.ToString("yyyy-MM-dd"); } }
        public DateTime RefBillDate { get { return refBillDate; } set { refBillDate = value; FirePropertyChanges("RefBillDate"); } }
        public string RefBillDateAsString { get { return refBillDate.ToString("yyyy-MM-dd"); } }
        public string RefBillNo { get { return refBillNo; } set { refBillNo = value; FirePropertyChanges("RefBillNo"); } }
        public CommonMstData Branch { get { return branch; } set { branch = value ?? new CommonMstData(); FirePropertyChanges("Branch"); } }
        public CommonMstData Location { get { return location; } set { location = value ?? new CommonMstData(); FirePropertyChanges("Location"); } }
        public CommonMstData StorageBin { get { return storageBin; } set { storageBin = value ?? new CommonMstData(); FirePropertyChanges("StorageBin"); } }
        public long EditBinId { get { return editBinId; } set { editBinId = value; FirePropertyChanges("EditBinId"); } }
        public CommonMstData Account { get { return account; } set { account = value ?? new CommonMstData(); FirePropertyChanges("Account"); } }
        public CommonMstData ContraAccount { get { return contraAccount; } set { contraAccount = value ?? new CommonMstData(); FirePropertyChanges("ContraAccount"); } }
        public CommonMstData CostCentre { get { return costCentre; } set { costCentre = value ?? new CommonMstData(); FirePropertyChanges("CostCentre"); } }
        public CommonMstData Currency { get { return currency; } set { currency = value ?? new CommonMstData(); FirePropertyChanges("Currency"); } }
        public CommonMstData ExchangeRateType { get { return exchangeRateType; } set { exchangeRateType = value ?? new CommonMstData(); FirePropertyChanges("ExchangeRateType"); } }
        public decimal ExchangeRate { get { return exchangeRate; } set { exchangeRate = value; FirePropertyChanges("ExchangeRate"); } }
        public CommonMstData Executive { get { return executive; } set { executive = value ?? new CommonMstData(); FirePropertyChanges("Executive"); } }
        public CommonMstData PriceList { get { return priceList; } set { priceList = value ?? new CommonMstData(); FirePropertyChanges("PriceList"); } }
        public CommonMstData Product { get { return product; } set { product = value ?? new CommonMstData(); FirePropertyChanges("Product"); } }
        public CommonMstData VoucherType { get { return voucherType; } set { voucherType = value ?? new CommonMstData(); FirePropertyChanges("VoucherType"); } }
        public BarcodePolicyMstData BarcodePolicyData { get { return barcodePolicyData; } set { barcodePolicyData = value ?? new BarcodePolicyMstData(); FirePropertyChanges("BarcodePolicyData"); } }
        public string VoucherSeries { get { return voucherSeries; } set { voucherSeries = value; FirePropertyChanges("VoucherSeries"); } }
        public int VoucherNo { get { return voucherNo; } set { voucherNo = value; FirePropertyChanges("VoucherNo"); } }
        public string SerialNo { get { return serialNo; } set { serialNo = value; FirePropertyChanges("SerialNo"); } }
        public string Broker { get { return broker; } set { broker = value; FirePropertyChanges("Broker"); } }
        public string Driver { get { return driver; } set { driver = value; FirePropertyChanges("Driver"); } }
        public string Vehicle { get { return vehicle; } set { vehicle = value; FirePropertyChanges("Vehicle"); } }
        public string Waybill { get { return waybill; } set { waybill = value; FirePropertyChanges("Waybill"); } }
        public string Remarks { get { return remarks; } set { remarks = value; FirePropertyChanges("Remarks"); } }
        public string TransactedUser { get { return transactedUser; } set { transactedUser = value; FirePropertyChanges("TransactedUser"); } }
        public int Import { get { return import; } set { import = value; FirePropertyChanges("Import"); } }
        public bool AMLTSR { get { return amltsr; } set { amltsr = value; FirePropertyChanges("AMLTSR"); } }
        public bool SMarkUp { get { return sMarkUp; } set { sMarkUp = value; FirePropertyChanges("SMarkUp"); } }
        public bool FetchMRP { get { return fetchMRP; } set { fetchMRP = value; FirePropertyChanges("FetchMRP"); } }
        public bool FillSR { get { return fillSR; } set { fillSR = value; FirePropertyChanges("FillSR"); } }
        public bool IsRatioPropertiesFill { get { return isRatioPropertiesFill; } set { isRatioPropertiesFill = value; FirePropertyChanges("IsRatioPropertiesFill"); } }

        public event PropertyChangedEventHandler PropertyChanged;
        private void FirePropertyChanges(string propertyName)
        {
            if (PropertyChanged == null)
                return;
            PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            if (propertyName == "StorageBin" && Branch.Id > 0 && Location.Id > 0)
            {
                _viewModel._bodyDataSource.Where(y => y.Product.Id > 0).Select(x =>
                {
                    x.Balance = x.GetBarcodeProductBalanceByBranchAndLocation(Branch.Id, Location.Id, StorageBin.Id, x.Product)
                        + (StorageBin.Id == EditBinId ? x.PendingRaisedQty : 0);
                    return x;
                }).ToList();
            }
            else if (propertyName == "Date" || propertyName == "PriceList")
            {
                foreach (OpeningStockAdvanceBodyData item in _viewModel._bodyDataSource.Where(x => x.Product.Id > 0))
                    item.SetRateMRPAndDiscRateByChangeOfProductOrUnit();
                if (propertyName == "Date")
                    ExchangeRate = lh.GetExchangeRate(Currency.Id, ExchangeRateType.Id, Date);
            }
            else if (propertyName == "Currency" || propertyName == "ExchangeRateType")
            {
                ExchangeRate = lh.GetExchangeRate(Currency.Id, ExchangeRateType.Id, Date);
            }
            else if (propertyName == "ExchangeRate" && ExchangeRate > 0)
            {
                _viewModel._bodyDataSource.Where(x => x.Product.Id > 0 && x.Qty > 0).Select(y => { y.FirePropertyChanges("Rate"); return y; }).ToList();
                _viewModel.UpdateFooterData();
            }
        }

        // Written from the opening stock screen's pieces: the last voucher shown, the printed
        // voucher's series and number, the manual voucher flag, DNIP, and the header values the
        // fill buttons copy to the rows.
        string lastVNo = string.Empty, voucherSeriesNo = string.Empty, consignmentNo = string.Empty, styleNo = string.Empty;
        int manualVoucher = 0, dnip = 0;
        decimal ratioWithVAT = 0, ratioWithoutVAT = 0;
        CommonMstData rack = new CommonMstData();
        DateTime expiryDate = DateTime.Now;

        public string LastVNo { get { return lastVNo; } set { lastVNo = value; FirePropertyChanges("LastVNo"); } }
        public string VoucherSeriesNo { get { return voucherSeriesNo; } set { voucherSeriesNo = value; FirePropertyChanges("VoucherSeriesNo"); } }
        public int ManualVoucher { get { return manualVoucher; } set { manualVoucher = value; FirePropertyChanges("ManualVoucher"); } }
        public int DNIP { get { return dnip; } set { dnip = value; FirePropertyChanges("DNIP"); } }
        public string ConsignmentNo { get { return consignmentNo; } set { consignmentNo = value; FirePropertyChanges("ConsignmentNo"); } }
        public decimal RatioWithVAT { get { return ratioWithVAT; } set { ratioWithVAT = value; FirePropertyChanges("RatioWithVAT"); } }
        public decimal RatioWithoutVAT { get { return ratioWithoutVAT; } set { ratioWithoutVAT = value; FirePropertyChanges("RatioWithoutVAT"); } }
        public CommonMstData Rack { get { return rack; } set { rack = value ?? new CommonMstData(); FirePropertyChanges("Rack"); } }
        public string StyleNo { get { return styleNo; } set { styleNo = value; FirePropertyChanges("StyleNo"); } }
        public DateTime ExpiryDate { get { return expiryDate; } set { expiryDate = value; FirePropertyChanges("ExpiryDate"); } }
    }
}
