/*
 * Builds the request XML and the display rows for a hotel day-end closing report. The constructor
 * loads the cash-account masters and, when the report time option is on, reads the hotel
 * business-day window into FromTime, ToTime and ExtraDays. The GetXElementFor... builders turn a
 * date range plus branch and cash-account selections into a ReportData element. Their WithTime
 * variants add the configured times and move the end date forward by ExtraDays. The Filling...
 * methods then read result XML or row lists and append display rows to a caller's list. Each
 * section is tagged with a TType number and is mostly closed by a bold Total row and a blank
 * separator row.
 */
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace PrivoLia
{
    public class DayEndClosingReportViewModelForHotel
    {
        /// <summary>
        /// The single summary row. Its ToDateAsyyyyMMdd value supplies the end date in all three
        /// WithTime builders, so it must be set before they are called.
        /// </summary>
        public DayEndClosingReportDataForHotel _summaryData;
        public List<DayEndClosingReportDataForHotel> _reportDataSource;
        public List<DayEndClosingReportDataForHotel> _summaryDataSource;
        /// <summary>
        /// CashAccountList supplies every cash-account id when the "All" entry is ticked.
        /// BranchList starts empty and must be filled by the caller before "All" can yield any
        /// branch ids.
        /// </summary>
        public List<CommonMstData> CashAccountList = new List<CommonMstData>(), BranchList;
        private ListHelper lh;
        private DataConnHelper dch;
        /// <summary>
        /// Index 0 of each list is read as the "All" entry by every request builder. Its Selected
        /// flag makes the builder ignore the caller's selection and use the full master list. Both
        /// lists must hold at least that entry before a builder runs with a non-empty selection, or
        /// indexing [0] throws.
        /// </summary>
        public List<ReportSelectionCommonMstData> ComboCheckBoxBranchList, ComboCheckBoxAccountList;
        public List<XElement> HotelDayEndList;
        /// <summary>
        /// Set back to 0 by FillingDataForOpeningAmount and FillingDataForPaymentDetialsNew when
        /// they receive data; no method here adds to it.
        /// </summary>
        public decimal openingAmount = 0;
        /// <summary>
        /// FromTime and ToTime hold the raw time text from the HotelSettingsData settings. The
        /// WithTime builders append it after a space to the date strings.
        /// </summary>
        public string FromTime = string.Empty;
        public string ToTime = string.Empty;
        /// <summary>
        /// Set to 1 when the configured FromTime is later than or equal to ToTime, meaning the
        /// business day runs past midnight. It stays 0 otherwise.
        /// </summary>
        public int ExtraDays = 0;

        /// <summary>
        /// Construction calls the database twice: once for the cash-account list and once, if
        /// enabled, for the day-end settings. The helpers must exist first, since both calls use
        /// them.
        /// </summary>
        public DayEndClosingReportViewModelForHotel()
        {
            lh = new ListHelper();
            dch = new DataConnHelper();
            _summaryData = new DayEndClosingReportDataForHotel();
            _reportDataSource = new List<DayEndClosingReportDataForHotel>();
            _summaryDataSource = new List<DayEndClosingReportDataForHotel>();

            // _summaryDataSource holds the same object as _summaryData, not a copy, so later
            // changes to _summaryData show through this list.
            _summaryDataSource.Add(_summaryData);

            CashAccountList = lh.GetTop50MastersFromDataBase(new MstTypeGroup().CashAccountsGroup, MasterType.Ledger);
            ComboCheckBoxAccountList = new List<ReportSelectionCommonMstData>();
            BranchList = new List<CommonMstData>();
            HotelDayEndList = new List<XElement>();
            // Runs last because it needs dch, which is created above.
            GetGeneralSettingsHotelDayEndData();
        }

        /// <summary>
        /// Does nothing unless LoginUserOptions.ConsiderTimeSystemForReports is set. In that case
        /// FromTime and ToTime stay empty and ExtraDays stays 0, and the WithTime builders pass
        /// dates through unchanged, because they check the same flag.
        /// </summary>
        public void GetGeneralSettingsHotelDayEndData()
        {
            if(LoginUserOptions.ConsiderTimeSystemForReports)
            {
                XElement reqXEle = new XElement("Data");
                string getRes = dch.GetResultFromDataBase(SPName.GetGeneralSettingsData.ToString(), reqXEle, TransType.GeneralSettings.ToString());
                if (!string.IsNullOrEmpty(getRes))
                {
                    XElement ResData = XElement.Parse(getRes);
                    if (ResData != null && ResData.HasElements)
                    {
                        // Selects great-grandchildren of the parsed root named HotelSettingsData,
                        // so the settings must sit exactly three levels below the root to be
                        // found.
                        List<XElement> strGenSettingsHotelDayEnd = ResData.Elements().Elements().Elements().Where(x => x.Name == "HotelSettingsData").ToList();
                        if(strGenSettingsHotelDayEnd!=null && strGenSettingsHotelDayEnd.Count() >0)
                        {
                            // The break at the end of the body means only the first
                            // HotelSettingsData element is used.
                            foreach(XElement xele in strGenSettingsHotelDayEnd)
                            {
                                if(xele.Attribute("FromTime")!=null)
                                {
                                    FromTime = xele.Attribute("FromTime").Value;
                                }
                                if(xele.Attribute("ToTime")!=null)
                                {
                                    ToTime = xele.Attribute("ToTime").Value;
                                }
                                // Example: FromTime "06:00" and ToTime "02:00" give 6h >= 2h, so
                                // ExtraDays becomes 1. The window then runs from 06:00 on the
                                // start date to 02:00 on the day after the end date. Equal times,
                                // such as "00:00" and "00:00", also set ExtraDays to 1, which
                                // gives a full 24-hour day.
                                if(!string.IsNullOrEmpty(FromTime) && !string.IsNullOrEmpty(ToTime))
                                {
                                    TimeSpan FromTimeInTimeSpan = new TimeSpan();
                                    TimeSpan ToTimeInTimeSpan = new TimeSpan();
                                    // If parsing fails, the TimeSpan stays at zero.
                                    TimeSpan.TryParse(FromTime, out FromTimeInTimeSpan);
                                    TimeSpan.TryParse(ToTime, out ToTimeInTimeSpan);
                                    // Because a failed parse leaves zero, two unreadable times
                                    // compare equal and also set ExtraDays to 1.
                                    if (FromTimeInTimeSpan >= ToTimeInTimeSpan)
                                    {
                                        ExtraDays = 1;
                                    }
                                }
                                else
                                {
                                    // If either time is missing, the window falls back to midnight
                                    // to midnight, with the end pushed one day later.
                                    FromTime = "00:00";
                                    ToTime = "00:00";
                                    ExtraDays = 1;
                                }
                                break;
                            }
                        }
                    }
                }
            }            
        }

        /// <summary>
        /// Puts an "All" entry with id 0 at index 0, then one entry per BranchList item in the same
        /// order. The builders depend on index 0 being "All". An empty BranchList gives a list
        /// holding only "All".
        /// </summary>
        public List<ReportSelectionCommonMstData> GetComboCheckBoxBranchList()
        {
            List<ReportSelectionCommonMstData> selectionList = new List<ReportSelectionCommonMstData>();
            selectionList.Add(new ReportSelectionCommonMstData(0, "All"));
            foreach (CommonMstData cmd in BranchList)
            {
                ReportSelectionCommonMstData rscmd = new ReportSelectionCommonMstData(cmd.Id, cmd.Name);
                selectionList.Add(rscmd);
            }
            return selectionList;
        }

        /// <summary>
        /// Same layout as the branch list, "All" first. It also copies TypeId and GroupId from each
        /// cash-account master.
        /// </summary>
        public List<ReportSelectionCommonMstData> GetComboCheckBoxAccountList()
        {
            List<ReportSelectionCommonMstData> selectionList = new List<ReportSelectionCommonMstData>();
            selectionList.Add(new ReportSelectionCommonMstData(0, "All"));
            foreach (CommonMstData cmd in CashAccountList)
            {
                ReportSelectionCommonMstData rscmd = new ReportSelectionCommonMstData(cmd.Id, cmd.Name);
                rscmd.TypeId = cmd.TypeId;
                rscmd.GroupId = cmd.GroupId;
                selectionList.Add(rscmd);
            }
            return selectionList;
        }

        /// <summary>
        /// Puts the dates on the root and adds three fixed menu entries: one KOTData for
        /// Sales_KOT_Screen and two TakeAwayData for Sales_Screen and Service_Screen. A null or
        /// empty selBranchList adds no BranchesData at all, even when "All" is ticked. The
        /// cash-account filter follows the same rule on its own.
        /// </summary>
        public XElement GetXElementForSales(string fromDate, string toDate, List<ReportSelectionCommonMstData> selBranchList, List<ReportSelectionCommonMstData> selCashAccList)
        {
            XElement datXEle = new XElement("ReportData", new XAttribute("FromDate", fromDate), new XAttribute("ToDate", toDate));
            datXEle.Add(new XElement("KOTData", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.Sales_KOT_Screen))));
            datXEle.Add(new XElement("TakeAwayData", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.Sales_Screen))));
            datXEle.Add(new XElement("TakeAwayData", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.Service_Screen))));
            if (selBranchList != null && selBranchList.Count > 0)
            {
                // When "All" is ticked, ids come from BranchList and the contents of selBranchList
                // are ignored. Otherwise each entry in selBranchList becomes one BranchesData
                // element.
                if (ComboCheckBoxBranchList[0].Selected)
                {
                    foreach (CommonMstData cmd in BranchList)
                    {
                        XElement branchXEle = new XElement("BranchesData", new XAttribute("BranchId", cmd.Id));
                        datXEle.Add(branchXEle);
                    }
                }
                else
                {
                    foreach (ReportSelectionCommonMstData cmd in selBranchList)
                    {
                        XElement branchXEle = new XElement("BranchesData", new XAttribute("BranchId", cmd.Id));
                        datXEle.Add(branchXEle);
                    }
                }
            }
            if (selCashAccList != null && selCashAccList.Count > 0)
            {
                // Same choice for cash accounts, with CashAccountList as the full list.
                if (ComboCheckBoxAccountList[0].Selected)
                {
                    foreach (CommonMstData cmd in CashAccountList)
                    {
                        XElement branchXEle = new XElement("CashAccountsData", new XAttribute("CashAccountId", cmd.Id));
                        datXEle.Add(branchXEle);
                    }
                }
                else
                {
                    foreach (ReportSelectionCommonMstData cmd in selCashAccList)
                    {
                        XElement cashAccXEle = new XElement("CashAccountsData", new XAttribute("CashAccountId", cmd.Id));
                        datXEle.Add(cashAccXEle);
                    }
                }
            }
            return datXEle;
        }

        /// <summary>
        /// The toDate argument is used only when the time option is off. With it on, the end date
        /// comes from _summaryData.ToDateAsyyyyMMdd instead. Example: start date D, summary end
        /// date E, FromTime "06:00", ToTime "02:00" and ExtraDays 1 produce "D 06:00" and "(E+1)
        /// 02:00".
        /// </summary>
        public XElement GetXElementForSalesWithTime(string fromDate, string toDate, List<ReportSelectionCommonMstData> selBranchList, List<ReportSelectionCommonMstData> selCashAccList)
        {
            XElement datXEle = null;
            if(LoginUserOptions.ConsiderTimeSystemForReports)
            {
                DateTime convertedDate = Convert.ToDateTime(_summaryData.ToDateAsyyyyMMdd).AddDays(ExtraDays);
                // Rebuilds the shifted end date as yyyy-MM-dd so the time text can be appended
                // after a space.
                string setToDate = convertedDate.ToString("yyyy-MM-dd");
                datXEle = GetXElementForSales(fromDate + " " + FromTime, setToDate + " " + ToTime, selBranchList, selCashAccList);
            }
            else
            {
                datXEle = GetXElementForSales(fromDate, toDate, selBranchList, selCashAccList);
            }
            return datXEle;
        }

        /// <summary>
        /// Unlike the sales request, the dates go on an Options child rather than on the root. The
        /// whole Options element, dates included, is added only when selBranchList is non-empty, so
        /// an empty branch selection returns a bare ReportData. Cash accounts are nested inside
        /// Options and are considered only when branches are present.
        /// </summary>
        public XElement GetXElementForOpeningBalance(string fromDate, string toDate, List<ReportSelectionCommonMstData> selBranchList, List<ReportSelectionCommonMstData> selCashAccList)
        {
            XElement datXEle = new XElement("ReportData");
            if (selBranchList != null && selBranchList.Count > 0)
            {
                XElement branchesXele = new XElement("Options", new XAttribute("FromDate", fromDate), new XAttribute("ToDate", toDate));
                if (ComboCheckBoxBranchList[0].Selected)
                {
                    foreach (CommonMstData cmd in BranchList)
                    {
                        XElement branchXEle = new XElement("BranchesData", new XAttribute("BranchId", cmd.Id));
                        branchesXele.Add(branchXEle);
                    }
                }
                else
                {
                    foreach (ReportSelectionCommonMstData cmd in selBranchList)
                    {
                        XElement branchXEle = new XElement("BranchesData", new XAttribute("BranchId", cmd.Id));
                        branchesXele.Add(branchXEle);
                    }
                }
                // The cash-account filter is checked only inside the branch block, so without
                // branches it is never added.
                if (selCashAccList != null && selCashAccList.Count > 0)
                {
                    if (ComboCheckBoxAccountList[0].Selected)
                    {
                        foreach (CommonMstData cmd in CashAccountList)
                        {
                            XElement cashAccXEle = new XElement("CashAccountsData", new XAttribute("CashAccountId", cmd.Id));
                            branchesXele.Add(cashAccXEle);
                        }
                    }
                    else
                    {
                        foreach (ReportSelectionCommonMstData cmd in selCashAccList)
                        {
                            XElement cashAccXEle = new XElement("CashAccountsData", new XAttribute("CashAccountId", cmd.Id));
                            branchesXele.Add(cashAccXEle);
                        }
                    }
                }
                datXEle.Add(branchesXele);
            }
            return datXEle;
        }

        /// <summary>
        /// Same time handling as GetXElementForSalesWithTime, applied to the opening-balance
        /// request.
        /// </summary>
        public XElement GetXElementForOpeningBalanceWithTime(string fromDate, string toDate, List<ReportSelectionCommonMstData> selBranchList, List<ReportSelectionCommonMstData> selCashAccList)
        {
            XElement datXEle = null;
            if (LoginUserOptions.ConsiderTimeSystemForReports)
            {
                DateTime convertedDate = Convert.ToDateTime(_summaryData.ToDateAsyyyyMMdd).AddDays(ExtraDays);
                string setToDate = convertedDate.ToString("yyyy-MM-dd");
                datXEle = GetXElementForOpeningBalance(fromDate + " " + FromTime, setToDate + " " + ToTime, selBranchList, selCashAccList);
            }
            else
            {
                datXEle = GetXElementForOpeningBalance(fromDate, toDate, selBranchList, selCashAccList);
            }
            return datXEle;
        }

        /// <summary>
        /// Differs from the sales request in two ways: the KOTData entry uses
        /// MenuItemId.KOT_Screen, and there is no cash-account filter. The branch rules are the
        /// same, including no BranchesData when the selection is null or empty.
        /// </summary>
        public XElement GetXElementForItemWiseSales(string fromDate, string toDate, List<ReportSelectionCommonMstData> selBranchList)
        {
            XElement datXEle = new XElement("ReportData", new XAttribute("FromDate", fromDate), new XAttribute("ToDate", toDate));
            datXEle.Add(new XElement("KOTData", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.KOT_Screen))));
            datXEle.Add(new XElement("TakeAwayData", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.Sales_Screen))));
            datXEle.Add(new XElement("TakeAwayData", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.Service_Screen))));
            if (selBranchList != null && selBranchList.Count > 0)
            {
                if (ComboCheckBoxBranchList[0].Selected)
                {
                    foreach (CommonMstData cmd in BranchList)
                    {
                        XElement branchXEle = new XElement("BranchesData", new XAttribute("BranchId", cmd.Id));
                        datXEle.Add(branchXEle);
                    }
                }
                else
                {
                    foreach (ReportSelectionCommonMstData cmd in selBranchList)
                    {
                        XElement branchXEle = new XElement("BranchesData", new XAttribute("BranchId", cmd.Id));
                        datXEle.Add(branchXEle);
                    }
                }
            }
            return datXEle;
        }

        /// <summary>
        /// Same time handling as the other WithTime builders, with the end date taken from
        /// _summaryData plus ExtraDays.
        /// </summary>
        public XElement GetXElementForItemWiseSalesWithTime(string fromDate, string toDate, List<ReportSelectionCommonMstData> selBranchList)
        {
            XElement datXEle = null;
            if (LoginUserOptions.ConsiderTimeSystemForReports)
            {
                DateTime convertedDate = Convert.ToDateTime(_summaryData.ToDateAsyyyyMMdd).AddDays(ExtraDays);
                string setToDate = convertedDate.ToString("yyyy-MM-dd");
                datXEle = GetXElementForItemWiseSales(fromDate + " " + FromTime, setToDate + " " + ToTime, selBranchList);
            }
            else
            {
                datXEle = GetXElementForItemWiseSales(fromDate, toDate, selBranchList);
            }
            return datXEle;
        }

        /// <summary>
        /// The caller picks the single menu item placed in KOTData, and no TakeAwayData entries are
        /// added. There is no WithTime variant, so the caller passes dates already in their final
        /// form.
        /// </summary>
        public XElement GetXElementForStats(string fromDate, string toDate, int meunuItemId, List<ReportSelectionCommonMstData> selBranchList, List<ReportSelectionCommonMstData> selCashAccList)
        {
            XElement datXEle = new XElement("ReportData", new XAttribute("FromDate", fromDate), new XAttribute("ToDate", toDate));
            datXEle.Add(new XElement("KOTData", new XAttribute("MenuItemId", meunuItemId)));
            if (selBranchList != null && selBranchList.Count > 0)
            {
                if (ComboCheckBoxBranchList[0].Selected)
                {
                    foreach (CommonMstData cmd in BranchList)
                    {
                        XElement branchXEle = new XElement("BranchesData", new XAttribute("BranchId", cmd.Id));
                        datXEle.Add(branchXEle);
                    }
                }
                else
                {
                    foreach (ReportSelectionCommonMstData cmd in selBranchList)
                    {
                        XElement branchXEle = new XElement("BranchesData", new XAttribute("BranchId", cmd.Id));
                        datXEle.Add(branchXEle);
                    }
                }
            }
            if (selCashAccList != null && selCashAccList.Count > 0)
            {
                if (ComboCheckBoxAccountList[0].Selected)
                {
                    foreach (CommonMstData cmd in CashAccountList)
                    {
                        XElement branchXEle = new XElement("CashAccountsData", new XAttribute("CashAccountId", cmd.Id));
                        datXEle.Add(branchXEle);
                    }
                }
                else
                {
                    foreach (ReportSelectionCommonMstData cmd in selCashAccList)
                    {
                        XElement cashAccXEle = new XElement("CashAccountsData", new XAttribute("CashAccountId", cmd.Id));
                        datXEle.Add(cashAccXEle);
                    }
                }
            }
            return datXEle;
        }

        /// <summary>
        /// Turns each child into a TType 1 row, with its BillDate text placed in GrossAsString. The
        /// first child is labelled "Bill Started", the second "Bill Ended", and any later child
        /// gets no label. No Total or blank row is added.
        /// </summary>
        public void FillingDayCloseReportData(XElement datXEle, List<DayEndClosingReportDataForHotel> filterList)
        {
            int i = 0;
            foreach (XElement xe in datXEle.Elements())
            {
                i++;
                DayEndClosingReportDataForHotel data = new DayEndClosingReportDataForHotel();
                if (i == 1)
                    data.TransactionType = "Bill Started";
                else if (i == 2)
                    data.TransactionType = "Bill Ended";

                if (xe.Attribute("BillDate") != null)
                    data.GrossAsString = xe.Attribute("BillDate").Value;
                data.TType = 1;
                filterList.Add(data);
            }
        }

        /// <summary>
        /// Copies each row as a TType 2 row. Its shown Net includes RoundOff, so Net 100 with
        /// RoundOff -0.40 shows 99.60. It then adds a bold Total row, with no TType set, built from
        /// the same sums, followed by a blank separator row. An empty list still adds a zero Total
        /// and the blank row.
        /// </summary>
        public void FillingData(List<DayEndClosingReportDataForHotel> list, List<DayEndClosingReportDataForHotel> finalList)
        {
            foreach (DayEndClosingReportDataForHotel item in list)
            {
                DayEndClosingReportDataForHotel data = new DayEndClosingReportDataForHotel();
                data.TransactionType = item.TransactionType;
                data.BillsCount = item.BillsCount;
                data.Gross = item.Gross;
                data.Disc = item.Disc;
                data.Net = item.Net + item.RoundOff;
                // Formats the count without decimals. For example, 12 becomes "12.00" and then
                // "12" once ".00" is removed.
                data.BillsCountAsString = data.BillsCount.ToString("0.00");
                data.BillsCountAsString = data.BillsCountAsString.Replace(".00", string.Empty);
                data.GrossAsString = lh.ApplyCurrencyConverter(data.Gross.ToString("0.00"));
                data.DiscAsString = lh.ApplyCurrencyConverter(data.Disc.ToString("0.00"));
                data.NetAsString = lh.ApplyCurrencyConverter(data.Net.ToString("0.00"));
                data.TType = 2;
                finalList.Add(data);
            }
            DayEndClosingReportDataForHotel data1 = new DayEndClosingReportDataForHotel();
            data1.TransactionType = "Total";
            data1.BillsCount = list.Sum(x => x.BillsCount);
            data1.Gross = list.Sum(x => x.Gross);
            data1.Disc = list.Sum(x => x.Disc);
            data1.Net = list.Sum(x => x.Net) + list.Sum(x=>x.RoundOff);
            data1.BillsCountAsString = data1.BillsCount.ToString("0.00");
            data1.BillsCountAsString = data1.BillsCountAsString.Replace(".00", string.Empty);
            data1.GrossAsString = lh.ApplyCurrencyConverter(data1.Gross.ToString("0.00"));
            data1.DiscAsString = lh.ApplyCurrencyConverter(data1.Disc.ToString("0.00"));
            data1.NetAsString = lh.ApplyCurrencyConverter(data1.Net.ToString("0.00"));
            data1.IsBold = true;
            finalList.Add(data1);
            finalList.Add(new DayEndClosingReportDataForHotel());
        }

        /// <summary>
        /// Fills one line of the bill summary chosen by i, from 1 to 5. The label goes in
        /// GrossAsString and the value in Disc. Any other i leaves data unchanged. It neither
        /// formats DiscAsString nor adds data to a list; both are left to the caller.
        /// </summary>
        public void FillingDataForTotalBills(int i, List<DayEndClosingReportDataForHotel> list, DayEndClosingReportDataForHotel data, string vatOnSales, string grossOnSales)
        {
            switch (i)
            {
                case 1:
                    data.GrossAsString = "No Of Bills";
                    data.Disc = list.Sum(x => x.BillsCount);
                    break;
                case 2:
                    data.GrossAsString = grossOnSales;
                    data.Disc = list.Sum(x => x.AssVal);
                    break;
                case 3:
                    data.GrossAsString = "Service Charge";
                    data.Disc = list.Sum(x => x.ServiceCharges);
                    break;
                case 4:
                    data.GrossAsString = "Discount";
                    data.Disc = list.Sum(x => x.Disc);
                    break;
                case 5:
                    data.GrossAsString = vatOnSales;
                    // The tax line adds three columns. For example, ServiceTax 10, VAT 5 and
                    // EdCess 1 give 16.
                    data.Disc = list.Sum(x => x.ServiceTax) + list.Sum(x => x.VAT) + list.Sum(x => x.EdCess);
                    break;
            }
        }

        /// <summary>
        /// Fills one payment line chosen by i: 1 is Cash, 2 is Card and 3 is a bold Total of both.
        /// Only cases 1 and 2 set TType 4. Any other i leaves data unchanged, and the row is not
        /// added to any list here.
        /// </summary>
        public void FillingDataForPaymentType(int i, List<DayEndClosingReportDataForHotel> list, DayEndClosingReportDataForHotel data)
        {
            switch (i)
            {
                case 1:
                    data.GrossAsString = "Cash";
                    data.Disc = list.Sum(x => x.Cash);
                    data.DiscAsString = lh.ApplyCurrencyConverter(data.Disc.ToString("0.00"));
                    data.TType = 4;
                    break;
                case 2:
                    data.GrossAsString = "Card";
                    data.Disc = list.Sum(x => x.Card);
                    data.DiscAsString = lh.ApplyCurrencyConverter(data.Disc.ToString("0.00"));
                    data.TType = 4;
                    break;
                case 3:
                    data.GrossAsString = "Total";
                    data.IsBold = true;
                    data.Disc = list.Sum(x => x.Cash) + list.Sum(x => x.Card);
                    data.DiscAsString = lh.ApplyCurrencyConverter(data.Disc.ToString("0.00"));
                    break;
            }
        }

        /// <summary>
        /// Each child becomes a TType 6 row. A missing attribute leaves that amount at 0.
        /// Convert.ToDecimal throws on text that is not a number in the current culture. Totals
        /// build up in the loop and become a bold Total row, followed by a blank row. Empty XML
        /// still yields a zero Total and the blank row.
        /// </summary>
        public void FillingDataForUserWiseCollecton(XElement datXEle, List<DayEndClosingReportDataForHotel> filterList)
        {
            decimal grossTotal=0, discTotal=0, netTotal=0;
            foreach (XElement xe in datXEle.Elements())
            {
                DayEndClosingReportDataForHotel data = new DayEndClosingReportDataForHotel();
                if (xe.Attribute("UserName") != null)
                    data.TransactionType = xe.Attribute("UserName").Value;

                if (xe.Attribute("Gross") != null)
                    data.Gross = Convert.ToDecimal(xe.Attribute("Gross").Value);

                if (xe.Attribute("Disc") != null)
                    data.Disc = Convert.ToDecimal(xe.Attribute("Disc").Value);

                if (xe.Attribute("NetAmount") != null)
                    data.Net = Convert.ToDecimal(xe.Attribute("NetAmount").Value);

                data.GrossAsString = lh.ApplyCurrencyConverter(data.Gross.ToString("0.00"));
                data.DiscAsString = lh.ApplyCurrencyConverter(data.Disc.ToString("0.00"));
                data.NetAsString = lh.ApplyCurrencyConverter(data.Net.ToString("0.00"));
                data.TType = 6;
                grossTotal = grossTotal + data.Gross;
                discTotal = discTotal + data.Disc;
                netTotal = netTotal + data.Net;
                filterList.Add(data);
            }
            DayEndClosingReportDataForHotel dataObj = new DayEndClosingReportDataForHotel();
            dataObj.TransactionType = "Total";
            dataObj.Gross = grossTotal;
            dataObj.Disc = discTotal;
            dataObj.Net = netTotal;
            dataObj.GrossAsString = lh.ApplyCurrencyConverter(dataObj.Gross.ToString("0.00"));
            dataObj.DiscAsString = lh.ApplyCurrencyConverter(dataObj.Disc.ToString("0.00"));
            dataObj.NetAsString = lh.ApplyCurrencyConverter(dataObj.Net.ToString("0.00"));
            dataObj.IsBold = true;
            filterList.Add(dataObj);
            filterList.Add(new DayEndClosingReportDataForHotel());
        }

        /// <summary>
        /// Same pattern as the user-wise section but tagged TType 7, and the Net value is read from
        /// "Net" rather than "NetAsAmount". The row label comes from the IsSerialNoProduct code
        /// through GetProductCategory.
        /// </summary>
        public void FillingDataForProductCategory(XElement datXEle, List<DayEndClosingReportDataForHotel> filterList)
        {
            decimal grossTotal = 0, discTotal = 0, netTotal = 0;
            foreach (XElement xe in datXEle.Elements())
            {
                DayEndClosingReportDataForHotel data = new DayEndClosingReportDataForHotel();
                if (xe.Attribute("IsSerialNoProduct") != null)
                    data.TransactionType = GetProductCategory(Convert.ToInt32(xe.Attribute("IsSerialNoProduct").Value));

                if (xe.Attribute("Gross") != null)
                    data.Gross = Convert.ToDecimal(xe.Attribute("Gross").Value);

                if (xe.Attribute("Disc") != null)
                    data.Disc = Convert.ToDecimal(xe.Attribute("Disc").Value);

                if (xe.Attribute("Net") != null)
                    data.Net = Convert.ToDecimal(xe.Attribute("Net").Value);

                data.GrossAsString = lh.ApplyCurrencyConverter(data.Gross.ToString("0.00"));
                data.DiscAsString = lh.ApplyCurrencyConverter(data.Disc.ToString("0.00"));
                data.NetAsString = lh.ApplyCurrencyConverter(data.Net.ToString("0.00"));
                grossTotal = grossTotal + data.Gross;
                discTotal = discTotal + data.Disc;
                netTotal = netTotal + data.Net;
                data.TType = 7;
                filterList.Add(data);
            }
            DayEndClosingReportDataForHotel dataObj = new DayEndClosingReportDataForHotel();
            dataObj.TransactionType = "Total";
            dataObj.Gross = grossTotal;
            dataObj.Disc = discTotal;
            dataObj.Net = netTotal;
            dataObj.GrossAsString = lh.ApplyCurrencyConverter(dataObj.Gross.ToString("0.00"));
            dataObj.DiscAsString = lh.ApplyCurrencyConverter(dataObj.Disc.ToString("0.00"));
            dataObj.NetAsString = lh.ApplyCurrencyConverter(dataObj.Net.ToString("0.00"));
            dataObj.IsBold = true;
            filterList.Add(dataObj);
            filterList.Add(new DayEndClosingReportDataForHotel());
        }

        /// <summary>
        /// Maps codes 10, 11 and 12 to the descriptions of three BarcodeTypeId values. Any other
        /// code returns an empty string, so that row shows no label.
        /// </summary>
        private string GetProductCategory(int i)
        {
            switch(i)
            {
                case 10:
                    return LoginUserSession.GetEnumDescription(BarcodeTypeId.ProductPhysicalEntry);
                case 11:
                    return LoginUserSession.GetEnumDescription(BarcodeTypeId.IMEIBarCode);
                case 12:
                    return LoginUserSession.GetEnumDescription(BarcodeTypeId.SerialNoBarCode);
            }
            return string.Empty;
        }

        /// <summary>
        /// Each group becomes a TType 8 row. The group's Net is shown as the amount, its percentage
        /// text goes in TransactionType, and its name goes in DiscAsString. Two bold rows follow,
        /// then a blank row.
        /// </summary>
        public void FillingDataForGorpWiseSales(List<DayEndClosingReportDataForHotel> groupsList, List<DayEndClosingReportDataForHotel> filterList)
        {
            foreach (DayEndClosingReportDataForHotel dcrd in groupsList)
            {
                DayEndClosingReportDataForHotel data = new DayEndClosingReportDataForHotel();
                data.BillsCount = dcrd.BillsCount;
                data.Gross = dcrd.Net;
                // This is the group's share of the total Net as a percentage. For example, 250 of
                // 1000 gives 25.00. If the total Net is zero, the share is 0.
                data.Type = groupsList.Sum(x => x.Net) != 0 ? (data.Gross / groupsList.Sum(x => x.Net))*100 : 0;
                data.TransactionType = data.Type.ToString("0.00");
                data.DiscAsString = dcrd.TransactionType;
                data.BillsCountAsString = data.BillsCount.ToString("0.00");
                data.BillsCountAsString = data.BillsCountAsString.Replace(".00", string.Empty);
                data.GrossAsString = lh.ApplyCurrencyConverter(data.Gross.ToString("0.00"));
                data.TType = 8;
                filterList.Add(data);
            }
            // The first pass writes "Total" with the quantity, the sum of BillsCount. The second
            // writes the amount, the sum of Net. Both values go through ApplyCurrencyConverter
            // with two decimals, including the quantity.
            for (int i=1; i<=2; i++)
            {
                DayEndClosingReportDataForHotel data = new DayEndClosingReportDataForHotel();
                if(i==1)
                {
                    data.TransactionType = "Total";
                    data.DiscAsString = "Qty";
                    data.Net = groupsList.Sum(x => x.BillsCount);
                }
                else if(i==2)
                {
                    data.DiscAsString = "Amount";
                    data.Net = groupsList.Sum(x => x.Net);
                }
                data.NetAsString = lh.ApplyCurrencyConverter(data.Net.ToString("0.00"));
                data.IsBold = true;
                filterList.Add(data);
            }
            filterList.Add(new DayEndClosingReportDataForHotel());
        }


        /// <summary>
        /// Groups rows by GroupName in the order each name first appears. Every child must carry
        /// GroupName, because reading .Value on a missing attribute throws. Each group gets a bold
        /// "Group : name" header, one TType 9 row per item, and a bold Total row. A single blank
        /// row follows all the groups and is added even when there are none.
        /// </summary>
        public void FillingDataForItemSales(XElement datXEle, List<DayEndClosingReportDataForHotel> filterList)
        {
            List<string> GroupsList = datXEle.Elements().Select(x => x.Attribute("GroupName").Value).Distinct().ToList();
            if(GroupsList!=null && GroupsList.Count >0)
            {
                foreach (string group in GroupsList)
                {
                    // Scans all children again for each group, so the work grows with the number
                    // of groups times the number of items.
                    List<XElement> groupXEle = datXEle.Elements().Where(x => x.Attribute("GroupName").Value.Equals(group)).ToList();
                    if(groupXEle!=null && groupXEle.Count >0)
                    {
                        DayEndClosingReportDataForHotel data2 = new DayEndClosingReportDataForHotel();
                        data2.TransactionType = "Group : " + group;
                        data2.IsBold = true;
                        filterList.Add(data2);
                        decimal qtyTotal = 0;
                        foreach (XElement xe in groupXEle)
                        {
                            DayEndClosingReportDataForHotel data = new DayEndClosingReportDataForHotel();
                            if (xe.Attribute("Net") != null)
                                data.Type = Convert.ToDecimal(xe.Attribute("Net").Value);

                            if (xe.Attribute("BillsCount") != null)
                                data.BillsCount = Convert.ToInt32(xe.Attribute("BillsCount").Value);

                            if (xe.Attribute("ProductName") != null)
                                data.GrossAsString = xe.Attribute("ProductName").Value;

                            // Sums the items' Net values. This sum becomes the group's Total row,
                            // shown in NetAsString.
                            qtyTotal = qtyTotal + data.Type;
                            data.TransactionType = data.Type.ToString("0.00");
                            data.BillsCountAsString = data.BillsCount.ToString("0.00");
                            data.BillsCountAsString = data.BillsCountAsString.Replace(".00", string.Empty);
                            data.TType = 9;
                            filterList.Add(data);
                        }
                        DayEndClosingReportDataForHotel dataObj = new DayEndClosingReportDataForHotel();
                        dataObj.TransactionType = "Total";
                        dataObj.Net = qtyTotal;
                        dataObj.NetAsString = lh.ApplyCurrencyConverter(dataObj.Net.ToString("0.00"));
                        dataObj.IsBold = true;
                        filterList.Add(dataObj);
                    }
                }
            }
            filterList.Add(new DayEndClosingReportDataForHotel());
        }

        /// <summary>
        /// Each child becomes a bold TType 5 "Total" row that shows its Amount. No blank row is
        /// added. Null or childless XML adds nothing and leaves openingAmount untouched.
        /// </summary>
        public void FillingDataForOpeningAmount(XElement dataXele, List<DayEndClosingReportDataForHotel> filterLsit)
        {
            if(dataXele != null && dataXele.HasElements)
            {
                openingAmount = 0;
                foreach(XElement xe in dataXele.Elements())
                {
                    DayEndClosingReportDataForHotel data = new DayEndClosingReportDataForHotel();
                    data.TransactionType = "Total";
                    if (xe.Attribute("Amount") != null)
                        data.Net = Convert.ToDecimal(xe.Attribute("Amount").Value);
                    data.NetAsString = lh.ApplyCurrencyConverter(data.Net.ToString("0.00"));
                    data.IsBold = true;
                    data.TType = 5;
                    filterLsit.Add(data);
                }
            }
        }

        /// <summary>
        /// Each child becomes a TType 4 row with Name in GrossAsString, Amount in Disc and
        /// AmountInCC in Net. No blank row is added, and null or childless XML adds nothing.
        /// </summary>
        public void FillingDataForPaymentDetialsNew(XElement dataXele, List<DayEndClosingReportDataForHotel> filterLsit, string indirectincomes , string creditSales)
        {
            if (dataXele != null && dataXele.HasElements)
            {
                openingAmount = 0;
                foreach (XElement xe in dataXele.Elements())
                {
                    DayEndClosingReportDataForHotel data = new DayEndClosingReportDataForHotel();
                    if (xe.Attribute("Name") != null)
                        data.GrossAsString = xe.Attribute("Name").Value;
                    if (xe.Attribute("Amount") != null)
                        data.Disc = Convert.ToDecimal(xe.Attribute("Amount").Value);
                    if (xe.Attribute("AmountInCC") != null)
                        data.Net = Convert.ToDecimal(xe.Attribute("AmountInCC").Value);

                    data.DiscAsString = lh.ApplyCurrencyConverter(data.Disc.ToString("0.00"));
                    data.NetAsString = lh.ApplyCurrencyConverter(data.Net.ToString("0.00"));
                    data.TType = 4;
                    // The label checks are exact, case-sensitive matches. They run in order, and
                    // the first two swap in the caller's text before the next check.
                    if (data.GrossAsString.Equals("Indirect Incomes"))
                    {
                        data.GrossAsString = indirectincomes;
                        data.IsBold = true;
                    }
                    if (data.GrossAsString.Equals("Credit Sales"))
                    {
                        data.GrossAsString = creditSales;
                        data.IsBold = true;
                    }
                    if (data.GrossAsString.Equals("Total"))
                        data.IsBold = true;
                    filterLsit.Add(data);
                }
            }
        }

        /// <summary>
        /// Count text goes in DiscAsString and Amount in Net. No TType is set. The blank separator
        /// row is added even when dataXele is null or empty.
        /// </summary>
        public void FillingDataForValueAdjusted(XElement dataXele, List<DayEndClosingReportDataForHotel> filterLsit)
        {
            if (dataXele != null && dataXele.HasElements)
            {
                foreach (XElement xe in dataXele.Elements())
                {
                    DayEndClosingReportDataForHotel data = new DayEndClosingReportDataForHotel();
                    if (xe.Attribute("Count") != null)
                        data.DiscAsString = xe.Attribute("Count").Value;
                    if (xe.Attribute("Amount") != null)
                        data.Net = Convert.ToDecimal(xe.Attribute("Amount").Value);
                    data.NetAsString = lh.ApplyCurrencyConverter(data.Net.ToString("0.00"));
                    filterLsit.Add(data);
                }
            }
            filterLsit.Add(new DayEndClosingReportDataForHotel());
        }

        /// <summary>
        /// Voucher number text goes in DiscAsString and BillValue in Net. The blank row is always
        /// appended, even when there is no data.
        /// </summary>
        public void FillingDataForDeletedVoucher(XElement dataXele, List<DayEndClosingReportDataForHotel> filterLsit)
        {
            if (dataXele != null && dataXele.HasElements)
            {
                foreach (XElement xe in dataXele.Elements())
                {
                    DayEndClosingReportDataForHotel data = new DayEndClosingReportDataForHotel();
                    if (xe.Attribute("VoucherNo") != null)
                        data.DiscAsString = xe.Attribute("VoucherNo").Value;
                    if (xe.Attribute("BillValue") != null)
                        data.Net = Convert.ToDecimal(xe.Attribute("BillValue").Value);
                    data.NetAsString = lh.ApplyCurrencyConverter(data.Net.ToString("0.00"));
                    filterLsit.Add(data);
                }
            }
            filterLsit.Add(new DayEndClosingReportDataForHotel());
        }

        /// <summary>
        /// Currency name goes in GrossAsString, Count text in DiscAsString and Amount in Net. As in
        /// the two sections above, the blank row is added even without data.
        /// </summary>
        public void FillingDataForCurrency(XElement dataXele, List<DayEndClosingReportDataForHotel> filterLsit)
        {
            if (dataXele != null && dataXele.HasElements)
            {
                foreach (XElement xe in dataXele.Elements())
                {
                    DayEndClosingReportDataForHotel data = new DayEndClosingReportDataForHotel();
                    if (xe.Attribute("Currency") != null)
                        data.GrossAsString = xe.Attribute("Currency").Value;
                    if (xe.Attribute("Count") != null)
                        data.DiscAsString = xe.Attribute("Count").Value;
                    if (xe.Attribute("Amount") != null)
                        data.Net = Convert.ToDecimal(xe.Attribute("Amount").Value);
                    data.NetAsString = lh.ApplyCurrencyConverter(data.Net.ToString("0.00"));
                    filterLsit.Add(data);
                }
            }
            filterLsit.Add(new DayEndClosingReportDataForHotel());
        }
    }
    
}
