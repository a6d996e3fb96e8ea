/*
 * Turns report XML into row and summary records for a vehicle inventory report. Filter XML is
 * built from an id, two date strings and the branch list. Returned data rows are parsed into
 * records, numbered and given running balances. Those rows are then totalled into one shared
 * summary record. The constructor creates _summaryData once and places it in summaryDataSource, so
 * every summary method changes the object that list already holds. SummaryData reads the last
 * row's BalanceQty, so UpdateBalances must run first on the same ordered list.
 */
using TalleTor;
using TalleTor.Constants;
using TalleTor.Helpers;
using TalleTor.DataModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using TalleTor.FusilEnums;

namespace PrivoLia.AutoModel
{
    public class VehicleInventoryReportViewModel
    {
        /// <summary>
        /// The single summary record. The constructor adds this same instance to summaryDataSource,
        /// so reassigning the field would leave that list holding the old object.
        /// </summary>
        public VehicleInventoryReportData _summaryData;
        public List<VehicleInventoryReportData> reportDataSource;
        public List<VehicleInventoryReportData> summaryDataSource;
        public List<ReportSelectionCommonMstData> ComboCheckBoxBranchList;
        public List<CommonMstData> VehiclesList;
        /// <summary>
        /// Starts empty. GetComboCheckBoxBranchList and the branch-wise filter read whatever it
        /// holds at the time they are called.
        /// </summary>
        public List<CommonMstData> BranchList;
        ListHelper lh;
        TrailVersionHelper tvh;
        public VehicleInventoryReportViewModel()
        {
            this._summaryData = new VehicleInventoryReportData();
            this.reportDataSource = new List<VehicleInventoryReportData>();
            this.summaryDataSource = new List<VehicleInventoryReportData>();
            this.summaryDataSource.Add(_summaryData);
            this.lh = new ListHelper();
            this.tvh = new TrailVersionHelper();
            BranchList = new List<CommonMstData>();
            // A one-entry type id list, converted to int, is what the helper's master lookup below
            // takes.
            var tmids = new List<int> { Convert.ToInt32(MstTypeId.Mst_BA_VehicleQualitiesNames) };//VehicleQualities
            VehiclesList = lh.GetTop50MastersFromDataBase(tmids, MasterType.CommonMst);
        }

        /// <summary>
        /// The result is built fresh on each call: an "All" entry with id 0 first, then one entry
        /// per branch in BranchList order. An empty BranchList yields only "All".
        /// </summary>
        public List<ReportSelectionCommonMstData> GetComboCheckBoxBranchList()
        {
            List<ReportSelectionCommonMstData> list = new List<ReportSelectionCommonMstData>();
            ReportSelectionCommonMstData alldata = new ReportSelectionCommonMstData(0, "All");
            list.Add(alldata);
            foreach (var item in BranchList)
            {
                ReportSelectionCommonMstData v = new ReportSelectionCommonMstData(item.Id, item.Name);

                list.Add(v);
            }
            return list;
        }
        public VehicleInventoryReportViewModel(long productId, string fromDate, string toDate) { }

        /// <summary>
        /// The id and dates are written as attributes exactly as passed, with no parsing or checks,
        /// so vehicleId 7 gives VehicleId="7" under a single Options element.
        /// </summary>
        public XElement GetReportFilterXElement(long vehicleId, string fromDate, string toDate)
        {
             XElement optionsXEle = new XElement("ReportData", new XElement("Options",
                         new XAttribute("VehicleId", vehicleId),
                         new XAttribute("FromDate", fromDate),
                         new XAttribute("ToDate", toDate)));
            return optionsXEle;
        }
        /// <summary>
        /// Has the same shape as the vehicle filter but keyed by ProductId, with one OptionsData
        /// child per branch appended after Options, each carrying only BranchId.
        /// </summary>
        public XElement GetReportFilterXElementForUserApplicableBranchWise(long productId, string fromDate, string toDate)
        {
            XElement optionsXEle = new XElement("ReportData", new XElement("Options",
                        new XAttribute("ProductId", productId),
                        new XAttribute("FromDate", fromDate),
                        new XAttribute("ToDate", toDate)));
            // A null or empty BranchList leaves the root with just its Options element.
            if (BranchList != null && BranchList.Count > 0)
            {
                foreach (var item in BranchList)
                {
                    XElement optionsXEle2 = new XElement("OptionsData",
                    new XAttribute("BranchId", item.Id));
                    optionsXEle.Add(optionsXEle2);
                }
            }
            return optionsXEle;
        }
        /// <summary>
        /// Each child of dataXEle becomes one record in document order, and RNo is 1-based, so
        /// three rows get 1, 2 and 3.
        /// </summary>
        public List<VehicleInventoryReportData> GetReportDataList(XElement dataXEle, XElement formulaXEle)
        {
            int index = 0;
            List<VehicleInventoryReportData> list = new List<VehicleInventoryReportData>();
            foreach (var rowXEle in dataXEle.Elements())
            {
                index++;
                var a = GetReportData(rowXEle, formulaXEle);
                a.RNo = index;
                list.Add(a);
            }
            return list;
        }

        /// <summary>
        /// Date, VoucherNo, Branch, BaseUnit, RefBillNo, VoucherType and the four quantity and
        /// value attributes are required: a row missing one throws NullReferenceException. The
        /// other attributes are optional and keep the record's defaults when absent.
        /// </summary>
        private VehicleInventoryReportData GetReportData(XElement reportDataXEle, XElement formulaXEle)
        {
            VehicleInventoryReportData r = new VehicleInventoryReportData();
            r.Date = reportDataXEle.Attribute("Date").Value;
            r.VoucherNo = reportDataXEle.Attribute("VoucherNo").Value;
            r.Branch = reportDataXEle.Attribute("Branch").Value;
            if (reportDataXEle.Attribute("BranchZone") != null)
            {
                r.BranchZone = reportDataXEle.Attribute("BranchZone").Value;
            }
            if (reportDataXEle.Attribute("Location") != null)
            {
                r.Location = reportDataXEle.Attribute("Location").Value;
            }
               
            r.BaseUnit = reportDataXEle.Attribute("BaseUnit").Value;
            if (reportDataXEle.Attribute("StorageBin") != null)
            {
                r.StorageBin = reportDataXEle.Attribute("StorageBin").Value;
            }
            if (reportDataXEle.Attribute("Color") != null)
            {
                r.Color = reportDataXEle.Attribute("Color").Value;
            }
            if (reportDataXEle.Attribute("Size") != null)
            {
                r.Size = reportDataXEle.Attribute("Size").Value;
            }
            r.RefBillNo = reportDataXEle.Attribute("RefBillNo").Value;
            r.VoucherType = reportDataXEle.Attribute("VoucherType").Value;
            // Convert.ToDecimal parses with the current culture, so the decimal separator in these
            // attributes must match it.
            r.ReceivedQty = Convert.ToDecimal(reportDataXEle.Attribute("RecQty").Value);
            r.ReceivedValue = Convert.ToDecimal(reportDataXEle.Attribute("RecValue").Value);
            r.IssuedQty = Convert.ToDecimal(reportDataXEle.Attribute("IssQty").Value);
            r.IssuedValue = Convert.ToDecimal(reportDataXEle.Attribute("IssValue").Value);
            if (reportDataXEle.Attribute("RMA") != null)
            {
                r.RMA = reportDataXEle.Attribute("RMA").Value;
            }
            return r;
        }

        /// <summary>
        /// Each row's BalanceQty is cumulative received minus cumulative issued up to that row, in
        /// list order. For example, rows (10 received, 0 issued), (0, 4) and (5, 2) get 10, 6 and
        /// 9. Records are changed in place and the same list is returned.
        /// </summary>
        public List<VehicleInventoryReportData> UpdateBalances(List<VehicleInventoryReportData> list)
        {
            decimal tQty = 0, iQty = 0;
            foreach (var item in list)
            {
                tQty = tQty + item.ReceivedQty;
                iQty = iQty + item.IssuedQty;
                decimal balanceQty = tQty - iQty;
                item.BalanceQty = balanceQty;
            }
            return list;
        }
        /// <summary>
        /// Every numeric column is summed into _summaryData, and an empty list gives zeros.
        /// BalanceQty here is total received minus total issued, not the last row's running
        /// balance. The helper then applies the formula definitions to the same summary.
        /// </summary>
        public void UpdateSummaryData(List<VehicleInventoryReportData> list, XElement formulaXEle)
        {
            _summaryData.ReceivedQty = list.Sum(x => x.ReceivedQty);
            _summaryData.ReceivedValue = list.Sum(x => x.ReceivedValue);
            _summaryData.IssuedQty = list.Sum(x => x.IssuedQty);
            _summaryData.IssuedValue = list.Sum(x => x.IssuedValue);
            _summaryData.BalanceQty = _summaryData.ReceivedQty - _summaryData.IssuedQty;


            _summaryData.Value = list.Sum(x => x.Value);
            _summaryData.ValueInCC = list.Sum(x => x.ValueInCC);
            _summaryData.OpeningQty = list.Sum(x => x.OpeningQty);
            _summaryData.OpeningValue =list.Sum(x => x.OpeningValue);
            _summaryData.InputQty = list.Sum(x => x.InputQty);
            _summaryData.InputValue =list.Sum(x => x.InputValue);
            _summaryData.OutputQty = list.Sum(x => x.OutputQty);
            _summaryData.OutputValue =list.Sum(x => x.OutputValue);
            _summaryData.ClosingQty =list.Sum(x => x.ClosingQty);
            _summaryData.ClosingValue =list.Sum(x => x.ClosingValue);
            _summaryData.SaleValue =list.Sum(x => x.SaleValue);
            _summaryData.Profit =list.Sum(x => x.Profit);
            _summaryData.PurchaseValue = list.Sum(x => x.PurchaseValue);
            lh.GetSummaryDataForFormulaXEle(list, formulaXEle, _summaryData);
        }

        /// <summary>
        /// Only the received, issued and balance totals are set here. Every other summary field
        /// keeps whatever value it already had.
        /// </summary>
        public void UpdateSummaryData(List<VehicleInventoryReportData> list)
        {
            _summaryData.ReceivedQty = list.Sum(x => x.ReceivedQty);
            _summaryData.ReceivedValue = list.Sum(x => x.ReceivedValue);
            _summaryData.IssuedQty = list.Sum(x => x.IssuedQty);
            _summaryData.IssuedValue = list.Sum(x => x.IssuedValue);
            _summaryData.BalanceQty = _summaryData.ReceivedQty - _summaryData.IssuedQty;
        }

        /// <summary>
        /// With rows present, the quantities of every Date value are added into one opening line.
        /// With no rows, a zero-quantity opening line dated at the report start is
        /// returned.
        /// </summary>
        public VehicleInventoryReportData GetOpenReportDataList(List<XElement> xlist)
        {
            // In the non-empty branch R is replaced by the record of the last distinct date. Its
            // Date and VoucherNo survive, while its quantities are overwritten by the sums.
            VehicleInventoryReportData R = new VehicleInventoryReportData();
            List<string> items = xlist.Attributes("Date").Select(x => x.Value).ToList();
            if (xlist.Count > 0)
            {
                decimal recQty = 0;
                decimal issQty = 0;
                // Each distinct date is summed once, so the totals equal the sum over all rows.
                // For example, D1 (5 in, 1 out), D1 (2, 0) and D2 (3, 3) give groups 7/1 and 3/3,
                // which total 10 received, 4 issued and a balance of 6.
                foreach (string str in items.Distinct())
                {
                    R = GetOpReportData(xlist, str);
                    recQty += R.ReceivedQty;
                    issQty += R.IssuedQty;
                }
                R.ReceivedQty = recQty;
                R.IssuedQty = issQty;
                R.BalanceQty = recQty - issQty;
            }
            else
            {
                // This opening line depends on the summary's FromDateAsyyyyMMdd having been set
                // beforehand, and its quantities stay at their defaults.
                R.Date = _summaryData.FromDateAsyyyyMMdd;
                R.VoucherNo = "Opening";
            }
            return R;
        }
        private VehicleInventoryReportData GetOpReportData(List<XElement> xlist, string str)
        {
            VehicleInventoryReportData reportDataa = new VehicleInventoryReportData();
            XElement XEleBkp = new XElement("Data", xlist);
            // Date is overwritten on each pass, so the record ends with the last element's date,
            // formatted by ToShortDateString, whatever str is.
            foreach (var item in xlist)
            {
                reportDataa.Date =Convert.ToDateTime(item.Attribute("Date").Value).ToShortDateString();

            }
            reportDataa.VoucherNo ="Opening";
                // Only rows whose Date text equals str exactly are summed. Values go through
                // double, then a string, then decimal, all under the current culture; InputQty
                // values "4" and "1.5" on one date give 5.5.
                string openingInputQty = xlist.Where(x => x.Attribute("Date").Value.Equals(str)).ToList().Sum(y => Convert.ToDouble(y.Attribute("InputQty").Value)).ToString();
                string openingOutputQty = xlist.Where(x => x.Attribute("Date").Value.Equals(str)).ToList().Sum(y => Convert.ToDouble(y.Attribute("OutputQty").Value)).ToString();
            reportDataa.ReceivedQty = Convert.ToDecimal(openingInputQty);
            reportDataa.IssuedQty= Convert.ToDecimal(openingOutputQty);
            // This balance covers only this date group. GetOpenReportDataList recomputes it from
            // the combined sums.
            reportDataa.BalanceQty = Convert.ToDecimal(reportDataa.ReceivedQty - reportDataa.IssuedQty);
            return reportDataa;
        }

        /// <summary>
        /// The children of bodyXEle's children are treated as column definitions. Each one marked
        /// Total="1" whose Binding names a summary property gets that property set by reflection.
        /// BalanceQty takes the last row's running balance; any other binding takes the decimal sum
        /// of that property over the rows.
        /// </summary>
        public void SummaryData(List<VehicleInventoryReportData> list,XElement bodyXEle, XElement formulaXEle)
        {
            
            if (bodyXEle != null)
            {
                var ColsXEle = bodyXEle.Elements();
                var withtotlXElements = ColsXEle.Elements();
                foreach (var item in withtotlXElements)
                {
                    if (item.Attribute("Total") != null)
                    {
                        // A non-numeric Total value makes Convert.ToInt32 throw.
                        int total = Convert.ToInt32(item.Attribute("Total").Value);
                        if (total == 1)
                        {
                            if (item.Attribute("Binding") != null)
                            {
                                string bindName = item.Attribute("Binding").Value;
                                var property = _summaryData.GetType().GetProperty(bindName);
                                // A Binding that names no property on the summary type is skipped
                                // without error.
                                if (property != null)
                                {
                                    if (bindName == "BalanceQty")
                                    {
                                        // With an empty list, BalanceQty keeps its previous value.
                                        if (list.Count > 0)
                                            _summaryData.GetType().GetProperty(bindName).SetValue(_summaryData, list[list.Count - 1].BalanceQty, null);
                                    }
                                    else
                                        _summaryData.GetType().GetProperty(bindName).SetValue(_summaryData, list.Sum(x => Convert.ToDecimal(x.GetType().GetProperty(bindName).GetValue(x, null))), null);
                                }
                            }
                        }
                    }
                }
            }

            // This runs even when bodyXEle is null, so formula-based summaries are computed either
            // way.
            lh.GetSummaryDataForFormulaXEle(list, formulaXEle, _summaryData);
        }
    }
}
