using System.Collections.ObjectModel;
using System.Linq;

namespace PrivoLia
{
    /// <summary>
    /// The patient receipt: its receipt lines (each an HSPPatientReceiptsHeaderData) and the
    /// summary that totals them.
    /// </summary>
    public class HSPPatientReceiptsViewModel
    {
        public int _menuItemId;
        public ObservableCollection<HSPPatientReceiptsHeaderData> _headerDataSource = new ObservableCollection<HSPPatientReceiptsHeaderData>();
        public HSPPatientReceiptsSummaryData _summaryData = new HSPPatientReceiptsSummaryData();

        public HSPPatientReceiptsViewModel(int menuItemId)
        {
            _menuItemId = menuItemId;
        }

        /// <summary>
        /// The summary's amount is the sum of the lines' amounts.
        /// </summary>
        public void UpdateFooterData()
        {
            _summaryData.Amount = _headerDataSource.Sum(x => x.Amount);
            _summaryData.RowCount = _headerDataSource.Count(x => x.Amount != 0);
        }
    }
}
