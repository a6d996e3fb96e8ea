/*
 * Holds the charge rows and a single summary row for a grid, where the header object gets a back
 * reference to this view model. UpdateFooterData totals the rows into the one summary object,
 * which the constructor already placed in _chargesFooterDataSource.
 */
using TalleTor.Constants;
using System.Collections.Generic;
using System.Linq;

namespace PrivoLia.HospitalManagementModel
{
   public class HSPRCOverViewViewModel
    {
        public HSPFinalBillRCWindowHeader _data;
        public HSPFinalBillRCWindowSummary _footerData;
        public List<HSPFinalBillRCWindowHeader> _chargesDataSource;
        public List<HSPFinalBillRCWindowSummary> _chargesFooterDataSource;
        public List<CommonMstData> _chargesList;

        public HSPRCOverViewViewModel()
        {
            _data = new HSPFinalBillRCWindowHeader(this);
            _footerData = new HSPFinalBillRCWindowSummary();
            _chargesDataSource = new List<HSPFinalBillRCWindowHeader>();
            _chargesFooterDataSource = new List<HSPFinalBillRCWindowSummary>();
            _chargesList = new List<CommonMstData>();
            _chargesFooterDataSource.Add(_footerData);
        }

        public void UpdateFooterData()
        {
            // Sums into the existing footer object. Example: rows with Amount 100 and 250 give
            // 350, and an empty row list gives 0.
            _footerData.Amount = _chargesDataSource.Sum(x => x.Amount);
            _footerData.TotalAmount = _chargesDataSource.Sum(x => x.TotalAmount);
        }
    }
}
