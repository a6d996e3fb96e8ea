/*
 * Keeps the rows and the single summary row of a number-of-invoices report, plus the list of
 * branches. GetComboCheckBoxBranchList turns BranchList into selection entries headed by an "All"
 * entry. BranchList starts empty, so it must be filled before that call or only "All" comes back.
 */
using System.Collections.Generic;
using TalleTor.Helpers;
using TalleTor;
using TalleTor.DataModel;
using TalleTor.Constants;

namespace PrivoLia.ReportsModel
{
    public class NumberofInvoicesReportViewModel
    {
        public NumberofInvoiceReportData _summaryData = null;
        public List<NumberofInvoiceReportData> _reportDataSource = null;
        public List<NumberofInvoiceReportData> _summaryDataSource = null;
        private VoucherDataHelper voucherDataHelper;
        public List<CommonMstData> BranchList = null;
        public List<ReportSelectionCommonMstData> ComboCheckBoxBranchList = null;

        public NumberofInvoicesReportViewModel()
        {
            _summaryData = new NumberofInvoiceReportData();
            _reportDataSource = new List<NumberofInvoiceReportData>();
            _summaryDataSource = new List<NumberofInvoiceReportData>();
            _summaryDataSource.Add(_summaryData);
            voucherDataHelper = new VoucherDataHelper();
            BranchList = new List<CommonMstData>();
        }
        public List<ReportSelectionCommonMstData> GetComboCheckBoxBranchList()
        {
            List<ReportSelectionCommonMstData> dataList = new List<ReportSelectionCommonMstData>();
            // The "All" entry with id 0 always comes first, so two branches give three entries.
            dataList.Add(new ReportSelectionCommonMstData(0L, "All"));

            // Branches keep their BranchList order, each mapped by its Id and Name.
            foreach (var d in BranchList)
            {
                var dNew = new ReportSelectionCommonMstData(d.Id, d.Name);
                dataList.Add(dNew);
            }

            return dataList;
        }
    }
}
