using System.Collections.ObjectModel;
using System.Linq;

namespace PrivoLia.TransactionsModel
{
    /// <summary>
    /// A journal voucher: its header, its debit and credit lines and the totals of the lines.
    /// </summary>
    public class JournalEntriesViewModel
    {
        public JournalEntriesHeaderData _headerData;
        public ObservableCollection<JournalEntriesBodyData> _bodyDataSource;
        public JournalEntriesSummaryData _summaryData;
        public int _menuItemId;

        public JournalEntriesViewModel(int menuItemId)
        {
            _menuItemId = menuItemId;
            _bodyDataSource = new ObservableCollection<JournalEntriesBodyData>();
            _summaryData = new JournalEntriesSummaryData();
            _headerData = new JournalEntriesHeaderData(this);
            _bodyDataSource.Add(new JournalEntriesBodyData(this));
        }

        /// <summary>
        /// Totals the lines' debits and credits, in the voucher's currency and in the company's;
        /// the balance is debit less credit.
        /// </summary>
        public void UpdateFooterData()
        {
            _summaryData.Debit = _bodyDataSource.Sum(x => x.Debit);
            _summaryData.Credit = _bodyDataSource.Sum(x => x.Credit);
            _summaryData.DebitInCC = _bodyDataSource.Sum(x => x.DebitInCC);
            _summaryData.CreditInCC = _bodyDataSource.Sum(x => x.CreditInCC);
            _summaryData.Balance = _summaryData.Debit - _summaryData.Credit;
            _summaryData.BalanceInCC = _summaryData.DebitInCC - _summaryData.CreditInCC;
            _summaryData.RowCount = _bodyDataSource.Count(x => x.Debit != 0 || x.Credit != 0);
        }
    }
}
