/*
 * Holds the state behind a stock ledger report: the filter XML sent with the query, rows parsed
 * from the returned XML, running balances, totals, and the branch, location and storage bin pick
 * lists. Result rows go through GetReportDataList, then UpdateBalances, then UpdateSummaryData,
 * which writes into _summaryData, the single entry of summaryDataSource. Opening stock is handled
 * apart by GetOpenReportDataList, which folds opening rows into one "Opening" entry. The pick
 * lists form a chain: GetComboCheckBoxBranchList refills LocationList, which
 * GetComboCheckBoxLocationList reads while refilling StorageBinList, which
 * GetComboCheckBoxStorageBinList reads, so they must be called in that order.
 */
using GarlaRex;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace RalbeFen.Reports
{
    public class StockLedgerViewModel
    {
        #region Declaration
        /// <summary>
        /// Receives the totals from UpdateSummaryData, and GetOpenReportDataList reads its
        /// FromDateAsyyyyMMdd when there are no opening rows.
        /// </summary>
        public StockLedgerData _summaryData;
        public List<StockLedgerData> reportDataSource;
        public List<StockLedgerData> summaryDataSource;
        public List<CommonMstData> ProductsList;
        public List<CommonMstData> ProductsListOnlyInventory;
        public List<CommonMstData> BranchList;
        public List<CommonMstData> LocationList;
        public List<CommonMstData> StorageBinList;
        public List<CommonMstData> BrandList;
        public List<CommonMstData> CategoryList;
        public List<CommonMstData> SubCategoryList;
        public List<CommonMstData> ColorList;
        public List<CommonMstData> SizeList;
        ListHelper lh;
        TrailVersionHelper tvh;
        public List<PrivoLia.ReportsModel.ReportSelectionCommonMstData> ComboCheckBoxBranchList;
        public List<PrivoLia.ReportsModel.ReportSelectionCommonMstData> ComboCheckBoxLocationList;
        public List<PrivoLia.ReportsModel.ReportSelectionCommonMstData> ComboCheckBoxStorageBinhList;
        #endregion Decalrations
        #region Constructors
        public StockLedgerViewModel()
        {
            _summaryData = new StockLedgerData();
            reportDataSource = new List<StockLedgerData>();
            summaryDataSource = new List<StockLedgerData>();
            // The instance itself is added, so later changes to _summaryData show through
            // summaryDataSource without re-adding it.
            summaryDataSource.Add(_summaryData);

            lh = new ListHelper();
            tvh = new TrailVersionHelper();
            BranchList = new List<CommonMstData>();
            LocationList = new List<CommonMstData>();
            StorageBinList = new List<CommonMstData>();
            ComboCheckBoxBranchList = new List<PrivoLia.ReportsModel.ReportSelectionCommonMstData>();
            
            // Both the product and service master type ids are passed, so both product lists draw
            // from the two types; the Normal and OnlyInventory MasterType values decide which list
            // is filled.
            var productTypeList = new List<int>();
            productTypeList.Add(Convert.ToInt32(MstTypeId.MstProduct));
            productTypeList.Add(Convert.ToInt32(MstTypeId.MstService));
            ProductsList = lh.GetTop50MastersFromDataBase(productTypeList, MasterType.Normal);
            ProductsListOnlyInventory = lh.GetTop50MastersFromDataBase(productTypeList, MasterType.OnlyInventory);
            BrandList = lh.GetCommonMstDataList(MstTypeId.MstBrand);
            CategoryList = lh.GetCommonMstDataList(MstTypeId.MstCategory);
            SubCategoryList = lh.GetCommonMstDataList(MstTypeId.MstSubCategory);
            ColorList = lh.GetCommonMstDataList(MstTypeId.MstProductColor);
            SizeList = lh.GetCommonMstDataList(MstTypeId.MstProductSize);
        }
        public StockLedgerViewModel(long productId, string fromDate, string toDate)
        {
        }

        /// <summary>
        /// Generate Report Filter XElement
        /// </summary>
        /// <returns>XElement Object</returns>
        public XElement GetReportFilterXElement(long productId, string fromDate,string toDate)
        {
            // Produces ReportData with one Options child carrying ProductId, FromDate, ToDate and
            // UserId; the dates are written as given, with no parsing, and the user id comes from
            // the login session.
            var root = new XElement("ReportData",
                new XElement("Options", new XAttribute("ProductId", productId),
                    new XAttribute("FromDate", fromDate),new XAttribute("ToDate",toDate),new XAttribute("UserId",LoginUserSession._userId)));            
            return root;
        }
        /// <summary>
        /// Generate Report Filter XElement With The Branches Of The Branch List
        /// </summary>
        /// <returns>XElement Object</returns>
        public XElement GetReportFilterXElementForUserApplicableBranchWise(long productId, string fromDate, string toDate)
        {
            // Same Options element as above but without UserId; the branches are sent as separate
            // children instead.
            var root = new XElement("ReportData",
                new XElement("Options", new XAttribute("ProductId", productId),
                    new XAttribute("FromDate", fromDate), new XAttribute("ToDate", toDate)));

            // A null or empty BranchList adds no OptionsData children. For branches with ids 3 and
            // 7 the root gains two OptionsData elements, BranchId 3 and then BranchId 7.
            if (BranchList != null && BranchList.Count > 0)
            {
                foreach (var item in BranchList)
                {
                    XElement child = new XElement("OptionsData",
                                   new XAttribute("BranchId", item.Id));
                    root.Add(child);
                }
            }
            return root;
        }

        public List<StockLedgerData> GetReportDataList(XElement dataXEle, XElement formulaXEle)
        {
            // Each child element of dataXEle becomes one row, numbered from 1 in document order.
            var rNo = 0;
            List<StockLedgerData> list = new List<StockLedgerData>();
            foreach (XElement ele in dataXEle.Elements())
            {
                rNo++;
                var reportData = GetReportData(ele, formulaXEle);
                reportData.RNo = rNo;
                list.Add(reportData);
            }
            return list;
        }
        private StockLedgerData GetReportData(XElement reportDataXEle, XElement formulaXEle)
        {
            StockLedgerData rptData = new StockLedgerData();
            // Date, VS, VN, MenuItemId, VoucherNo, Branch, Time, BaseUnit, RefBillNo, VoucherType
            // and the four quantity and value attributes are read with no null check, so an
            // element lacking any of them throws a NullReferenceException; the guarded attributes
            // are optional and keep their default when absent.
            rptData.Date = reportDataXEle.Attribute("Date").Value;
            rptData.VS = reportDataXEle.Attribute("VS").Value;
            rptData.VN = reportDataXEle.Attribute("VN").Value;
            // Convert.ToInt32 and Convert.ToDecimal parse with the current culture and throw a
            // FormatException on text that is not numeric.
            rptData.MenuItemId = Convert.ToInt32(reportDataXEle.Attribute("MenuItemId").Value);
            rptData.VoucherNo = reportDataXEle.Attribute("VoucherNo").Value;
            rptData.Branch = reportDataXEle.Attribute("Branch").Value;
            rptData.Time = reportDataXEle.Attribute("Time").Value;
            if (reportDataXEle.Attribute("BranchZone") != null)
            {
                rptData.BranchZone = reportDataXEle.Attribute("BranchZone").Value;                
            }
            if (reportDataXEle.Attribute("Location") != null)
            {
                rptData.Location = reportDataXEle.Attribute("Location").Value;
            }
            if (reportDataXEle.Attribute("Party") != null)
            {
                rptData.Party = reportDataXEle.Attribute("Party").Value;
            }
            if (reportDataXEle.Attribute("ProductCode") != null)
            {
                rptData.ProductCode = reportDataXEle.Attribute("ProductCode").Value;
            }
            if (reportDataXEle.Attribute("ProductDescription") != null)
            {
                rptData.ProductDescription = reportDataXEle.Attribute("ProductDescription").Value;
            }
            if (reportDataXEle.Attribute("ProductHSN") != null)
            {
                rptData.ProductHSN = reportDataXEle.Attribute("ProductHSN").Value;
            }
            rptData.BaseUnit = reportDataXEle.Attribute("BaseUnit").Value;
            if (reportDataXEle.Attribute("StorageBin") != null)
            {
                rptData.StorageBin = reportDataXEle.Attribute("StorageBin").Value;
            }
            if (reportDataXEle.Attribute("Color") != null)
            {
                rptData.Color = reportDataXEle.Attribute("Color").Value;
            }
            if (reportDataXEle.Attribute("Size") != null)
            {
                rptData.Size = reportDataXEle.Attribute("Size").Value;
            }
            if (reportDataXEle.Attribute("Brand") != null)
            {
                rptData.Brand = reportDataXEle.Attribute("Brand").Value;
            }
            if (reportDataXEle.Attribute("Category") != null)
            {
                rptData.Category = reportDataXEle.Attribute("Category").Value;
            }
            if (reportDataXEle.Attribute("SubCategory") != null)
            {
                rptData.SubCategory = reportDataXEle.Attribute("SubCategory").Value;
            }
            if (reportDataXEle.Attribute("ConsignmentNo") != null)
            {
                rptData.ConsignmentNo = reportDataXEle.Attribute("ConsignmentNo").Value;
            }
            if (reportDataXEle.Attribute("PartNo2") != null)
            {
                rptData.PartNo2 = reportDataXEle.Attribute("PartNo2").Value;
            }
            rptData.RefBillNo = reportDataXEle.Attribute("RefBillNo").Value;
            rptData.VoucherType = reportDataXEle.Attribute("VoucherType").Value;
            // The XML attribute names are short forms (RecQty, RecValue, IssQty, IssValue) while
            // the properties use the full names.
            rptData.ReceivedQty = Convert.ToDecimal(reportDataXEle.Attribute("RecQty").Value);
            rptData.ReceivedValue = Convert.ToDecimal(reportDataXEle.Attribute("RecValue").Value);
            rptData.IssuedQty = Convert.ToDecimal(reportDataXEle.Attribute("IssQty").Value);
            rptData.IssuedValue = Convert.ToDecimal(reportDataXEle.Attribute("IssValue").Value);
            if (reportDataXEle.Attribute("RMA") != null)
            {
                rptData.RMA = reportDataXEle.Attribute("RMA").Value;
            }
            if (reportDataXEle.Attribute("Narration1") != null)
            {
                rptData.Narration1 = reportDataXEle.Attribute("Narration1").Value;
            }
            if (reportDataXEle.Attribute("Narration2") != null)
            {
                rptData.Narration2 = reportDataXEle.Attribute("Narration2").Value;
            }
            if (reportDataXEle.Attribute("UserName") != null)
            {
                rptData.UserName = reportDataXEle.Attribute("UserName").Value;
            }
            if (reportDataXEle.Attribute("CostCentre") != null)
               rptData.CostCentre = reportDataXEle.Attribute("CostCentre").Value;
            return rptData;
        }
        /// <summary>
        /// Balances depend on list order, so the rows must already be in the order they will be
        /// shown; rows are changed in place and the same list is returned, and an empty list comes
        /// back untouched.
        /// </summary>
        public List<StockLedgerData> UpdateBalances(List<StockLedgerData> list)
        {
            // closingQty sums the received quantity and openingQty the issued quantity over all
            // rows so far, so each BalanceQty is the running stock after that row. Example: rows
            // received 10 issued 0, received 0 issued 4, received 5 issued 2 give balances 10, 6
            // and 9.
            decimal closingQty, openingQty;
            closingQty = 0;
            openingQty = 0;
            foreach (var item in list)
            {
                closingQty = closingQty + item.ReceivedQty;
                openingQty = openingQty + item.IssuedQty;
                decimal t = closingQty - openingQty;
                item.BalanceQty = t;
            }
            return list;
        }
        public void UpdateSummaryData(List<StockLedgerData> list, XElement formulaXEle)
        {
            // Totals over all rows; an empty list yields zero for each, and BalanceQty is total
            // received minus total issued, which equals the last running balance UpdateBalances
            // gives on the same rows.
            _summaryData.ReceivedQty = list.Sum(x => x.ReceivedQty);
            _summaryData.ReceivedValue = list.Sum(x => x.ReceivedValue);
            _summaryData.IssuedQty = list.Sum(x => x.IssuedQty);
            _summaryData.IssuedValue = list.Sum(x => x.IssuedValue);
            _summaryData.BalanceQty = _summaryData.ReceivedQty - _summaryData.IssuedQty;
            // Runs after the plain totals are set and receives the same _summaryData instance
            // together with the rows and the formula element.
            lh.GetSummaryDataForFormulaXEle(list, formulaXEle, _summaryData);
        }
        public void UpdateSummaryData(List<StockLedgerData> list)
        {
            // Same totals as the overload above, without the formula step.
            _summaryData.ReceivedQty = list.Sum(x => x.ReceivedQty);
            _summaryData.ReceivedValue = list.Sum(x => x.ReceivedValue);
            _summaryData.IssuedQty = list.Sum(x => x.IssuedQty);
            _summaryData.IssuedValue = list.Sum(x => x.IssuedValue);
            _summaryData.BalanceQty = _summaryData.ReceivedQty - _summaryData.IssuedQty;            
        }
        /// <summary>
        /// With no rows the result is an opening entry dated at the report's from-date with zero
        /// quantities. Otherwise the quantities of every Date value are added into one entry.
        /// </summary>
        public StockLedgerData GetOpenReportDataList(List<XElement> xlist)
        {
            StockLedgerData reportData = new StockLedgerData();
            // Distinct dates come only from elements that carry a Date attribute, in the order
            // first seen.
            List<string> distinct = xlist.Attributes("Date").Select(x => x.Value).Distinct().ToList();
            if (xlist.Count > 0)
            {
                decimal recQty = 0;
                decimal issQty = 0;
                foreach (String str in distinct)
                {
                    // reportData is replaced on each pass, so the returned entry keeps the Date
                    // and VoucherNo from the last call, and only its quantities are then
                    // overwritten with sums across all dates. Example: date A with input 5 and
                    // output 2, date B with input 3 and output 1 gives received 8, issued 3,
                    // balance 5.
                    reportData = GetOpReportData(xlist, str);
                    recQty += reportData.ReceivedQty;
                    issQty += reportData.IssuedQty;
                }
                reportData.ReceivedQty = recQty;
                reportData.IssuedQty = issQty;
                reportData.BalanceQty = recQty - issQty;
            }
            else
            {
                // FromDateAsyyyyMMdd must be set on _summaryData before this call for the opening
                // entry to carry the report's from-date; the quantities stay at their defaults.
                reportData.Date = _summaryData.FromDateAsyyyyMMdd;
                reportData.VoucherNo = "Opening";
            }
            return reportData;
        }
        private StockLedgerData GetOpReportData(List<XElement> xlist, string str)
        {
            StockLedgerData opData = new StockLedgerData();
            var root = new XElement("Data", xlist);
            foreach (XElement ele in xlist)
            {
                // Every element is visited and each overwrites the last, so the Date kept is that
                // of the final element in xlist, formatted with ToShortDateString in the current
                // culture.
                opData.Date = Convert.ToDateTime(ele.Attribute("Date").Value).ToShortDateString();
            }
            opData.VoucherNo = "Opening";
            // Sums InputQty and OutputQty over the elements whose Date text equals str exactly;
            // the sum is taken as double and goes through a string before becoming decimal, and an
            // element lacking either attribute throws.
            string inputQty = (from attrib in xlist
                               where attrib.Attribute("Date").Value.Equals(str)
                               select attrib.Attribute("InputQty").Value)
             .ToList().Sum(y => Convert.ToDouble(y)).ToString();

            string outputQty = (from attrb in xlist
                                where attrb.Attribute("Date").Value.Equals(str)
                                select attrb.Attribute("OutputQty").Value)
             .ToList().Sum(y => Convert.ToDouble(y)).ToString();
            opData.ReceivedQty = Convert.ToDecimal(inputQty);
            opData.IssuedQty = Convert.ToDecimal(outputQty);
            opData.BalanceQty = Convert.ToDecimal(opData.ReceivedQty - opData.IssuedQty);

            return opData;
        }
        public decimal GetFilterList(GarlaRex.ControlFactory.DevExpGridControl dgReport,
            List<StockLedgerData> list, string column)
        {            
            decimal dAmount = 0;
            // Any exception inside the try, including a failed parse of the cell text, is caught
            // and the method returns 0.
            try
            {                
                // The list argument is replaced, so the caller's list is neither read nor changed;
                // rows are gathered from the grid instead.
                list = new List<StockLedgerData>();
                // Walks visible rows in display order and skips group header rows, so only data
                // rows under the grid's current filter, sort and grouping are collected.
                for (int i = 0; i < dgReport.VisibleRowCount; i++)
                {
                    int rowHandle = dgReport.GetRowHandleByVisibleIndex(i);
                    if (!dgReport.IsGroupRowHandle(rowHandle))
                        list.Add(dgReport.GetRow(rowHandle) as StockLedgerData);
                }

                // Running balances are recomputed in displayed order, setting BalanceQty on the
                // row objects the grid returned.
                UpdateBalances(list);
                
                var cnt = list.Count;
                if (cnt > 0)
                {
                    // The display text at cnt - 1 in the given column is parsed as a decimal; with
                    // no rows the result stays 0.
                    string textValue = dgReport.GetCellDisplayText(cnt - 1, column);
                    dAmount = Convert.ToDecimal(textValue);
                }
            }
            catch (Exception ex)
            {
            }
            return dAmount;
        }
        /// <summary>
        /// Get Branch Selection List And Fill The Location List
        /// </summary>
        /// <returns></returns>
        public List<PrivoLia.ReportsModel.ReportSelectionCommonMstData> GetComboCheckBoxBranchList()
        {
            // LocationList is rebuilt from scratch on each call, so repeated calls do not pile up
            // duplicates; afterwards it holds the locations of every branch in BranchList.
            LocationList = new List<CommonMstData>();
            var comboCheckBoxList = new List<PrivoLia.ReportsModel.ReportSelectionCommonMstData>();
            // The entry with id 0 and text "All" always comes first, ahead of the branches in
            // BranchList order.
            comboCheckBoxList.Add(new PrivoLia.ReportsModel.ReportSelectionCommonMstData(0, "All"));

            foreach (var item in BranchList)
            {
                PrivoLia.ReportsModel.ReportSelectionCommonMstData data = new PrivoLia.ReportsModel.ReportSelectionCommonMstData(item.Id, item.Name);
                comboCheckBoxList.Add(data);                
                // A new ConfigurationHelper is created for each branch to fetch that branch's
                // locations.
                LocationList.AddRange(new GarlaRex.Helpers.ConfigurationHelper().GetLocationsListToARequiredBranch(item.Id));
            }
            return comboCheckBoxList;
        }
        /// <summary>
        /// Get Location Selection List And Fill The Storage Bin List
        /// </summary>
        /// <returns></returns>
        public List<PrivoLia.ReportsModel.ReportSelectionCommonMstData> GetComboCheckBoxLocationList()
        {
            // StorageBinList is reset and refilled from the current LocationList, so
            // GetComboCheckBoxBranchList must run first for any locations to be present.
            StorageBinList = new List<CommonMstData>();
            var comboCheckBoxList = new List<PrivoLia.ReportsModel.ReportSelectionCommonMstData>();
            comboCheckBoxList.Add(new PrivoLia.ReportsModel.ReportSelectionCommonMstData(0, "All"));
            foreach (var item in LocationList)
            {
                PrivoLia.ReportsModel.ReportSelectionCommonMstData data = new PrivoLia.ReportsModel.ReportSelectionCommonMstData(item.Id, item.Name);
                comboCheckBoxList.Add(data);
                // Only the location id is passed when looking up the bins.
                StorageBinList.AddRange(new GarlaRex.Helpers.ConfigurationHelper().GetStorageBinsListToARequiredBranchAndLocation(item.Id));
            }
            return comboCheckBoxList;
        }
        /// <summary>
        /// Get Storage Bin Selection List
        /// </summary>
        /// <returns></returns>
        public List<PrivoLia.ReportsModel.ReportSelectionCommonMstData> GetComboCheckBoxStorageBinList()
        {
            // Reads StorageBinList as left by GetComboCheckBoxLocationList; if that has not run,
            // only the "All" entry is returned.
            var comboCheckBoxList = new List<PrivoLia.ReportsModel.ReportSelectionCommonMstData>();
            comboCheckBoxList.Add(new PrivoLia.ReportsModel.ReportSelectionCommonMstData(0, "All"));
            foreach (var item in StorageBinList)
            {
                PrivoLia.ReportsModel.ReportSelectionCommonMstData data = new PrivoLia.ReportsModel.ReportSelectionCommonMstData(item.Id, item.Name);
                comboCheckBoxList.Add(data);
            }
            return comboCheckBoxList;
        }
        #endregion Privates
    }
}
