/*
 * Keeps the leave period rows for a grid, starting with one blank LeavePeriodsData that the
 * constructor also holds in _leavePeriodsData.
 */
using TalleTor.Helpers;
using System.Collections.ObjectModel;
using TalleTor.LandevelEnums;

namespace PrivoLia.PayRollModel
{
  public class LeavePeriodsDataViewModel
    {
        public LeavePeriodsData _leavePeriodsData;
        public ObservableCollection<LeavePeriodsData> _leavePeriodsDataSource;
        private ListHelper lh;

        public LeavePeriodsDataViewModel()
        {
            _leavePeriodsData = new LeavePeriodsData();
            _leavePeriodsDataSource = new ObservableCollection<LeavePeriodsData>();
            lh = new ListHelper();
            _leavePeriodsDataSource.Add(_leavePeriodsData);
        }
    }
}
