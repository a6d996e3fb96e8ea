using PrivoLia;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Controls;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using ListHelper = TalleTor.Helpers.ListHelper;

namespace RalbeFen
{
    /// <summary>
    /// The branch stock distribution of a purchase line: branches and the quantity each takes.
    /// It edits copies of the line's rows; the caller checks them against the voucher's branch
    /// after OK and copies them back.
    /// </summary>
    public partial class BranchStockDistributionUC : UserControl
    {
        public ObservableCollection<BranchStockDistributionData> _bsdBodyDataSource;

        public BranchStockDistributionUC(CommonMstData branch, ObservableCollection<BranchStockDistributionData> bsdDataSource)
        {
            InitializeComponent();
            List<CommonMstData> branchList = new ListHelper().GetCommonMstDataList(MstTypeId.Branch);
            dgComboBranch.ItemsSource = branchList;
            _bsdBodyDataSource = new ObservableCollection<BranchStockDistributionData>();
            if (bsdDataSource != null)
            {
                foreach (BranchStockDistributionData row in bsdDataSource)
                {
                    BranchStockDistributionData data = new BranchStockDistributionData();
                    // The row's branch is matched to the list's entry, so the combo shows it.
                    data.Branch = branchList.FirstOrDefault(x => x.Id.Equals(row.Branch.Id)) ?? row.Branch;
                    data.Qty = row.Qty;
                    _bsdBodyDataSource.Add(data);
                }
            }
            dgBody.ItemsSource = _bsdBodyDataSource;
        }
    }
}
