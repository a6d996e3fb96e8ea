using TalleTor.DataModel;
using TalleTor.Helpers;
using TalleTor.LandevelEnums;
using System.Collections.Generic;

namespace PrivoLia.ReportsModel
{
    /// <summary>
    /// View model of the customer sales and supplier purchases versus balances reports: the
    /// summary row and the customer groups of the options.
    /// </summary>
    public class CustomerGroupWiseSalesAgeingReportViewModel
    {
        public CustomerGroupWiseSalesAgeingReportData _summaryData;
        public List<CustomerGroupWiseSalesAgeingReportData> _summaryDataSource;
        private readonly ListHelper lh;

        public CustomerGroupWiseSalesAgeingReportViewModel()
        {
            lh = new ListHelper();
            _summaryData = new CustomerGroupWiseSalesAgeingReportData();
            _summaryDataSource = new List<CustomerGroupWiseSalesAgeingReportData>();
            _summaryDataSource.Add(_summaryData);
        }

        /// <summary>
        /// Id 0 stands for "All" and is always first, ahead of the group masters.
        /// </summary>
        public List<ReportSelectionCommonMstData> GetChbxCustomerGroupList()
        {
            var list = new List<ReportSelectionCommonMstData>();
            list.Add(new ReportSelectionCommonMstData(0L, "All"));
            foreach (var item in lh.GetTop50MastersFromDataBase(MstTypeId.AllOtherMstId, MasterType.GroupMaster))
            {
                list.Add(new ReportSelectionCommonMstData(item.Id, item.Name));
            }
            return list;
        }
    }
}
