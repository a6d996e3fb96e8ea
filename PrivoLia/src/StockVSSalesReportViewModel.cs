/*
 * Holds the data behind a stock-versus-sales report: report rows, a one-item summary list and the
 * branches offered for selection. BranchList starts empty, so fill it before calling
 * GetComboCheckBoxBranchList.
 */
using TalleTor.Constants;
using TalleTor.DataModel;
using System.Collections.Generic;
using System.Windows;
using TalleTor.Helpers;
using PrivoLia.ReportsModel;


namespace PrivoLia
{
    public class StockVSSalesReportViewModel
    {
        public SalesVSStockReportData _summaryData;
        public List<SalesVSStockReportData> _reportDataSource;
        public List<SalesVSStockReportData> _summaryDataSource;
        private VoucherDataHelper voucherDataHelper;
        public List<CommonMstData> BranchList;
        public List<ReportSelectionCommonMstData> ComboCheckBoxBranchList;
        public StockVSSalesReportViewModel()
        {
            _summaryData = new  SalesVSStockReportData();
            _reportDataSource = new List<SalesVSStockReportData>();
            _summaryDataSource = new List<SalesVSStockReportData>();
            // The list holds the same object as _summaryData, so changes made to _summaryData's
            // fields show through the list without adding it again.
            _summaryDataSource.Add(this._summaryData);
            this.voucherDataHelper = new VoucherDataHelper();
            BranchList = new List<CommonMstData>();
        }


        public List<ReportSelectionCommonMstData> GetComboCheckBoxBranchList()
        {
            List<ReportSelectionCommonMstData> rsddl = new List<ReportSelectionCommonMstData>();
            // Id 0 marks the "All" choice and is added first so it heads the list; two branches in
            // BranchList give three entries.
            rsddl.Add(new ReportSelectionCommonMstData(0, "All"));
            foreach (CommonMstData data in BranchList)
            {
                ReportSelectionCommonMstData reportSelectionData = new ReportSelectionCommonMstData(data.Id, data.Name);
                rsddl.Add(reportSelectionData);
            }
            return rsddl;
        }
       

        

    }
}
