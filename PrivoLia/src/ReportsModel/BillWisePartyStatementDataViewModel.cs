/*
 * Builds and finishes the rows of a bill-wise party statement report. GetReportFilterXElement
 * builds the query options. GetLedgerAccountReportDataList turns the returned "Data" elements into
 * BillWisePartyStatementData rows, using GetReportData, and adds a "BROUGHT FORWARD" row for each
 * account that has none. One of the UpdateBalances methods then writes a running balance onto
 * every row as text ending in Dr or Cr. _summaryData is shared state: it is the only entry of
 * _summaryDataSource, gives FromDate to the added rows and receives column totals in SummaryData.
 * Balances depend on every earlier row, so they must be computed after the row order is final.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using TalleTor.Constants;
using TalleTor.Helpers;
using TalleTor.LandevelEnums;
using TalleTor.DataModel;
using System.Reflection;

namespace PrivoLia.ReportsModel
{
    public class BillWisePartyStatementDataViewModel
    {
        /// <summary>
        /// Same object the constructor puts into _summaryDataSource, so assigning a new instance
        /// here leaves the list holding the old one.
        /// </summary>
        public BillWisePartyStatementData _summaryData;
        public List<BillWisePartyStatementData> _reportDataSource;
        public List<BillWisePartyStatementData> _summaryDataSource;
        public List<CommonMstData> accountList;

        ListHelper lh;
        TrailVersionHelper tvh;
        /// <summary>
        /// Built once per instance from the session's decimal places; a later change to that
        /// setting is not seen by an existing instance.
        /// </summary>
        string preferedAmountFormat = new VoucherDataHelper().GetUserPreferedNumericFormatString(LoginUserSession._amountDecimalPlaces);

        public BillWisePartyStatementDataViewModel()
        {
            lh = new ListHelper();
            tvh = new TrailVersionHelper();
            _summaryData = new BillWisePartyStatementData();
            _reportDataSource = new List<BillWisePartyStatementData>();
            _summaryDataSource = new List<BillWisePartyStatementData>();
            _summaryDataSource.Add(_summaryData);
            accountList = new List<CommonMstData>();
        }

        /// <summary>
        /// The first entry is always "All" with id 0, followed by each account master returned by
        /// the lookup, with Id, Name, TypeId and GroupId copied over.
        /// </summary>
        public List<ReportSelectionCommonMstData> GetComboCheckBoxAccountList()
        {
            List<ReportSelectionCommonMstData> datalist = new List<ReportSelectionCommonMstData>();
            datalist.Add(new ReportSelectionCommonMstData(0, "All"));
            List<CommonMstData> mstD = lh.GetTop50MastersFromDataBase(new MstTypeGroup().AccountsGroup, MasterType.Account);
            foreach (CommonMstData data in mstD)
            {
                ReportSelectionCommonMstData dualData = new ReportSelectionCommonMstData(data.Id, data.Name);
                dualData.TypeId = data.TypeId;
                dualData.GroupId = data.GroupId;
                datalist.Add(dualData);
            }
            return datalist;
        }

        public List<BillWisePartyStatementData> GetLedgerAccountReportDataList(XElement dataXEle, XElement formulaXEle)
        {
            List<BillWisePartyStatementData> SourceList = new List<BillWisePartyStatementData>();
            List<XElement> dList = dataXEle.Elements("Data").ToList<XElement>();
            // Attributes("Account") yields one value per element carrying it, and Distinct keeps
            // each account once, in order of first appearance.
            List<string> accountsInvolved = dList.Attributes("Account").Select(x => x.Value).Distinct().ToList();
            foreach (string account in accountsInvolved)
            {
                List<XElement> elements = (from x in dList where x.Attribute("Account").Value.Equals(account) select x).ToList<XElement>();
                // An account that already has a row with VoucherNo "BROUGHT FORWARD" gets no added
                // row.
                List<XElement> ele = (from x in elements where x.Attribute("VoucherNo").Value.Equals("BROUGHT FORWARD") select x).ToList<XElement>();
                if (ele != null && ele.Count > 0)
                    continue;

                // The added row sets only Date, Party and VoucherNo; its amount fields keep
                // whatever the class gives them by default.
                BillWisePartyStatementData data3 = new BillWisePartyStatementData();
                data3.Date = _summaryData.FromDate.ToString();
                data3.Party = lh.GetMasterDataFromDataBaseUsingName(account, 101);
                data3.VoucherNo = "BROUGHT FORWARD";
                SourceList.Add(data3);
            }
            // All added rows come first, followed by one row per "Data" element in document order,
            // including any existing brought-forward rows.
            foreach (XElement xele in dList)
            {
                BillWisePartyStatementData data = GetReportData(xele);
                SourceList.Add(data);
            }
            return SourceList;
        }

        /// <summary>
        /// Fills a new row by reflection. For each public property that has an attribute of the
        /// same name with a non-empty value, it converts the text by the property's type name:
        /// decimals with invariant culture, ints with the current culture, and master types by a
        /// name lookup through a new ListHelper. Strings are copied as is. Missing or empty
        /// attributes, and any other property type, leave the default. For example, Debit="1234.50"
        /// becomes 1234.50m whatever the machine's culture.
        /// </summary>
        public BillWisePartyStatementData GetReportData(XElement xele)
        {
            BillWisePartyStatementData data = new BillWisePartyStatementData();
            PropertyInfo[] properties = data.GetType().GetProperties();
            List<XElement> elementList = new List<XElement>();
            foreach (PropertyInfo pi in properties)
            {
                elementList.Add(xele);
                if (xele.Attribute(pi.Name) != null)
                {
                    if (!string.IsNullOrEmpty(xele.Attribute(pi.Name).Value))
                    {
                        // Type.Name is the short name, so a Nullable<decimal> property reports
                        // "Nullable`1" and matches no branch.
                        string s = pi.PropertyType.Name.ToString();
                        if (s.Equals("Decimal"))
                            data.GetType().GetProperty(pi.Name).SetValue(data, Convert.ToDecimal(xele.Attribute(pi.Name).Value, System.Globalization.CultureInfo.InvariantCulture), null);

                        else if (s.Equals("Int32"))
                            data.GetType().GetProperty(pi.Name).SetValue(data, Convert.ToInt32(xele.Attribute(pi.Name).Value), null);

                        else if (s.Equals("CommonMstData"))
                            data.GetType().GetProperty(pi.Name).SetValue(data, new ListHelper().GetMasterDataFromDataBaseUsingName(xele.Attribute(pi.Name).Value), null);

                        else if (s.Equals("PartyMstData"))
                            data.GetType().GetProperty(pi.Name).SetValue(data, new ListHelper().GetPartyMstDataByPartyName(xele.Attribute(pi.Name).Value), null);

                        else if (s.Equals("ItemMstData"))
                            data.GetType().GetProperty(pi.Name).SetValue(data, new ListHelper().GetItemMstDataByItemName(xele.Attribute(pi.Name).Value), null);

                        else if (s.Equals("String"))
                            data.GetType().GetProperty(pi.Name).SetValue(data, xele.Attribute(pi.Name).Value, null);

                    }
                }
            }
            return data;
        }

        /// <summary>
        /// party must not be null, since its Id is read. Each MenuItemId is converted to int so the
        /// attribute holds the number rather than the enum member's name.
        /// </summary>
        public XElement GetReportFilterXElement(string fromDate, string toDate, CommonMstData party)
        {
            XElement datax = new XElement("ReportData");
            datax.Add(new XElement("Options", new XAttribute("FromDate", fromDate), new XAttribute("ToDate", toDate), 
                new XAttribute("Party", party.Id), new XAttribute("SalesInvoiceMenuItemId", Convert.ToInt32(MenuItemId.SALES_INVOICE)), 
                new XAttribute("AccountingPOSMenuItemId", Convert.ToInt32(MenuItemId.ACCOUNTING_INVOICE)), 
                new XAttribute("PurchaseReturnsMenuItemId", Convert.ToInt32(MenuItemId.PURCHASE_INVOICE_RETURNS)), 
                new XAttribute("PurchaseVouchersMenuItemId", Convert.ToInt32(MenuItemId.PURCHASE_INVOICE)),
                 new XAttribute("AccountingPOSReturnsMenuItemId", Convert.ToInt32(MenuItemId.ACCOUNTING_REVERSE_INVOICE)),
                  new XAttribute("SalesReturnsMenuItemId", Convert.ToInt32(MenuItemId.SALES_RETURN))
                ));
            return datax;
        }

        /// <summary>
        /// Walks the grandchildren of bodyXEle. Where one has Total="1" and a Binding that names a
        /// property of _summaryData, that property is set to the sum of the same-named property
        /// over list. For example, Binding="Debit" with items of 100 and 50 stores 150. A
        /// non-integer Total throws FormatException. The formula summary runs even when bodyXEle is
        /// null.
        /// </summary>
        public void SummaryData(List<NetProfitabilitySalesReportData> list, XElement bodyXEle, XElement formulaXEle)
        {

            if (bodyXEle != null)
            {
                foreach (var ele in bodyXEle.Elements().Elements())
                {
                    if (ele.Attribute("Total") != null)
                    {
                        int total = Convert.ToInt32(ele.Attribute("Total").Value);
                        if (total == 1)
                        {
                            if (ele.Attribute("Binding") != null)
                            {
                                string SummaryPropName = ele.Attribute("Binding").Value;
                                PropertyInfo prop = _summaryData.GetType().GetProperty(SummaryPropName);
                                if (prop != null)
                                    _summaryData.GetType().GetProperty(SummaryPropName).SetValue(_summaryData, list.Sum(x => Convert.ToDecimal(x.GetType().GetProperty(SummaryPropName).GetValue(x, null))), null);
                            }
                        }
                    }
                }
            }


            lh.GetSummaryDataForFormulaXEle(list, formulaXEle, _summaryData);
        }

        /// <summary>
        /// Keeps one running total over the whole list in its order, in base and in CC amounts.
        /// Brought-forward rows add their Forward* amounts, and other rows add Debit and Credit.
        /// For example, a brought-forward row with 500 forward debit and 200 forward credit shows
        /// 300 Dr and gets Debit 300. A following row with Credit 100 then shows 200 Dr.
        /// </summary>
        public List<BillWisePartyStatementData> UpdateBalances(List<BillWisePartyStatementData> list)
        {

            decimal debit = 0m, credit = 0m, debitInCC = 0m, creditInCC = 0m, actualB = 0m, actualBInCC = 0m;
            foreach (BillWisePartyStatementData data in list)
            {
                if (data.VoucherNo == "BROUGHT FORWARD")
                {
                    debit += data.ForwardDebit;
                    credit += data.ForwardCredit;
                    debitInCC += data.ForwardDebitInCC;
                    creditInCC += data.ForwardCreditInCC;
                    // The balance is the cumulative debit minus the cumulative credit, so positive
                    // means Dr and negative means Cr.
                    actualB = debit - credit;
                    actualBInCC = debitInCC - creditInCC;
                    BalanceUpdationForBROUGHTFORWARD(actualB,data);
                    BalanceInCCUpdationForBROUGHTFORWARD(actualBInCC,data);
                }
                else
                {
                    debit += data.Debit;
                    credit += data.Credit;
                    debitInCC += data.DebitInCC;
                    creditInCC += data.CreditInCC;
                    actualB = debit - credit;
                    actualBInCC = debitInCC - creditInCC;
                    BalanceUpdation(actualB,data);
                    BalanceInCCUpdation(actualBInCC,data);
                }
            }
            return list;
        }

        /// <summary>
        /// A non-zero balance is passed through ApplyCurrencyConverter as its default ToString text
        /// and then gets " Dr" or " Cr", using the absolute value for credit. Zero skips the
        /// converter and is formatted with preferedAmountFormat, with no suffix.
        /// </summary>
        public void BalanceUpdation(decimal bal,BillWisePartyStatementData data)
        {
            if (bal > 0)
            {
                data.Balance = bal.ToString();
                data.Balance = lh.ApplyCurrencyConverter(data.Balance);
                data.Balance = data.Balance + " Dr";
            }
            else if (bal < 0)
            {
                data.Balance = Math.Abs(bal).ToString();
                data.Balance = lh.ApplyCurrencyConverter(data.Balance);
                data.Balance = data.Balance + " Cr";
            }
            else
            {
                data.Balance = (0m).ToString(preferedAmountFormat);
            }

        }

        /// <summary>
        /// Same rules as BalanceUpdation, applied to the CC balance.
        /// </summary>
        public void BalanceInCCUpdation(decimal balInCC, BillWisePartyStatementData data)
        {
            if (balInCC > 0)
            {
                data.BalanceInCC = balInCC.ToString();
                data.BalanceInCC = lh.ApplyCurrencyConverter(data.BalanceInCC);
                data.BalanceInCC = data.BalanceInCC + " Dr";
            }
            else if (balInCC < 0)
            {
                data.BalanceInCC = Math.Abs(balInCC).ToString();
                data.BalanceInCC = lh.ApplyCurrencyConverter(data.BalanceInCC);
                data.BalanceInCC = data.BalanceInCC + " Cr";
            }
            else
            {
                data.BalanceInCC = (0m).ToString(preferedAmountFormat);
            }
        }
        /// <summary>
        /// Also writes the net opening amount into Debit when positive or Credit when negative, so
        /// the row shows it on one side. The other side is left as it was, and a zero balance
        /// changes neither.
        /// </summary>
        public void BalanceUpdationForBROUGHTFORWARD(decimal bal, BillWisePartyStatementData data)
        {
            if (bal > 0)
            {
                data.Debit = bal;
                data.Balance = bal.ToString();
                data.Balance = lh.ApplyCurrencyConverter(data.Balance);
                data.Balance = data.Balance + " Dr";
            }
            else if (bal < 0)
            {
                data.Credit = Math.Abs(bal);
                data.Balance = Math.Abs(bal).ToString();
                data.Balance = lh.ApplyCurrencyConverter(data.Balance);
                data.Balance = data.Balance + " Cr";
            }
            else
            {
                data.Balance = (0m).ToString(preferedAmountFormat);
            }

        }

        /// <summary>
        /// CC counterpart of BalanceUpdationForBROUGHTFORWARD, writing DebitInCC or CreditInCC.
        /// </summary>
        public void BalanceInCCUpdationForBROUGHTFORWARD(decimal balInCC, BillWisePartyStatementData data)
        {
            if (balInCC > 0)
            {
                data.DebitInCC = balInCC;
                data.BalanceInCC = balInCC.ToString();
                data.BalanceInCC = lh.ApplyCurrencyConverter(data.BalanceInCC);
                data.BalanceInCC = data.BalanceInCC + " Dr";
            }
            else if (balInCC < 0)
            {
                data.CreditInCC = Math.Abs(balInCC);
                data.BalanceInCC = Math.Abs(balInCC).ToString();
                data.BalanceInCC = lh.ApplyCurrencyConverter(data.BalanceInCC);
                data.BalanceInCC = data.BalanceInCC + " Cr";
            }
            else
            {
                data.BalanceInCC = (0m).ToString(preferedAmountFormat);
            }
        }

        /// <summary>
        /// Simpler running balance: every row, brought-forward rows included, adds its Debit and
        /// Credit. Text is formatted directly with preferedAmountFormat and never passes through
        /// the converter. For example, rows with Debit 100 and then Credit 250 show 100 Dr and then
        /// 150 Cr.
        /// </summary>
        public List<BillWisePartyStatementData> UpdateBalancesForBillWisePartyStatement(List<BillWisePartyStatementData> list)
        {

            decimal debit = 0m, credit = 0m, debitInCC = 0m, creditInCC = 0m;
            foreach (BillWisePartyStatementData data in list)
            {
                debit += data.Debit;
                credit += data.Credit;
                debitInCC += data.DebitInCC;
                creditInCC += data.CreditInCC;
                decimal bal = debit - credit;
                if (bal > 0)
                {
                    data.Balance = bal.ToString(preferedAmountFormat) + " Dr";
                }
                else if (bal < 0)
                {
                    data.Balance = Math.Abs(bal).ToString(preferedAmountFormat) + " Cr";
                }
                else
                {
                    data.Balance = (0m).ToString(preferedAmountFormat);
                }
                // The CC balance is totalled separately, so it can read Dr while the base balance
                // reads Cr.
                decimal balInCC = debitInCC - creditInCC;
                if (balInCC > 0)
                {
                    data.BalanceInCC = balInCC.ToString(preferedAmountFormat) + " Dr";
                }
                else if (balInCC < 0)
                {
                    data.BalanceInCC = Math.Abs(balInCC).ToString(preferedAmountFormat) + " Cr";
                }
                else
                {
                    data.BalanceInCC = (0m).ToString(preferedAmountFormat);
                }
            }
            return list;
        }
    }
}
