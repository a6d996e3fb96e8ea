/*
 * Turns XML ledger rows into LedgerReportData rows for customer and supplier balance reports, with
 * optional aging buckets, and totals a finished list into one summary row. The public row builders
 * are separate entry points: each walks the child elements of an XElement, or a list of elements,
 * reads attributes such as Party, Date, Debit, Credit and Balance, and returns one row per
 * element, per party or per account. Where formula columns are filled, that happens last, through
 * VoucherDataHelper.AssignFormulaValues, so the row already carries every other field.
 * _summaryData is shared state: GetFinalList reads its AsAtDate and HAge1 to HAge5, so those must
 * be set before that call, and UpdateSummaryData overwrites its totals.
 */
using TalleTor.Constants;
using TalleTor.Helpers;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using System.Collections.Generic;
using System;

namespace PrivoLia.ReportsModel
{
    /// <summary>
    /// Every builder creates new row objects on each call; only _summaryData is changed across
    /// calls.
    /// </summary>
    public class CustomerBalancesReportViewModel
    {
        public List<LedgerReportData> _reportDataSource;
        /// <summary>
        /// Aging inputs for GetFinalList (AsAtDate, HAge1 to HAge5) and the totals written by
        /// UpdateSummaryData live on this one object, so aging bounds must be set on this instance
        /// before GetFinalList runs.
        /// </summary>
        public LedgerReportData _summaryData;
        /// <summary>
        /// Built in the constructor with _summaryData as its only entry, giving a one-row list form
        /// of the summary.
        /// </summary>
        public List<LedgerReportData> _summaryDataSource;
        private VoucherDataHelper voucherDataHelper;
        /// <summary>
        /// Resolves master records: lookups by name in GetReportData and account type lookups in
        /// the trail version methods.
        /// </summary>
        private ListHelper lh = new ListHelper();
        /// <summary>
        /// Used only by GetFinalList, to fetch the rows of one party.
        /// </summary>
        private TrailVersionHelper tvh;

        public CustomerBalancesReportViewModel()
        {
            tvh = new TrailVersionHelper();
            _reportDataSource = new List<LedgerReportData>();
            _summaryData = new LedgerReportData();
            _summaryDataSource = new List<LedgerReportData>();
            _summaryDataSource.Add(_summaryData);
            voucherDataHelper = new VoucherDataHelper();
        }

        /// <summary>
        /// Returns each distinct Party value among the direct children of dataXEle. Every child
        /// must carry a Party attribute, otherwise reading Value throws NullReferenceException.
        /// </summary>
        private List<string> GetDistinctCustomersList(XElement dataXEle)
        {
            List<string> customers = new List<string>();
            // Distinct compares ordinally and case-sensitively, so names differing only in case
            // count as separate customers.
            customers = dataXEle.Elements().Select(x => x.Attribute("Party").Value).Distinct().ToList();
            return customers;
        }

        /// <summary>
        /// Builds one aging row per customer from rows that carry a Balance attribute. For each
        /// distinct party it sums the four amount columns, takes Bal from the last row, copies
        /// contact fields from the first row, then splits Bal into Age1 to Age6 using windows that
        /// end at _summaryData.AsAtDate and reach back HAge1 to HAge5 days. A party whose row
        /// lookup is null or empty gets no output row.
        /// </summary>
        public List<LedgerReportData> GetFinalList(XElement dataXEle)
        {
            List<LedgerReportData> finalList = new List<LedgerReportData>();
            List<string> customersList = GetDistinctCustomersList(dataXEle);
            foreach (string customerName in customersList)
            {
                List<XElement> xeleList = tvh.GetXElementListByGivenXElement(dataXEle, "Party", customerName);
                if (xeleList != null && xeleList.Count > 0)
                {
                    LedgerReportData data = new LedgerReportData();
                    data.ContraAccount = xeleList[0].Attribute("Party").Value;
                    // Debit, DebitInCC, Credit and CreditInCC are all summed over every row of
                    // the party.
                    data.Debit = xeleList.Sum(x => Convert.ToDecimal(x.Attribute("Debit").Value));
                    data.Credit = xeleList.Sum(x => Convert.ToDecimal(x.Attribute("Credit").Value));
                    // Bal is the Balance attribute of the last row in list order, not Debit minus
                    // Credit, so the order of the rows returned for the party decides which
                    // balance is reported.
                    data.Bal = Convert.ToDecimal(xeleList[xeleList.Count - 1].Attribute("Balance").Value);

                    data.DebitInCC = xeleList.Sum(x => Convert.ToDecimal(x.Attribute("DebitInCC").Value));
                    data.CreditInCC = xeleList.Sum(x => Convert.ToDecimal(x.Attribute("CreditInCC").Value));
                    // BalInCC, unlike Bal, is derived from the summed currency columns rather than
                    // read from a row.
                    data.BalInCC = data.DebitInCC - data.CreditInCC;

                    // Optional descriptive attributes are read from the first row only; a missing
                    // attribute leaves the property at whatever a new LedgerReportData holds.
                    if (xeleList[0].Attribute("MstGroup") != null)
                    {
                        data.MstGroup = xeleList[0].Attribute("MstGroup").Value;
                    }
                    if (xeleList[0].Attribute("Code") != null)
                    {
                        data.Code = xeleList[0].Attribute("Code").Value;
                    }
                    if (xeleList[0].Attribute("Description") != null)
                    {
                        data.Description = xeleList[0].Attribute("Description").Value;
                    }
                    if (xeleList[0].Attribute("MobileNo") != null)
                    {
                        data.MobileNo = xeleList[0].Attribute("MobileNo").Value;
                    }
                    if (xeleList[0].Attribute("Address1") != null)
                    {
                        data.Address1 = xeleList[0].Attribute("Address1").Value;
                    }
                    if (xeleList[0].Attribute("Address2") != null)
                    {
                        data.Address2 = xeleList[0].Attribute("Address2").Value;
                    }
                    if (xeleList[0].Attribute("Address3") != null)
                    {
                        data.Address3 = xeleList[0].Attribute("Address3").Value;
                    }
                    if (xeleList[0].Attribute("City") != null)
                    {
                        data.City = xeleList[0].Attribute("City").Value;
                    }
                    if (xeleList[0].Attribute("Email") != null)
                    {
                        data.Email = xeleList[0].Attribute("Email").Value;
                    }
                    if (xeleList[0].Attribute("PreExecutive") != null)
                    {
                        data.PreExecutive = xeleList[0].Attribute("PreExecutive").Value;
                    }


                    // list1 shrinks as buckets are filled: each call hands back the rows it did
                    // not use, so a row counts toward at most one of Age1 to Age5.
                    List<XElement> list1 = xeleList;
                    // Each enabled bucket looks at rows dated after AsAtDate minus HAgeN days and
                    // on or before AsAtDate, minus rows already taken. With HAge1 = 30 and HAge2 =
                    // 60, Age1 covers rows 0 to 29 days before AsAtDate and Age2 rows 30 to 59
                    // days before. A bucket whose HAge is zero or negative is skipped and keeps
                    // the value a new LedgerReportData holds.
                    if (_summaryData.HAge1 > 0)
                    {
                        // This is the exclusive lower bound of the window; toDate is the same
                        // value, and AsAtDate is passed as the upper bound.
                        DateTime fromDate = _summaryData.AsAtDate.AddDays(-_summaryData.HAge1);
                        DateTime toDate = fromDate;
                        // list1 is read as the input before the out parameter overwrites it with
                        // the leftover rows.
                        data.Age1 = GetAgingBalanceValue(list1, _summaryData.AsAtDate, toDate, out list1);
                    }
                    if (_summaryData.HAge2 > 0)
                    {
                        DateTime fromDate = _summaryData.AsAtDate.AddDays(-_summaryData.HAge2);
                        DateTime toDate = fromDate;
                        data.Age2 = GetAgingBalanceValue(list1, _summaryData.AsAtDate, toDate, out list1);
                    }
                    if (_summaryData.HAge3 > 0)
                    {
                        DateTime fromDate = _summaryData.AsAtDate.AddDays(-_summaryData.HAge3);
                        DateTime toDate = fromDate;
                        data.Age3 = GetAgingBalanceValue(list1, _summaryData.AsAtDate, toDate, out list1);
                    }
                    if (_summaryData.HAge4 > 0)
                    {
                        DateTime fromDate = _summaryData.AsAtDate.AddDays(-_summaryData.HAge4);
                        DateTime toDate = fromDate;
                        data.Age4 = GetAgingBalanceValue(list1, _summaryData.AsAtDate, toDate, out list1);
                    }
                    if (_summaryData.HAge5 > 0)
                    {
                        DateTime fromDate = _summaryData.AsAtDate.AddDays(-_summaryData.HAge5);
                        DateTime toDate = fromDate;
                        data.Age5 = GetAgingBalanceValue(list1, _summaryData.AsAtDate, toDate, out list1);
                    }

                    // Age6 takes whatever the first five buckets did not account for: Bal 500 with
                    // Age1 200, Age2 100 and the rest 0 gives Age6 200.
                    data.Age6 = data.Bal - (data.Age1 + data.Age2 + data.Age3 + data.Age4 + data.Age5);

                    finalList.Add(data);

                }
            }
            return finalList;
        }

        /// <summary>
        /// Picks the rows of list1 inside the window (toDate, fromDate], returns the Balance
        /// attribute of the last one, and hands back through xeleList the rows left over. With no
        /// rows in the window the balance is 0 and list1 comes back unchanged.
        /// </summary>
        private decimal GetAgingBalanceValue(List<XElement> list1, DateTime fromDate, DateTime toDate, out List<XElement> xeleList)
        {
            decimal balance = 0;
            // Both bounds are reduced to yyyy-MM-dd text and parsed again, which drops any time of
            // day, so the comparison runs against midnight of each day.
            List<XElement> list2 = GetXElementListWithDateValidation(list1, fromDate.ToString("yyyy-MM-dd"), toDate.ToString("yyyy-MM-dd"));
            if (list2 != null && list2.Count > 0)
            {
                // The bucket value is a single row's Balance, not a sum over the window.
                balance = Convert.ToDecimal(list2[list2.Count - 1].Attribute("Balance").Value);
                // XElement compares by reference, so Except removes exactly the elements matched
                // here; it also collapses any element repeated in the leftover list.
                xeleList = list1.Except(list2).ToList();
            }
            else
            {
                xeleList = list1;
            }
            return balance;
        }

        /// <summary>
        /// Returns the rows whose Date lies after toDate and on or before fromDate, so fromDate is
        /// the later bound. Every row needs a Date attribute that Convert.ToDateTime can parse with
        /// the current culture, or the call throws.
        /// </summary>
        public List<XElement> GetXElementListWithDateValidation(List<XElement> xeleList, string fromDate, string toDate)
        {
            List<XElement> resultList = new List<XElement>();
            // The bounds are parsed again for each row and each row's Date twice; an empty
            // xeleList yields an empty result.
            resultList = xeleList.Where(x => Convert.ToDateTime(x.Attribute("Date").Value) <= Convert.ToDateTime(fromDate) && Convert.ToDateTime(x.Attribute("Date").Value) > Convert.ToDateTime(toDate)).ToList();
            return resultList;
        }

        /// <summary>
        /// One row per child element of reportDataXEle, in document order, each built by the
        /// two-argument GetBalancesAllData.
        /// </summary>
        public List<LedgerReportData> GetBalancesAllReportDataList(XElement reportDataXEle, XElement formulaXEle)
        {
            List<LedgerReportData> resultDataList = new List<LedgerReportData>();
            foreach (XElement xele in reportDataXEle.Elements())
            {
                LedgerReportData data = GetBalancesAllData(xele, formulaXEle);
                resultDataList.Add(data);
            }
            return resultDataList;
        }

        /// <summary>
        /// Maps each child element onto a LedgerReportData by property name, applies the formula
        /// columns, and numbers rows from 1.
        /// </summary>
        public List<LedgerReportData> GetReportDataList(XElement dataXEle, XElement formulaXEle)
        {
            List<LedgerReportData> resDataList = new List<LedgerReportData>();
            int rowIndex = 0;
            foreach (XElement dataXele in dataXEle.Elements())
            {
                LedgerReportData resData = GetReportData(dataXele);
                // Formulas run after GetReportData, so the row passed to them already holds every
                // mapped attribute.
                resData = GetFormulaXeleData(resData, formulaXEle);

                // Incremented before assignment, so the first row gets RNo 1.
                rowIndex = rowIndex + 1;
                resData.RNo = rowIndex;

                resDataList.Add(resData);
            }
            return resDataList;
        }

        /// <summary>
        /// For each formula element, writes the string from AssignFormulaValues into the property
        /// named by ColumnName. That property must exist on LedgerReportData and accept a string;
        /// otherwise GetProperty returns null or SetValue throws. Formulas run in document order on
        /// the same object, so a later formula receives a row that already holds earlier results. A
        /// null formulaXEle leaves data unchanged.
        /// </summary>
        private LedgerReportData GetFormulaXeleData(LedgerReportData data, XElement formulaXEle)
        {
            if (formulaXEle != null)
            {
                foreach (XElement formula in formulaXEle.Elements())
                {
                    // Every formula element must carry a ColumnName attribute, or reading Value
                    // throws.
                    string formulaColumnName = formula.Attribute("ColumnName").Value;
                    string result = voucherDataHelper.AssignFormulaValues(formula, data, formulaColumnName);
                    data.GetType().GetProperty(formulaColumnName).SetValue(data, result, null);
                }
            }
            return data;
        }

        /// <summary>
        /// Copies attributes onto same-named public properties of a new LedgerReportData. Absent or
        /// empty attributes are skipped, leaving the property at its initial value, and the
        /// property's type name picks the conversion.
        /// </summary>
        public LedgerReportData GetReportData(XElement xele)
        {
            LedgerReportData data = new LedgerReportData();
            PropertyInfo[] propInfo = data.GetType().GetProperties();
            foreach (PropertyInfo pInfo in propInfo)
            {
                if (xele.Attribute(pInfo.Name) != null)
                {
                    if (!string.IsNullOrEmpty(xele.Attribute(pInfo.Name).Value))
                    {
                        // Only the simple type name is checked, so nullable properties, whose type
                        // name is Nullable`1, fall through and are not set, as do properties of
                        // any type not listed below.
                        string tag = pInfo.PropertyType.Name.ToString();
                        if (tag.Equals("Decimal"))
                        {
                            // Convert.ToDecimal and Convert.ToInt32 parse with the current culture
                            // and throw on text they cannot read.
                            data.GetType().GetProperty(pInfo.Name).SetValue(data, Convert.ToDecimal(xele.Attribute(pInfo.Name).Value), null);
                        }
                        else if (tag.Equals("Int32"))
                        {
                            data.GetType().GetProperty(pInfo.Name).SetValue(data, Convert.ToInt32(xele.Attribute(pInfo.Name).Value), null);
                        }
                        else if (tag.Equals("CommonMstData"))
                        {
                            // The three master-data types are resolved by name through lh rather
                            // than parsed; whatever the lookup returns for the name is what gets
                            // stored.
                            data.GetType().GetProperty(pInfo.Name).SetValue(data, lh.GetCommonMstDataByMstName(xele.Attribute(pInfo.Name).Value), null);
                        }
                        else if (tag.Equals("PartyMstData"))
                        {
                            data.GetType().GetProperty(pInfo.Name).SetValue(data, lh.GetPartyMstDataByPartyName(xele.Attribute(pInfo.Name).Value), null);
                        }
                        else if (tag.Equals("ItemMstData"))
                        {
                            data.GetType().GetProperty(pInfo.Name).SetValue(data, lh.GetItemMstDataByItemName(xele.Attribute(pInfo.Name).Value), null);
                        }
                        else
                        {
                            if (tag.Equals("String"))
                            {
                                data.GetType().GetProperty(pInfo.Name).SetValue(data, xele.Attribute(pInfo.Name).Value, null);
                            }
                        }
                    }
                }
            }

            return data;
        }

        /// <summary>
        /// Builds a customer balance row from one pre-aggregated element. The ContraAccount, Debit
        /// and Credit attributes are required, and Bal is Debit minus Credit, so Debit 300 and
        /// Credit 120 give Bal 180.
        /// </summary>
        private LedgerReportData GetBalancesAllData(XElement xele, XElement formulaXEle)
        {
            LedgerReportData data = new LedgerReportData();
            data.ContraAccount = xele.Attribute("ContraAccount").Value;
            data.Debit = Convert.ToDecimal(xele.Attribute("Debit").Value);
            data.Credit = Convert.ToDecimal(xele.Attribute("Credit").Value);
            if (xele.Attribute("MobileNo") != null)
            {
                // MobileNo goes to PartyMobileNo here, whereas GetFinalList and the dated overload
                // put it in MobileNo.
                data.PartyMobileNo = xele.Attribute("MobileNo").Value;
            }
            data.Bal = Convert.ToDecimal(data.Debit - data.Credit);
            if (xele.Attribute("MstGroup") != null)
            {
                data.MstGroup = xele.Attribute("MstGroup").Value;
            }
            if (xele.Attribute("Code") != null)
            {
                data.Code = xele.Attribute("Code").Value;
            }
            if (xele.Attribute("Description") != null)
            {
                data.Description = xele.Attribute("Description").Value;
            }
            // Formulas are evaluated last, so AssignFormulaValues receives a row with Bal and the
            // descriptive fields already set; only the ColumnName values Formula1, Formula2 and
            // Formula3 are handled and any other name is ignored.
            if (formulaXEle != null)
            {
                foreach (XElement formula in formulaXEle.Elements())
                {
                    string formulaColumnName = formula.Attribute("ColumnName").Value;
                    if (formulaColumnName == "Formula1")
                    {
                        data.Formula1 = voucherDataHelper.AssignFormulaValues(formula, data, formulaColumnName);
                    }
                    else if (formulaColumnName == "Formula2")
                    {
                        data.Formula2 = voucherDataHelper.AssignFormulaValues(formula, data, formulaColumnName);
                    }
                    else if (formulaColumnName == "Formula3")
                    {
                        data.Formula3 = voucherDataHelper.AssignFormulaValues(formula, data, formulaColumnName);
                    }
                }
            }
            return data;
        }

        /// <summary>
        /// Ages balances per party over the Data children of reportDataXEle, with age1 to age5 as
        /// day offsets back from dt.
        /// </summary>
        public List<LedgerReportData> GetBalancesAllReportDataList(XElement reportDataXEle, XElement formulaXEle, int age1, int age2, int age3, int age4, int age5, DateTime dt)
        {
            List<LedgerReportData> resultDataList = new List<LedgerReportData>();
            // Only children named Data count; other children are ignored.
            List<XElement> xlist = reportDataXEle.Elements("Data").ToList();
            resultDataList = GetBalancesAllData(reportDataXEle, xlist, formulaXEle, age1, age2, age3, age4, age5, dt);
            return resultDataList;
        }

        private List<LedgerReportData> GetBalancesAllData(XElement xele, List<XElement> xlist, XElement formulaXEle, int age1, int age2, int age3, int age4, int age5, DateTime dt)
        {
            List<LedgerReportData> finalDataList = new List<LedgerReportData>();

            // Elements without a Party attribute add no party; each distinct name yields one
            // output row.
            List<string> partyList = xlist.Attributes("Party").Select(x => x.Value).Distinct().ToList();

            foreach (string party in partyList)
            {
                LedgerReportData pdata = GetBalanceData(xele, xlist, formulaXEle, party, age1, age2, age3, age4, age5, dt);
                finalDataList.Add(pdata);
            }

            return finalDataList;
        }

        /// <summary>
        /// Computes one party's totals and six aging buckets, each summing only rows whose Party
        /// equals str. With 0 &lt; age1 &lt; age2 &lt; age3 &lt; age4 &lt; age5 the six windows
        /// split every row dated on or before dt, so Bal minus the sum of Age1 to Age6 is the net
        /// of the party's rows dated after dt.
        /// </summary>
        private LedgerReportData GetBalanceData(XElement xele, List<XElement> xlist, XElement formulaXEle, string str, int age1, int age2, int age3, int age4, int age5, DateTime dt)
        {
            LedgerReportData data = new LedgerReportData();

            data.ContraAccount = str;

            List<XElement> xlistp = xlist.Where(x => x.Attribute("Party").Value.Equals(str)).ToList();
            if (xlistp != null && xlistp.Count > 0)
            {
                // Contact data comes from the party's first row only.
                if (xlistp[0].Attribute("MobileNo") != null)
                {
                    data.PartyMobileNo = xlistp[0].Attribute("MobileNo").Value;
                }
            }

            // dt1 to dt5 are the bucket boundaries; with age1 = 30, dt1 falls 30 days before dt.
            DateTime dt1 = dt.AddDays(-age1);
            DateTime dt2 = dt.AddDays(-age2);
            DateTime dt3 = dt.AddDays(-age3);
            DateTime dt4 = dt.AddDays(-age4);
            DateTime dt5 = dt.AddDays(-age5);

            // Totals are summed as double, turned into text and parsed back as decimal further
            // down, so amounts pass through double precision before reaching data.
            string debit = (xlist.Where(x => x.Attribute("Party").Value.Equals(str)).ToList()).Sum(y => Convert.ToDouble(y.Attribute("Debit").Value)).ToString();
            string credit = (xlist.Where(x => x.Attribute("Party").Value.Equals(str)).ToList()).Sum(y => Convert.ToDouble(y.Attribute("Credit").Value)).ToString();

            // With age1 = 30 and age2 = 60, a row dated 45 days before dt is not after dt1, so it
            // misses xlist1, but it is on or before dt1 and after dt2, so it lands in xlist2.
            // Dates keep their time of day here, unlike GetFinalList, and the bucket lists span
            // all parties until narrowed to str below.
            List<XElement> xlist1 = xlist.Where(x => Convert.ToDateTime(x.Attribute("Date").Value) <= dt && Convert.ToDateTime(x.Attribute("Date").Value) > dt1).ToList();
            List<XElement> xlist2 = xlist.Where(x => Convert.ToDateTime(x.Attribute("Date").Value) <= dt1 && Convert.ToDateTime(x.Attribute("Date").Value) > dt2).ToList();
            List<XElement> xlist3 = xlist.Where(x => Convert.ToDateTime(x.Attribute("Date").Value) <= dt2 && Convert.ToDateTime(x.Attribute("Date").Value) > dt3).ToList();
            List<XElement> xlist4 = xlist.Where(x => Convert.ToDateTime(x.Attribute("Date").Value) <= dt3 && Convert.ToDateTime(x.Attribute("Date").Value) > dt4).ToList();
            List<XElement> xlist5 = xlist.Where(x => Convert.ToDateTime(x.Attribute("Date").Value) <= dt4 && Convert.ToDateTime(x.Attribute("Date").Value) > dt5).ToList();
            // The last bucket has no lower bound and takes every row on or before dt5.
            List<XElement> xlist6 = xlist.Where(x => Convert.ToDateTime(x.Attribute("Date").Value) <= dt5).ToList();

            string deb1 = (xlist1.Where(x => x.Attribute("Party").Value.Equals(str)).ToList()).Sum(y => Convert.ToDouble(y.Attribute("Debit").Value)).ToString();
            string cre1 = (xlist1.Where(x => x.Attribute("Party").Value.Equals(str)).ToList()).Sum(y => Convert.ToDouble(y.Attribute("Credit").Value)).ToString();

            string deb2 = (xlist2.Where(x => x.Attribute("Party").Value.Equals(str)).ToList()).Sum(y => Convert.ToDouble(y.Attribute("Debit").Value)).ToString();
            string cre2 = (xlist2.Where(x => x.Attribute("Party").Value.Equals(str)).ToList()).Sum(y => Convert.ToDouble(y.Attribute("Credit").Value)).ToString();

            string deb3 = (xlist3.Where(x => x.Attribute("Party").Value.Equals(str)).ToList()).Sum(y => Convert.ToDouble(y.Attribute("Debit").Value)).ToString();
            string cre3 = (xlist3.Where(x => x.Attribute("Party").Value.Equals(str)).ToList()).Sum(y => Convert.ToDouble(y.Attribute("Credit").Value)).ToString();

            string deb4 = (xlist4.Where(x => x.Attribute("Party").Value.Equals(str)).ToList()).Sum(y => Convert.ToDouble(y.Attribute("Debit").Value)).ToString();
            string cre4 = (xlist4.Where(x => x.Attribute("Party").Value.Equals(str)).ToList()).Sum(y => Convert.ToDouble(y.Attribute("Credit").Value)).ToString();

            string deb5 = (xlist5.Where(x => x.Attribute("Party").Value.Equals(str)).ToList()).Sum(y => Convert.ToDouble(y.Attribute("Debit").Value)).ToString();
            string cre5 = (xlist5.Where(x => x.Attribute("Party").Value.Equals(str)).ToList()).Sum(y => Convert.ToDouble(y.Attribute("Credit").Value)).ToString();

            string deb6 = (xlist6.Where(x => x.Attribute("Party").Value.Equals(str)).ToList()).Sum(y => Convert.ToDouble(y.Attribute("Debit").Value)).ToString();
            string cre6 = (xlist6.Where(x => x.Attribute("Party").Value.Equals(str)).ToList()).Sum(y => Convert.ToDouble(y.Attribute("Credit").Value)).ToString();

            data.Debit = Convert.ToDecimal(debit);
            data.Credit = Convert.ToDecimal(credit);
            data.Bal = Convert.ToDecimal(data.Debit - data.Credit);
            // Each Age value is that window's Debit minus Credit for the party, so a bucket goes
            // negative when credits outweigh debits.
            data.Age1 = Convert.ToDecimal(deb1) - Convert.ToDecimal(cre1);
            data.Age2 = Convert.ToDecimal(deb2) - Convert.ToDecimal(cre2);
            data.Age3 = Convert.ToDecimal(deb3) - Convert.ToDecimal(cre3);
            data.Age4 = Convert.ToDecimal(deb4) - Convert.ToDecimal(cre4);
            data.Age5 = Convert.ToDecimal(deb5) - Convert.ToDecimal(cre5);
            data.Age6 = Convert.ToDecimal(deb6) - Convert.ToDecimal(cre6);

            // Formula columns again come last, after Bal and Age1 to Age6 are set.
            if (formulaXEle != null)
            {
                foreach (XElement formula in formulaXEle.Elements())
                {
                    string formulaColumnName = formula.Attribute("ColumnName").Value;
                    if (formulaColumnName == "Formula1")
                    {
                        data.Formula1 = voucherDataHelper.AssignFormulaValues(formula, data, formulaColumnName);
                    }
                    else if (formulaColumnName == "Formula2")
                    {
                        data.Formula2 = voucherDataHelper.AssignFormulaValues(formula, data, formulaColumnName);
                    }
                    else if (formulaColumnName == "Formula3")
                    {
                        data.Formula3 = voucherDataHelper.AssignFormulaValues(formula, data, formulaColumnName);
                    }
                }
            }
            return data;
        }

        /// <summary>
        /// Supplier counterpart of the two-argument GetBalancesAllReportDataList, with one row per
        /// child element.
        /// </summary>
        public List<LedgerReportData> GetBalancesAllSupplierReportDataList(XElement reportDataXEle, XElement formulaXEle)
        {
            List<LedgerReportData> resultDataList = new List<LedgerReportData>();
            foreach (XElement xele in reportDataXEle.Elements())
            {
                LedgerReportData data = GetBalancesAllSupplierData(xele, formulaXEle);
                resultDataList.Add(data);
            }
            return resultDataList;
        }

        /// <summary>
        /// Same layout as the customer row builder, but the name comes from Party and the balance
        /// sign is reversed.
        /// </summary>
        private LedgerReportData GetBalancesAllSupplierData(XElement xele, XElement formulaXEle)
        {
            LedgerReportData data = new LedgerReportData();
            data.ContraAccount = xele.Attribute("Party").Value;
            data.Debit = Convert.ToDecimal(xele.Attribute("Debit").Value);
            data.Credit = Convert.ToDecimal(xele.Attribute("Credit").Value);
            // Credit minus Debit: Debit 100 and Credit 250 give Bal 150, and a supplier with more
            // debits than credits shows a negative balance.
            data.Bal = Convert.ToDecimal(data.Credit - data.Debit);
            if (xele.Attribute("MstGroup") != null)
            {
                data.MstGroup = xele.Attribute("MstGroup").Value;
            }
            if (xele.Attribute("Code") != null)
            {
                data.Code = xele.Attribute("Code").Value;
            }
            if (xele.Attribute("Description") != null)
            {
                data.Description = xele.Attribute("Description").Value;
            }
            if (formulaXEle != null)
            {
                foreach (XElement formula in formulaXEle.Elements())
                {
                    string formulaColumnName = formula.Attribute("ColumnName").Value;
                    if (formulaColumnName == "Formula1")
                    {
                        data.Formula1 = voucherDataHelper.AssignFormulaValues(formula, data, formulaColumnName);
                    }
                    else if (formulaColumnName == "Formula2")
                    {
                        data.Formula2 = voucherDataHelper.AssignFormulaValues(formula, data, formulaColumnName);
                    }
                    else if (formulaColumnName == "Formula3")
                    {
                        data.Formula3 = voucherDataHelper.AssignFormulaValues(formula, data, formulaColumnName);
                    }
                }
            }
            return data;
        }

        /// <summary>
        /// Builds customer balance rows from balance elements keyed by AccountId. Each id is
        /// handled once, at its first element; its Debit and Credit are summed over every element
        /// with that id anywhere in balancesXEle, and the output keeps first-appearance order.
        /// Every element needs an AccountId attribute that parses as a long.
        /// </summary>
        public List<LedgerReportData> GetBalancesAllReportDataListTrailVersion(List<XElement> balancesXEle)
        {
            List<long> accountIdList = new List<long>();
            // Seeding the seen list with -10 makes elements with AccountId -10 be skipped
            // entirely.
            accountIdList.Add(-10);
            List<LedgerReportData> resultDataList = new List<LedgerReportData>();
            foreach (XElement xele in balancesXEle)
            {
                long accountId = Convert.ToInt64(xele.Attribute("AccountId").Value);
                if (!accountIdList.Contains(accountId))
                {
                    // One master lookup per distinct account; if GetPartyMstData returns null,
                    // reading BaseData throws.
                    int accountTypeId = lh.GetPartyMstData(accountId).BaseData.TypeId;
                    // Only accounts with type id 1003 become rows here; the supplier method keeps
                    // 1004 instead.
                    if (accountTypeId == 1003)
                    {
                        // Rescans the whole list for this id, so the work grows with the number of
                        // accounts times the number of elements.
                        List<XElement> xlist = balancesXEle.Where(x => Convert.ToInt64(x.Attribute("AccountId").Value).Equals(accountId)).ToList();
                        decimal debit = Convert.ToDecimal(xlist.Sum(x => Convert.ToDecimal(x.Attribute("Debit").Value)));
                        decimal credit = Convert.ToDecimal(xlist.Sum(x => Convert.ToDecimal(x.Attribute("Credit").Value)));
                        LedgerReportData data = GetBalancesAllDataTrailVersion(xele, debit, credit);
                        resultDataList.Add(data);
                    }
                    // The id is recorded even when the type does not match, so each account is
                    // looked up only once.
                    accountIdList.Add(accountId);
                }

            }
            return resultDataList;
        }

        /// <summary>
        /// ContraAccount holds the AccountId text, not a party name, and is left unset if the
        /// attribute is missing.
        /// </summary>
        private LedgerReportData GetBalancesAllDataTrailVersion(XElement xele, decimal debit, decimal credit)
        {
            LedgerReportData data = new LedgerReportData();
            if (xele.Attribute("AccountId") != null)
            {
                data.ContraAccount = xele.Attribute("AccountId").Value;
            }
            data.Debit = debit;
            data.Credit = credit;
            // This customer variant uses Debit minus Credit, the same sign as
            // GetBalancesAllData.
            data.Bal = debit - credit;
            return data;
        }

        /// <summary>
        /// Same pass as the customer trail version, keeping only accounts with type id 1004 and
        /// giving the balance the supplier sign.
        /// </summary>
        public List<LedgerReportData> GetBalancesAllSupplierReportDataListTrailVersion(List<XElement> balancesXEle)
        {
            List<long> accountIdList = new List<long>();
            accountIdList.Add(-10);
            List<LedgerReportData> resultDataList = new List<LedgerReportData>();
            foreach (XElement xele in balancesXEle)
            {
                long accountId = Convert.ToInt64(xele.Attribute("AccountId").Value);
                if (!accountIdList.Contains(accountId))
                {
                    int accountTypeId = lh.GetPartyMstData(accountId).BaseData.TypeId;
                    if (accountTypeId == 1004)
                    {
                        List<XElement> xlist = balancesXEle.Where(x => Convert.ToInt64(x.Attribute("AccountId").Value).Equals(accountId)).ToList();
                        decimal debit = Convert.ToDecimal(xlist.Sum(x => Convert.ToDecimal(x.Attribute("Debit").Value)));
                        decimal credit = Convert.ToDecimal(xlist.Sum(x => Convert.ToDecimal(x.Attribute("Credit").Value)));
                        LedgerReportData data = GetSupplierBalancesAllDataTrailVersion(xele, debit, credit);
                        resultDataList.Add(data);
                    }
                    accountIdList.Add(accountId);
                }
            }
            return resultDataList;
        }

        private LedgerReportData GetSupplierBalancesAllDataTrailVersion(XElement xele, decimal debit, decimal credit)
        {
            LedgerReportData data = new LedgerReportData();
            if (xele.Attribute("AccountId") != null)
            {
                data.ContraAccount = xele.Attribute("AccountId").Value;
            }
            data.Debit = debit;
            data.Credit = credit;
            // Debit 40 and Credit 100 give Bal 60.
            data.Bal = credit - debit;
            return data;
        }

        /// <summary>
        /// Totals a finished row list into _summaryData. Debit, Credit, Bal and Age1 to Age6 are
        /// plain sums; DebitInCC, CreditInCC and BalInCC are left as they were, unlike the
        /// three-argument overload. An empty list sets each of these totals to 0.
        /// </summary>
        public void UpdateSummaryData(List<LedgerReportData> list, XElement formulaXEle)
        {

            _summaryData.Debit = list.Sum(x => x.Debit);
            _summaryData.Credit = list.Sum(x => x.Credit);
            _summaryData.Bal = list.Sum(x => x.Bal);
            _summaryData.Age1 = list.Sum(x => x.Age1);
            _summaryData.Age2 = list.Sum(x => x.Age2);
            _summaryData.Age3 = list.Sum(x => x.Age3);
            _summaryData.Age4 = list.Sum(x => x.Age4);
            _summaryData.Age5 = list.Sum(x => x.Age5);
            _summaryData.Age6 = list.Sum(x => x.Age6);

            if (formulaXEle != null)
            {
                foreach (XElement formula in formulaXEle.Elements())
                {
                    string formulaColumnName = formula.Attribute("ColumnName").Value;
                    string formulaColumnType = formula.Attribute("ColumnType").Value;

                    // Only Amount and Qty formula columns are totalled; other column types leave
                    // the summary formula untouched. Each row's formula text is parsed with
                    // Convert.ToDecimal, where a null string counts as 0 but empty or non-numeric
                    // text throws FormatException.
                    if (formulaColumnType.Equals("Amount") || formulaColumnType.Equals("Qty"))
                    {

                        string numericString = String.Empty;
                        if (formulaColumnType.Equals("Amount"))
                        {
                            // The format string follows the session's decimal-place settings:
                            // amount places for Amount, quantity places for Qty.
                            numericString = new VoucherDataHelper().GetUserPreferedNumericFormatString(LoginUserSession._amountDecimalPlaces);
                        }
                        if (formulaColumnType.Equals("Qty"))
                        {
                            numericString = new VoucherDataHelper().GetUserPreferedNumericFormatString(LoginUserSession._qtyDecimalPlaces);
                        }

                        if (formulaColumnName == "Formula1")
                        {
                            _summaryData.Formula1 = list.Sum(x => Convert.ToDecimal(x.Formula1)).ToString(numericString);
                        }
                        else if (formulaColumnName == "Formula2")
                        {
                            _summaryData.Formula2 = list.Sum(x => Convert.ToDecimal(x.Formula2)).ToString(numericString);
                        }
                        else if (formulaColumnName == "Formula3")
                        {
                            _summaryData.Formula3 = list.Sum(x => Convert.ToDecimal(x.Formula3)).ToString(numericString);
                        }
                    }

                }
            }

        }


        /// <summary>
        /// Totals a row list into _summaryData, first for each body field marked Total 1 and then
        /// for the fixed amount, currency and aging columns. The fixed sums run second, so for
        /// those properties they decide the final value even when a body field binds to the same
        /// name.
        /// </summary>
        public void UpdateSummaryData(List<LedgerReportData> list, XElement bodyXEle, XElement formulaXEle)
        {
            if (bodyXEle != null)
            {
                // Walks the grandchildren of bodyXEle, one level below its direct children.
                foreach (XElement field in bodyXEle.Elements().Elements())
                {
                    if (field.Attribute("Total") != null)
                    {
                        // Total must parse as an int; only the value 1 marks a field for
                        // totalling.
                        int total = Convert.ToInt32(field.Attribute("Total").Value);
                        if (total == 1)
                        {
                            if (field.Attribute("Binding") != null)
                            {
                                string fieldBinding = field.Attribute("Binding").Value;
                                // Binding names a property read from every row and written on the
                                // summary; each row value must convert to decimal and the summary
                                // property must accept a decimal, or reflection throws.
                                _summaryData.GetType().GetProperty(fieldBinding).SetValue(_summaryData, list.Sum(x => Convert.ToDecimal(x.GetType().GetProperty(fieldBinding).GetValue(x, null))), null);
                            }
                        }
                    }
                }
            }

            // Unlike the two-argument overload, the currency columns DebitInCC, CreditInCC and
            // BalInCC are totalled too.
            _summaryData.Debit = list.Sum(x => x.Debit);
            _summaryData.Credit = list.Sum(x => x.Credit);
            _summaryData.Bal = list.Sum(x => x.Bal);
            _summaryData.DebitInCC = list.Sum(x => x.DebitInCC);
            _summaryData.CreditInCC = list.Sum(x => x.CreditInCC);
            _summaryData.BalInCC = list.Sum(x => x.BalInCC);
            _summaryData.Age1 = list.Sum(x => x.Age1);
            _summaryData.Age2 = list.Sum(x => x.Age2);
            _summaryData.Age3 = list.Sum(x => x.Age3);
            _summaryData.Age4 = list.Sum(x => x.Age4);
            _summaryData.Age5 = list.Sum(x => x.Age5);
            _summaryData.Age6 = list.Sum(x => x.Age6);

            if (formulaXEle != null)
            {
                foreach (XElement formula in formulaXEle.Elements())
                {
                    string formulaColumnName = formula.Attribute("ColumnName").Value;
                    string formulaColumnType = formula.Attribute("ColumnType").Value;

                    if (formulaColumnType.Equals("Amount") || formulaColumnType.Equals("Qty"))
                    {

                        string numericString = String.Empty;
                        if (formulaColumnType.Equals("Amount"))
                        {
                            numericString = new VoucherDataHelper().GetUserPreferedNumericFormatString(LoginUserSession._amountDecimalPlaces);
                        }
                        if (formulaColumnType.Equals("Qty"))
                        {
                            numericString = new VoucherDataHelper().GetUserPreferedNumericFormatString(LoginUserSession._qtyDecimalPlaces);
                        }

                        if (formulaColumnName == "Formula1")
                        {
                            _summaryData.Formula1 = list.Sum(x => Convert.ToDecimal(x.Formula1)).ToString(numericString);
                        }
                        else if (formulaColumnName == "Formula2")
                        {
                            _summaryData.Formula2 = list.Sum(x => Convert.ToDecimal(x.Formula2)).ToString(numericString);
                        }
                        else if (formulaColumnName == "Formula3")
                        {
                            _summaryData.Formula3 = list.Sum(x => Convert.ToDecimal(x.Formula3)).ToString(numericString);
                        }
                    }

                }
            }

        }

        /// <summary>
        /// One bill-level row per child element, with ages measured up to dt and rows numbered from
        /// 1.
        /// </summary>
        public List<LedgerReportData> GetBalancesAllReportDataList(XElement reportDataXEle, XElement formulaXEle, DateTime dt)
        {
            List<LedgerReportData> resultDataList = new List<LedgerReportData>();
            int rowIndex = 0;
            foreach (XElement xele in reportDataXEle.Elements())
            {
                // Incremented before the row is built, so the first row gets RNo 1, as in
                // GetReportDataList.
                rowIndex = rowIndex + 1;
                LedgerReportData data = GetBalancesAllData(xele, formulaXEle, dt);
                data.RNo = rowIndex;
                resultDataList.Add(data);
            }
            return resultDataList;
        }

        /// <summary>
        /// Builds one outstanding-bill row. Date, Party, PreExecutive, VoucherType, RefBillNo,
        /// BillBalance and DueDate are required; VS, VN, ExchangeRate, Currency and the contact
        /// attributes are optional.
        /// </summary>
        private LedgerReportData GetBalancesAllData(XElement xele, XElement formulaXEle, DateTime dt)
        {
            LedgerReportData data = new LedgerReportData();
            data.Date = xele.Attribute("Date").Value;
            if (xele.Attribute("VS") != null)
            {
                data.VS = xele.Attribute("VS").Value;
            }
            if (xele.Attribute("VN") != null)
            {
                data.VN = xele.Attribute("VN").Value;
            }
            data.ContraAccount = xele.Attribute("Party").Value;
            data.PreExecutive = xele.Attribute("PreExecutive").Value;
            data.VoucherType = xele.Attribute("VoucherType").Value;
            data.RefBillNo = xele.Attribute("RefBillNo").Value;
            if (xele.Attribute("ExchangeRate") != null)
            {
                data.ExchangeRate = Convert.ToDecimal(xele.Attribute("ExchangeRate").Value);
            }
            if (xele.Attribute("Currency") != null)
            {
                data.Currency = xele.Attribute("Currency").Value;
            }
            // Bal is the bill's own balance, and BalInCC is that balance times the exchange rate,
            // so 200 at 1.5 gives 300; without an ExchangeRate attribute the rate is whatever a
            // new LedgerReportData holds.
            data.Bal = Convert.ToDecimal(xele.Attribute("BillBalance").Value);
            data.BalInCC = data.Bal * data.ExchangeRate;

            DateTime dt1 = Convert.ToDateTime(xele.Attribute("Date").Value);
            DateTime dt2 = Convert.ToDateTime(xele.Attribute("DueDate").Value);

            // TimeSpan.Days keeps whole days, truncated toward zero: if dt is 10 days 12 hours
            // after Date the age is 10, and a DueDate 3 days after dt gives -3.
            TimeSpan ts = dt.Subtract(dt1);
            TimeSpan ts2 = dt.Subtract(dt2);
            // Both ages are stored as text, not numbers.
            data.AgeBasedOnDate = Convert.ToString(ts.Days);
            data.AgeBasedOnDueDate = Convert.ToString(ts2.Days);

            if (xele.Attribute("MstGroup") != null)
            {
                data.MstGroup = xele.Attribute("MstGroup").Value;
            }
            if (xele.Attribute("Code") != null)
            {
                data.Code = xele.Attribute("Code").Value;
            }
            if (xele.Attribute("Description") != null)
            {
                data.Description = xele.Attribute("Description").Value;

            }
            if (xele.Attribute("MobileNo") != null)
            {
                data.MobileNo = xele.Attribute("MobileNo").Value;

            }
            if (xele.Attribute("Address1") != null)
            {
                data.Address1 = xele.Attribute("Address1").Value;
            }
            if (xele.Attribute("Address2") != null)
            {
                data.Address2 = xele.Attribute("Address2").Value;
            }
            if (xele.Attribute("Address3") != null)
            {
                data.Address3 = xele.Attribute("Address3").Value;
            }
            if (xele.Attribute("City") != null)
            {
                data.City = xele.Attribute("City").Value;
            }
            if (xele.Attribute("Email") != null)
            {
                data.Email = xele.Attribute("Email").Value;
            }

            // Formula columns come last, after ages and balances are set.
            if (formulaXEle != null)
            {
                foreach (XElement formula in formulaXEle.Elements())
                {
                    string formulaColumnName = formula.Attribute("ColumnName").Value;
                    if (formulaColumnName == "Formula1")
                    {
                        data.Formula1 = voucherDataHelper.AssignFormulaValues(formula, data, formulaColumnName);
                    }
                    else if (formulaColumnName == "Formula2")
                    {
                        data.Formula2 = voucherDataHelper.AssignFormulaValues(formula, data, formulaColumnName);
                    }
                    else if (formulaColumnName == "Formula3")
                    {
                        data.Formula3 = voucherDataHelper.AssignFormulaValues(formula, data, formulaColumnName);
                    }
                }
            }
            return data;
        }


    }

}
