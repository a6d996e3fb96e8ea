/*
 * Keeps the rows of bill adjustments, a header row object and one footer summary row whose totals
 * come from summing the rows. The footer collection's only item is that same footer object, so
 * totals are updated in place rather than by replacing the item. Callers should run
 * UpdateSummaryData after the rows change.
 */
using System.Collections.ObjectModel;
using System.Linq;
using PrivoLia.TransactionsModel;

namespace PrivoLia
{
    public class BillsAdjustmentsViewModel
    {
        public BillsAdjustmentsData _headerData;
        public BillsAdjustmentsSummaryData _footerData;

        public ObservableCollection<BillsAdjustmentsData> _billsAdjustmentsDataSource;
        public ObservableCollection<BillsAdjustmentsSummaryData> _footerDataSource;

        public BillsAdjustmentsViewModel()
        {
            _headerData = new BillsAdjustmentsData(this);                                    
            _footerData = new BillsAdjustmentsSummaryData();

            _billsAdjustmentsDataSource = new ObservableCollection<BillsAdjustmentsData>();
            _footerDataSource = new ObservableCollection<BillsAdjustmentsSummaryData>();
            _footerDataSource.Add(_footerData);
        }

        /// <summary>
        /// Recomputes all three totals from scratch on each call rather than adjusting them
        /// incrementally; with no rows, each sum is zero.
        /// </summary>
        public void UpdateSummaryData()
        {
            _footerData.Adjustments = _billsAdjustmentsDataSource.Sum(x => x.Adjustments);
            _footerData.Balance = _billsAdjustmentsDataSource.Sum(x => x.Balance);
            _footerData.PendingRaised = _billsAdjustmentsDataSource.Sum(x => x.PendingRaised);
        }
    }
}
