/*
 * Sets up state for a rack-wise report. The constructor creates one report data object and puts it
 * in the summary list as the only entry.
 */
using TalleTor.Constants;
using TalleTor.Helpers;
using System.Collections.Generic;

namespace PrivoLia.JewelleryModel
{
    public class JewelleryRackWiseReportViewModel
    {
        public JewelleryRackWiseReportData _reportdata;
        public List<JewelleryRackWiseReportData> _summaryDataSource;
        public List<CommonMstData> RackList;
        private ListHelper lh;
        #region Constructor
        public JewelleryRackWiseReportViewModel()
        {
            _reportdata = new JewelleryRackWiseReportData();
            lh = new ListHelper();

            _summaryDataSource = new List<JewelleryRackWiseReportData>();
            _summaryDataSource.Add(_reportdata);

            // The rack list is fetched once, here, for the rack master type.
            RackList = lh.GetCommonMstDataList(TalleTor.LandevelEnums.MstTypeId.RackMst);
        }

        #endregion Constructor
    }

}
