using TalleTor.DataModel;
using System.Collections.Generic;

namespace PrivoLia
{
    /// <summary>
    /// View model of the size-wise stock balances report: the summary row and the branches.
    /// </summary>
    public class SizeWiseStockBalancesViewModel
    {
        public SizeWiseStockBalancesData _summaryData;
        public List<SizeWiseStockBalancesData> summaryDataSource;
        public List<PartyMstData> BranchList;

        public SizeWiseStockBalancesViewModel()
        {
            _summaryData = new SizeWiseStockBalancesData();
            summaryDataSource = new List<SizeWiseStockBalancesData>();
            summaryDataSource.Add(_summaryData);
            BranchList = new List<PartyMstData>();
        }
    }
}
