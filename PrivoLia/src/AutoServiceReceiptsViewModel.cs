using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using PrivoLia.TransactionsModel;

namespace PrivoLia
{
    /// <summary>
    /// View model of the vehicle service receipt: the header, the product lines, their totals and
    /// the payments taken. Written from its callers (the header, line, summary and payment rows).
    /// </summary>
    public class AutoServiceReceiptsViewModel
    {
        public AutoServiceReceiptsHeaderData _headerData;
        public ObservableCollection<AutoServiceReceiptsBodyData> _bodyDataSource;
        public AutoServiceReceiptsSummaryData _summaryData;
        public ObservableCollection<PaymentsData> _paymentsDataSource;
        public List<CommonMstData> IssueTypeList;

        public AutoServiceReceiptsViewModel()
        {
            _headerData = new AutoServiceReceiptsHeaderData(this);
            _bodyDataSource = new ObservableCollection<AutoServiceReceiptsBodyData>();
            _summaryData = new AutoServiceReceiptsSummaryData(this);
            _paymentsDataSource = new ObservableCollection<PaymentsData>();
            IssueTypeList = new List<CommonMstData>();
        }

        /// <summary>
        /// Sums the lines into the totals.
        /// </summary>
        public void UpdateSummaryData()
        {
            _summaryData.Qty = _bodyDataSource.Sum(x => x.Qty);
            _summaryData.IssuedQty = _bodyDataSource.Sum(x => x.IssuedQty);
            _summaryData.ReturnedQty = _bodyDataSource.Sum(x => x.ReturnedQty);
            _summaryData.Gross = _bodyDataSource.Sum(x => x.Gross);
            _summaryData.InclGross = _bodyDataSource.Sum(x => x.InclGross);
            _summaryData.Disc = _bodyDataSource.Sum(x => x.Disc);
            _summaryData.InclDisc = _bodyDataSource.Sum(x => x.InclDisc);
            _summaryData.GrossMinusDisc = _bodyDataSource.Sum(x => x.GrossMinusDisc);
            _summaryData.AssVal = _bodyDataSource.Sum(x => x.AssVal);
            _summaryData.VAT = _bodyDataSource.Sum(x => x.VAT);
            _summaryData.TotalST = _bodyDataSource.Sum(x => x.TotalST);
            _summaryData.Net = _bodyDataSource.Sum(x => x.Net);
        }

        /// <summary>
        /// Sums the payments, in the company currency, into the totals.
        /// </summary>
        public void UpdateReceiptsSummaryData()
        {
            _summaryData.Payments = _paymentsDataSource.Sum(x => x.AmountInCC);
        }
    }
}
