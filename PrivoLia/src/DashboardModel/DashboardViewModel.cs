/*
 * Builds the filter XML for dashboard queries and turns returned XML rows into lists of key/amount
 * pairs. Each list method walks the direct child elements of the given element and reads
 * attributes by name. A missing attribute throws a NullReferenceException, and Convert.ToDecimal
 * throws a FormatException on text that is not a number. Balances become debit minus credit,
 * receivables are totalled per party, and payables keep only rows with positive credit.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using System.Collections.Generic;

namespace PrivoLia.DashboardModel
{
    public class DashboardViewModel
    {
        public DashboardViewModel()
        {

        }

        /// <summary>
        /// Returns ReportData/Options with AsAt set to the current local date in yyyy-MM-dd form
        /// and BranchId fixed at 414.
        /// </summary>
        public XElement GetFilterXElementForDashboard()
        {
            XElement reportDataXEle = new XElement("ReportData",
               new XElement("Options",
              new XAttribute("AsAt", DateTime.Now.ToString ("yyyy-MM-dd")),
              new XAttribute("BranchId", 414)
              ));

            return reportDataXEle;
        }

        public  List<DashboardData> GetBalancesDashboardDataList(string keyName, string valueName, XElement dataXEle)
        {
            List <DashboardData> dList = new List<DashboardData>();
            foreach (XElement xEle in dataXEle.Elements())
            {
                DashboardData d = new DashboardData();
                d.Key = xEle.Attribute(keyName).Value;
                decimal debit = Convert.ToDecimal(xEle.Attribute("Debit").Value);
                decimal credit = Convert.ToDecimal(xEle.Attribute("Credit").Value);
                // Net balance is debit minus credit: Debit 500 and Credit 200 give 300, and a row
                // with more credit than debit gives a negative value.
                d.Value = debit - credit;
                dList.Add(d);
            }
            return dList;
        }
        public  List<DashboardData> GetReceivablesDashboardDataList(string keyName, string valueName, XElement dataXEle)
        {
            List<DashboardData> dList = new List<DashboardData>();
            foreach (XElement xEle in dataXEle.Elements())
            {
                DashboardData d = new DashboardData();
                d.Key = xEle.Attribute("Party").Value;
                d.Value = Convert.ToDecimal(xEle.Attribute("Total").Value);
                dList.Add(d);
            }

            // Rows sharing a party are merged and their totals added, so two Party A rows of 100
            // and 50 become one entry A = 150; groups keep the order in which each party first
            // appears.
            var listSummary =
                 from i in dList
                 group i
                 by i.Key
                 into g
                 select new { Party = g.Key, Total = g.Sum(x => x.Value) };

            List<DashboardData> nList = new List<DashboardData>();
            foreach (var networthData in listSummary)
            {
                DashboardData d = new DashboardData();
                d.Key = networthData.Party;
                d.Value = networthData.Total;
                nList.Add(d);
            }

            return nList;
        }
        public  List<DashboardData> GetPayablesDashboardDataList(string keyName, string valueName, XElement dataXEle)
        {
            List<DashboardData> dList = new List<DashboardData>();
            foreach (XElement xEle in dataXEle.Elements())
            {
                DashboardData d = new DashboardData();
                decimal credit = Convert.ToDecimal(xEle.Attribute("Credit").Value);
                // Rows with zero or negative credit are skipped, so the result can hold fewer
                // items than the input.
                if (credit > 0)
                {
                    d.Key = xEle.Attribute(keyName).Value;
                    d.Value = credit;
                    dList.Add(d);
                }
            }
            return dList;
        }
    }
}
