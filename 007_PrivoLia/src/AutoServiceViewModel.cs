using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using PrivoLia.AutoModel;

namespace PrivoLia
{
    /// <summary>
    /// The job card invoice: header, spare (invoice) lines, labour lines and the footer that
    /// totals both. The pick-lists start empty and are filled by the screen.
    /// </summary>
    public class AutoServiceViewModel
    {
        public JobcardInvoiceHeaderData _headerData;
        public ObservableCollection<JobcardInvoiceBodyData> _invoiceBodyDataSource;
        public ObservableCollection<JobcardInvoiceNonInventoryProductsBodyData> _labourBodyDataSource;
        public AutoServiceChargesDeductionSummaryData _footerData;
        public List<CommonMstData> ProductList = new List<CommonMstData>();
        public List<CommonMstData> ProductAliasList = new List<CommonMstData>();
        public List<CommonMstData> PriceListList = new List<CommonMstData>();
        public List<CommonMstData> ContraAccountList = new List<CommonMstData>();
        public List<CommonMstData> IssueTypeList = new List<CommonMstData>();
        public int _menuItemId;
        public int _baseMenuItemId;
        public long _transId;

        public AutoServiceViewModel(int menuItemId)
        {
            _menuItemId = menuItemId;
            _headerData = new JobcardInvoiceHeaderData(this);
            _invoiceBodyDataSource = new ObservableCollection<JobcardInvoiceBodyData>();
            _labourBodyDataSource = new ObservableCollection<JobcardInvoiceNonInventoryProductsBodyData>();
            _footerData = new AutoServiceChargesDeductionSummaryData(this);
        }

        /// <summary>
        /// Totals the spare lines (and their labour charge columns) and the labour lines into the
        /// footer.
        /// </summary>
        public void UpdateSummaryDataForJI()
        {
            _footerData.Qty = _invoiceBodyDataSource.Sum(x => x.Qty);
            _footerData.IssuedQty = _invoiceBodyDataSource.Sum(x => x.IssuedQty);
            _footerData.ReturnedQty = _invoiceBodyDataSource.Sum(x => x.ReturnedQty);
            _footerData.Gross = _invoiceBodyDataSource.Sum(x => x.Gross);
            _footerData.InclGross = _invoiceBodyDataSource.Sum(x => x.InclGross);
            _footerData.Disc = _invoiceBodyDataSource.Sum(x => x.Disc);
            _footerData.InclDisc = _invoiceBodyDataSource.Sum(x => x.InclDisc);
            _footerData.GrossMinusDisc = _invoiceBodyDataSource.Sum(x => x.GrossMinusDisc);
            _footerData.AssVal = _invoiceBodyDataSource.Sum(x => x.AssVal);
            _footerData.VAT = _invoiceBodyDataSource.Sum(x => x.VAT);
            _footerData.CST = _invoiceBodyDataSource.Sum(x => x.CST);
            _footerData.Cess = _invoiceBodyDataSource.Sum(x => x.Cess);
            _footerData.ST = _invoiceBodyDataSource.Sum(x => x.ST);
            _footerData.EdCess = _invoiceBodyDataSource.Sum(x => x.EdCess);
            _footerData.SHEdCess = _invoiceBodyDataSource.Sum(x => x.SHEdCess);
            _footerData.TotalST = _invoiceBodyDataSource.Sum(x => x.TotalST);
            _footerData.LCGross = _invoiceBodyDataSource.Sum(x => x.LCGross);
            _footerData.InclLCGross = _invoiceBodyDataSource.Sum(x => x.InclLCGross);
            _footerData.LCDisc = _invoiceBodyDataSource.Sum(x => x.LCDisc);
            _footerData.InclLCDisc = _invoiceBodyDataSource.Sum(x => x.InclLCDisc);
            _footerData.LCAssVal = _invoiceBodyDataSource.Sum(x => x.LCAssVal);
            _footerData.LCST = _invoiceBodyDataSource.Sum(x => x.LCST);
            _footerData.LCVAT = _invoiceBodyDataSource.Sum(x => x.LCVAT);
            _footerData.LCCST = _invoiceBodyDataSource.Sum(x => x.LCCST);
            _footerData.LCCess = _invoiceBodyDataSource.Sum(x => x.LCCess);
            _footerData.LCNet = _invoiceBodyDataSource.Sum(x => x.LCNet);
            _footerData.Net = _invoiceBodyDataSource.Sum(x => x.Net);
            _footerData.TotalNet = _invoiceBodyDataSource.Sum(x => x.TotalNet);
            _footerData.Amount = _labourBodyDataSource.Sum(x => x.Amount);
            _footerData.LabourST = _labourBodyDataSource.Sum(x => x.ST);
            _footerData.LabourEdCess = _labourBodyDataSource.Sum(x => x.EdCess);
            _footerData.LabourSHEdCess = _labourBodyDataSource.Sum(x => x.SHEdCess);
            _footerData.LabourTotalST = _footerData.LabourST + _footerData.LabourEdCess + _footerData.LabourSHEdCess;
            _footerData.LabourNet = _labourBodyDataSource.Sum(x => x.LabourNet);
        }
    }
}
