namespace PrivoLia.ReportsModel
{
    using TalleTor.Constants;
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Reflection;
    using System.Xml.Linq;

    /// <summary>
    /// View model of the day book reports: the summary row (the filter), the running balance and
    /// the day-wise opening, total and closing rows, marked by their voucher number.
    /// </summary>
    public class DayBookReportViewModel
    {
        public const string OpeningBalance = "OPENING BALANCE";
        public const string ClosingBalance = "CLOSING BALANCE";
        public const string Total = "TOTAL";

        public DayBookReportData _summaryData;
        public List<DayBookReportData> _summaryDataSource;
        private TalleTor.Helpers.ListHelper lh = new TalleTor.Helpers.ListHelper();
        public List<CommonMstData> BranchList;
        public List<ReportSelectionCommonMstData> ComboCheckBoxBranchList;
        public List<ReportSelectionCommonMstData> ComboCheckBoxAccountList;
        public List<CommonMstData> AccountGroupsList;
        public List<CommonMstData> GroupWiseAccountsList = new List<CommonMstData>();

        public DayBookReportViewModel()
        {
            _summaryData = new DayBookReportData();
            _summaryDataSource = new List<DayBookReportData>();
            _summaryDataSource.Add(_summaryData);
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

        /// <summary>
        /// Each voucher row's balance is the sum of debits less credits down to it, shown with
        /// " Dr" or " Cr" (the same in the company currency); an opening or closing row shows the
        /// balance reached at its place, and a total row none.
        /// </summary>
        public void UpdateBalancesForDateWise(List<DayBookReportData> list)
        {
            decimal bal = 0, balInCC = 0;
            foreach (DayBookReportData data in list)
            {
                if (data == null || data.VoucherNo == Total)
                    continue;
                if (data.VoucherNo != OpeningBalance && data.VoucherNo != ClosingBalance)
                {
                    bal += data.Debit - data.Credit;
                    balInCC += data.DebitInCC - data.CreditInCC;
                }
                data.Balance = BalanceText(bal);
                data.BalanceInCC = BalanceText(balInCC);
            }
        }

        /// <summary>
        /// Puts each day's rows (with their running balances) between an opening balance row and
        /// a total and closing balance row.
        /// </summary>
        public List<DayBookReportData> DayWiseOpeningAndClosing(List<DayBookReportData> list)
        {
            List<DayBookReportData> result = new List<DayBookReportData>();
            string openingBal = BalanceText(0), openingBalInCC = BalanceText(0);
            foreach (var day in list.Where(x => x != null).GroupBy(x => x.Date))
            {
                result.Add(new DayBookReportData() { Date = day.Key, VoucherNo = OpeningBalance, Balance = openingBal, BalanceInCC = openingBalInCC });
                result.AddRange(day);
                DayBookReportData last = day.Last();
                result.Add(TotalRow(day.Key, day));
                result.Add(new DayBookReportData() { Date = day.Key, VoucherNo = ClosingBalance, Balance = last.Balance, BalanceInCC = last.BalanceInCC });
                openingBal = last.Balance;
                openingBalInCC = last.BalanceInCC;
            }
            return result;
        }

        /// <summary>
        /// Follows each day's rows with a total row that brings forward the totals of the days
        /// before it.
        /// </summary>
        public List<DayBookReportData> BroughtForwardForTotal(List<DayBookReportData> list)
        {
            List<DayBookReportData> result = new List<DayBookReportData>();
            List<DayBookReportData> upToDay = new List<DayBookReportData>();
            foreach (var day in list.Where(x => x != null && x.VoucherNo != Total).GroupBy(x => x.Date))
            {
                result.AddRange(day);
                upToDay.AddRange(day);
                result.Add(TotalRow(day.Key, upToDay));
            }
            return result;
        }

        private DayBookReportData TotalRow(string date, IEnumerable<DayBookReportData> rows)
        {
            return new DayBookReportData()
            {
                Date = date,
                VoucherNo = Total,
                Debit = rows.Sum(x => x.Debit),
                Credit = rows.Sum(x => x.Credit),
                DebitInCC = rows.Sum(x => x.DebitInCC),
                CreditInCC = rows.Sum(x => x.CreditInCC)
            };
        }

        private string BalanceText(decimal bal)
        {
            string text = lh.ApplyCurrencyConverter(Math.Abs(bal).ToString());
            return bal > 0 ? text + " Dr" : bal < 0 ? text + " Cr" : text;
        }

        /// <summary>
        /// The "All" entry with id 0 first, then the accounts.
        /// </summary>
        public List<ReportSelectionCommonMstData> GetComboCheckBoxAccountList()
        {
            List<ReportSelectionCommonMstData> datalist = new List<ReportSelectionCommonMstData>();
            datalist.Add(new ReportSelectionCommonMstData(0, "All"));
            foreach (CommonMstData data in lh.GetTop50MastersFromDataBase(new TalleTor.MstTypeGroup().AccountsGroup, TalleTor.LandevelEnums.MasterType.Account))
                datalist.Add(new ReportSelectionCommonMstData(data.Id, data.Name) { TypeId = data.TypeId, GroupId = data.GroupId });
            return datalist;
        }

        /// <summary>
        /// One row per element, each property taken from the attribute of its name (a master by
        /// its name); missing or empty attributes leave the default.
        /// </summary>
        public List<DayBookReportData> GetReportDataList(XElement dataXEle)
        {
            List<DayBookReportData> list = new List<DayBookReportData>();
            foreach (XElement xEle in dataXEle.Elements())
            {
                DayBookReportData data = new DayBookReportData();
                foreach (PropertyInfo prop in data.GetType().GetProperties().Where(x => x.CanWrite))
                {
                    string value = xEle.Attribute(prop.Name) == null ? null : xEle.Attribute(prop.Name).Value;
                    if (string.IsNullOrEmpty(value))
                        continue;
                    if (prop.PropertyType == typeof(CommonMstData))
                        prop.SetValue(data, new CommonMstData() { Name = value }, null);
                    else if (prop.PropertyType == typeof(bool))
                        prop.SetValue(data, value == "1" || value.Equals("true", StringComparison.OrdinalIgnoreCase), null);
                    else
                        prop.SetValue(data, Convert.ChangeType(value, prop.PropertyType, CultureInfo.InvariantCulture), null);
                }
                list.Add(data);
            }
            return list;
        }

        /// <summary>
        /// Each account's heading row (IsAccoountBold) is followed by that account's rows with
        /// their own running balance, put day by day between opening, total and closing rows.
        /// </summary>
        public List<DayBookReportData> DayWiseAndAccountWiseOpeningAndClosing(List<DayBookReportData> list, int menuItemId)
        {
            List<DayBookReportData> result = new List<DayBookReportData>();
            List<DayBookReportData> accountRows = new List<DayBookReportData>();
            foreach (DayBookReportData data in list.Where(x => x != null))
            {
                if (data.IsAccoountBold)
                {
                    AddAccountRows(result, accountRows);
                    result.Add(data);
                }
                else
                    accountRows.Add(data);
            }
            AddAccountRows(result, accountRows);
            return result;
        }

        private void AddAccountRows(List<DayBookReportData> result, List<DayBookReportData> accountRows)
        {
            if (accountRows.Count == 0)
                return;
            UpdateBalancesForDateWise(accountRows);
            result.AddRange(DayWiseOpeningAndClosing(accountRows));
            accountRows.Clear();
        }
    }
}
