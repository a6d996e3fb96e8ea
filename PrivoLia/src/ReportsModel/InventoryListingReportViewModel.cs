/*
 * Turns report XML into InventoryListingReportData rows and a totals row, and builds the XML
 * filter elements sent with report requests. GetReportDataList numbers each child element and has
 * GetReportData parse it, deriving Rate and Gross from the input quantity and value. SummaryData
 * then fills the shared _summaryData by reflection, summing every column a layout element marks
 * with Total="1". It then hands formula columns to ListHelper. Because _summaryDataSource holds
 * that same _summaryData object, anything bound to the list shows the totals without the list
 * being rebuilt.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using System.Xml.XPath;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;

namespace PrivoLia.ReportsModel
{
    public class InventoryListingReportViewModel
    {
        /// <summary>
        /// Added to _summaryDataSource by the constructor and changed in place by SummaryData, so
        /// the list and this field are the same record.
        /// </summary>
        public InventoryListingReportData _summaryData;
        public List<InventoryListingReportData> _reportDataSource;
        public List<InventoryListingReportData> _summaryDataSource;
        private VoucherDataHelper voucherDataHelper;
        public List<PartyMstData> PartyList;
        public List<PartyMstData> BranchList;
        private ListHelper lh;
        private TrailVersionHelper tvh;
        public List<ReportSelectionCommonMstData> ComboCheckBoxBranchList;

        public InventoryListingReportViewModel()
        {
            lh = new ListHelper();
            tvh = new TrailVersionHelper();

            _summaryData = new InventoryListingReportData();
            _reportDataSource = new List<InventoryListingReportData>();
            _summaryDataSource = new List<InventoryListingReportData>();
            _summaryDataSource.Add(_summaryData);
            voucherDataHelper = new VoucherDataHelper();
            BranchList = new List<PartyMstData>();

        }

        /// <summary>
        /// UserId comes from the static LoginUserSession, so each filter carries the logged-in user
        /// without the caller passing it.
        /// </summary>
        public XElement GetReportFilterXElement(int menuItemId, string fromDate, string toDate)
        {
            XElement voucherdataxele = new XElement("ReportData", new XElement("Options",
                                           new XAttribute("MenuItemId", menuItemId),
                                           new XAttribute("FromDate", fromDate),
                                           new XAttribute("ToDate", toDate),
                                           new XAttribute("UserId", LoginUserSession._userId)
                                           ));

            return voucherdataxele;
        }


        /// <summary>
        /// This overload filters pending vouchers by a date range, while the one below uses a
        /// single as-at date.
        /// </summary>
        public XElement GetPendingReportFilterXElement(string fromDate, string toDate, int pendingTypeId)
        {
            XElement voucherdataxele = new XElement("VoucherData", new XElement("PendingVouchersData",
                                           new XAttribute("FromDate", fromDate),
                                           new XAttribute("ToDate", toDate),
                                           new XAttribute("PendingTypeId", pendingTypeId),
                                           new XAttribute("UserId", LoginUserSession._userId)
                                           ));

            return voucherdataxele;
        }

        public XElement GetPendingReportFilterXElement(string asAtDate, int pendingTypeId)
        {
            XElement voucherdataxele = new XElement("VoucherData", new XElement("PendingVouchersData",
                                           new XAttribute("AsAtDate", asAtDate),
                                           new XAttribute("PendingTypeId", pendingTypeId),
                                           new XAttribute("UserId", LoginUserSession._userId)
                                           ));

            return voucherdataxele;
        }

        public void SummaryData(List<InventoryListingReportData> list, XElement bodyXEle, XElement formulaXEle)
        {

            if (bodyXEle != null)
            {
                // Elements().Elements() reaches the grandchildren of the body, the per-column
                // header elements, one level below their parent groups.
                var headersXEle = bodyXEle.Elements().Elements();
                foreach (XElement hfele in headersXEle)
                {
                    if (hfele.Attribute("Total") != null)
                    {
                        // Convert.ToInt32 throws FormatException on a non-numeric Total, and any
                        // value other than 1 leaves the column unsummed.
                        int istotal = Convert.ToInt32(hfele.Attribute("Total").Value);
                        if (istotal == 1)
                        {
                            if (hfele.Attribute("Binding") != null)
                            {
                                string Binding = hfele.Attribute("Binding").Value;
                                var datap = _summaryData.GetType().GetProperty(Binding);
                                if (datap != null)
                                {
                                    // Each row's property of the same name is read, converted to
                                    // decimal and summed, so Qty values 2 and 3.5 set the summary
                                    // Qty to 5.5. An empty list sets it to 0.
                                    _summaryData.GetType().GetProperty(Binding).SetValue(_summaryData, list.Sum(x => Convert.ToDecimal(x.GetType().GetProperty(Binding).GetValue(x, null))), null);
                                }
                            }
                        }
                    }
                }
            }
            // Runs even when bodyXEle is null, so formula columns are filled in either way.
            lh.GetSummaryDataForFormulaXEle(list, formulaXEle, _summaryData);
        }

        public List<InventoryListingReportData> GetReportDataList(XElement dataXEle)
        {
            // rno is incremented before use, so the first row gets RNo 1 and rows keep document
            // order.
            int rno = 0;
            List<InventoryListingReportData> rlist = new List<InventoryListingReportData>();
            foreach (var element in dataXEle.Elements())
            {
                rno++;
                var record = GetReportData(element);
                record.RNo = rno;
                rlist.Add(record);
            }
            return rlist;
        }

        public InventoryListingReportData GetReportData(XElement xele)
        {
            InventoryListingReportData record = new InventoryListingReportData();
            if (xele.Attribute("Product") != null)
            {
                record.Product = xele.Attribute("Product").Value;
            }
            if (xele.Attribute("ProductHSN") != null)
            {
                record.ProductHSN = xele.Attribute("ProductHSN").Value;
            }
            if (xele.Attribute("Qty") != null)
            {
                // Convert.ToDecimal parses with the current culture, so the decimal separator in
                // the XML must match it.
                record.Qty = Convert.ToDecimal(xele.Attribute("Qty").Value);
            }
            if (xele.Attribute("Net") != null)
            {
                record.Net = Convert.ToDecimal(xele.Attribute("Net").Value);
            }
            // Missing InputQty or InputValue attributes count as 0.
            decimal inputqty=0;decimal inputvalue = 0;
            if (xele.Attribute("InputQty") != null)
                inputqty = Convert.ToDecimal(xele.Attribute("InputQty").Value);           
            if (xele.Attribute("InputValue") != null)
                inputvalue = Convert.ToDecimal(xele.Attribute("InputValue").Value);
            // The zero check avoids a divide-by-zero. In that case Rate keeps its initial value,
            // and Gross is derived from it.
            if (inputqty != 0)
            {
                record.Rate = inputvalue / inputqty;
            }


         
            // Gross comes from the derived Rate, not from the Net attribute. For example,
            // InputValue 500 and InputQty 20 give Rate 25, and with Qty 4 that gives Gross 100.
            record.Gross =record.Rate * record.Qty;

            return record;
        }



    }
}
