using PrivoLia;
using PrivoLia.ReportsModel;
using TalleTor.Constants;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace RalbeFen.Reports
{
    /// <summary>
    /// The ledger reports: the rows and summary row of the customer balances view model (read
    /// from the report XML by attribute name), the account list, and the running balance.
    /// </summary>
    public class LedgerReportViewModel : CustomerBalancesReportViewModel
    {
        public List<CommonMstData> PartysList;
        private TalleTor.Helpers.ListHelper lh = new TalleTor.Helpers.ListHelper();

        public LedgerReportViewModel()
        {
            PartysList = new List<CommonMstData>();
        }

        public XElement GetReportFilterXElement(long accountId, string fromDate, string toDate)
        {
            return new XElement("ReportData",
                                new XElement("Options",
                                             new XAttribute("AccountId", accountId),
                                             new XAttribute("FromDate", fromDate),
                                             new XAttribute("ToDate", toDate),
                                             new XAttribute("UserId", LoginUserSession._userId)));
        }

        public List<LedgerReportData> GetLedgerWithProductDetailsReportDataList(XElement dataXEle)
        {
            return GetReportDataList(dataXEle, null);
        }

        /// <summary>
        /// Each row's balance is the sum of debits less credits down to it, shown with " Dr" or
        /// " Cr"; the same in the company currency.
        /// </summary>
        public void UpdateBalances(List<LedgerReportData> list)
        {
            decimal bal = 0, balInCC = 0;
            foreach (LedgerReportData data in list)
            {
                if (data == null)
                    continue;
                bal += data.Debit - data.Credit;
                balInCC += data.DebitInCC - data.CreditInCC;
                data.Bal = bal;
                data.BalInCC = balInCC;
                data.Balance = BalanceText(bal);
                data.BalanceInCC = BalanceText(balInCC);
            }
        }

        private string BalanceText(decimal bal)
        {
            string text = lh.ApplyCurrencyConverter(Math.Abs(bal).ToString());
            return bal > 0 ? text + " Dr" : bal < 0 ? text + " Cr" : text;
        }
    }
}
