using System;

namespace PrivoLia
{
    /// <summary>
    /// The header of an imported vehicle purchase (ImportAutoPurchaseViewModel): the fields its
    /// saving, filling and clearing read and write.
    /// </summary>
    public class ImportAutoPurchaseHeaderData
    {
        ImportAutoPurchaseViewModel _viewModel;

        public ImportAutoPurchaseHeaderData(ImportAutoPurchaseViewModel viewModel)
        {
            _viewModel = viewModel;
        }

        public DateTime Date { get; set; } = DateTime.Now;
        public DateTime DueDate { get; set; } = DateTime.Now;
        public DateTime RefBillDate { get; set; } = DateTime.Now;
        public DateTime LRDate { get; set; } = DateTime.Now;
        public string DateAsString { get { return Date.ToString("yyyy-MM-dd"); } }
        public string DateAsyyyyMMdd { get { return Date.ToString("yyyy-MM-dd"); } }
        public string DueDateAsyyyyMMdd { get { return DueDate.ToString("yyyy-MM-dd"); } }
        public string RefBillDateAsyyyyMMdd { get { return RefBillDate.ToString("yyyy-MM-dd"); } }
        public string LRDateAsyyyyMMdd { get { return LRDate.ToString("yyyy-MM-dd"); } }
        public PartyMstData Branch { get; set; } = new PartyMstData();
        public PartyMstData Party { get; set; } = new PartyMstData();
        public PartyMstData ContraAccount { get; set; } = new PartyMstData();
        public PartyMstData RoundoffAccount { get; set; } = new PartyMstData();
        public CommonMstData Agent { get; set; } = new CommonMstData();
        public CommonMstData CostCentre { get; set; } = new CommonMstData();
        public CommonMstData Currency { get; set; } = new CommonMstData();
        public CommonMstData Division { get; set; } = new CommonMstData();
        public CommonMstData Executive { get; set; } = new CommonMstData();
        public CommonMstData Location { get; set; } = new CommonMstData();
        public CommonMstData PriceList { get; set; } = new CommonMstData();
        public CommonMstData Reason { get; set; } = new CommonMstData();
        public CommonMstData StorageBin { get; set; } = new CommonMstData();
        public CommonMstData TransitBin { get; set; } = new CommonMstData();
        public CommonMstData TaxClass { get; set; } = new CommonMstData();
        public CommonMstData Transporter { get; set; } = new CommonMstData();
        public CommonMstData VoucherType { get; set; } = new CommonMstData();
        public bool Inclusive { get; set; }
        public int BulkImport { get; set; }
        public string InvDate { get; set; } = string.Empty;
        public string InvRefBillDate { get; set; } = string.Empty;
        public string InvRefBillNo { get; set; } = string.Empty;
        public string RefBillNo { get; set; } = string.Empty;
        public string LRNo { get; set; } = string.Empty;
        public string Broker { get; set; } = string.Empty;
        public string Waybill { get; set; } = string.Empty;
        public string Vehicle { get; set; } = string.Empty;
        public string Driver { get; set; } = string.Empty;
        public string Remarks { get; set; } = string.Empty;
    }
}
