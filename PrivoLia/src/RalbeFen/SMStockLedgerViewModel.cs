/*
 * Prepares the data behind a stock ledger report for one product over a date range. The
 * constructor loads lookup lists through ListHelper. The filter builders produce a
 * ReportData/Options element carrying the product, the dates and either the logged-in user id or
 * one entry per branch. Result rows are turned into SMStockLedgerData objects numbered from 1;
 * UpdateBalances then adds running balances and UpdateSummaryData fills totals into _summaryData,
 * which is also the single item of summaryDataSource. A separate opening row is built from rows
 * grouped by date, falling back to an empty row dated at _summaryData.FromDateAsyyyyMMdd.
 */
using PrivoLia;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using ListHelper = TalleTor.Helpers.ListHelper;

namespace RalbeFen
{
    public class SMStockLedgerViewModel
    {
        #region Public Properties...

        /// <summary>
        /// This object is also placed in summaryDataSource by the constructor, so UpdateSummaryData
        /// changes show there without re-adding; assigning a new object to this field would break
        /// that link.
        /// </summary>
        public SMStockLedgerData _summaryData;

        public List<SMStockLedgerData> reportDataSource;
        public List<SMStockLedgerData> summaryDataSource;

        public List<CommonMstData> ProductsList;
        public List<CommonMstData> ProductsListOnlyInventory;
        public List<CommonMstData> BranchList;
        public List<CommonMstData> BrandList;
        public List<CommonMstData> CategoryList;
        public List<CommonMstData> SubCategoryList;

        public List<CommonMstData> ColorList;
        public List<CommonMstData> SizeList;

        #endregion "Public Properties..."

        #region Private Properties...

        ListHelper lh;
        TrailVersionHelper tvh;

        #endregion "Private Properties..."

        #region Constructors...

        /// <summary>
        /// BranchList starts empty here, so the branch-wise filter carries no branches and the
        /// combo list holds only "All" until a caller fills it.
        /// </summary>
        public SMStockLedgerViewModel()
        {
            _summaryData = new SMStockLedgerData();

            reportDataSource = new List<SMStockLedgerData>();
            summaryDataSource = new List<SMStockLedgerData>();

            summaryDataSource.Add(_summaryData);
            
            lh = new ListHelper();
            tvh = new TrailVersionHelper();

            BranchList = new List<CommonMstData>();

            ComboCheckBoxBranchList = new List<ReportSelectionCommonMstData>();

            // Product lists are queried for both product groups and products.
            List<int> levelNos = new List<int>();
            levelNos.Add(Convert.ToInt32(LandevelEnums.MstTypeId.ProductGroup));
            levelNos.Add(Convert.ToInt32(LandevelEnums.MstTypeId.Product));

            // The same type ids are queried twice, once with the Primary master type and once with
            // Inventory, giving two separate lists.
            ProductsList = lh.GetTop50MastersFromDataBase(levelNos, LandevelEnums.MasterType.Primary);
            ProductsListOnlyInventory = lh.GetTop50MastersFromDataBase(levelNos, LandevelEnums.MasterType.Inventory);

            BrandList = lh.GetCommonMstDataList(LandevelEnums.MstTypeId.Brand);
            CategoryList = lh.GetCommonMstDataList(LandevelEnums.MstTypeId.Category);
            SubCategoryList = lh.GetCommonMstDataList(LandevelEnums.MstTypeId.SubCategory);

            ColorList = lh.GetCommonMstDataList(LandevelEnums.MstTypeId.Color);
            SizeList = lh.GetCommonMstDataList(LandevelEnums.MstTypeId.Size);

        }

        public SMStockLedgerViewModel(long productId, string fromDate, string toDate)
        {


        }

        #endregion "Constructors..."

        #region ReportData Operation Methods...

        /// <summary>
        /// The user id comes from the static LoginUserSession, so the filter reflects whoever is
        /// logged in when this runs.
        /// </summary>
        public XElement GetReportFilterXElement(long productId, string fromDate, string toDate)
        {
            XElement data = new XElement("ReportData",
                                            new XElement("Options",
                                                            new XAttribute("ProductId", productId),
                                                            new XAttribute("FromDate", fromDate),
                                                            new XAttribute("ToDate", toDate),
                                                            new XAttribute("UserId", LoginUserSession._userId)
                                                        )
                                         );

            return data;
        }

        /// <summary>
        /// One OptionsData element per branch is appended beside Options, not inside it; for
        /// branches with ids 3 and 7 the result is Options, OptionsData BranchId=3, OptionsData
        /// BranchId=7. This variant writes no UserId.
        /// </summary>
        public XElement GetReportFilterXElementForUserApplicableBranchWise(long productId, string fromDate, string toDate)
        {
            XElement data = new XElement("ReportData",
                                            new XElement("Options",
                                                            new XAttribute("ProductId", productId),
                                                            new XAttribute("FromDate", fromDate),
                                                            new XAttribute("ToDate", toDate)
                                                        )
                                         );

            if (BranchList != null && BranchList.Count > 0)
            {
                foreach (CommonMstData b in BranchList)
                {
                    XElement branchXEle = new XElement("OptionsData",
                                                        new XAttribute("BranchId", b.Id)
                                                      );

                    data.Add(branchXEle);
                }
            }

            return data;
        }

        /// <summary>
        /// Each direct child of dataXEle becomes one row, numbered from 1 in document order;
        /// formulaXEle is passed through, but GetReportData does not read it.
        /// </summary>
        public List<SMStockLedgerData> GetReportDataList(XElement dataXEle, XElement formulaXEle)
        {
            int n = 0;

            List<SMStockLedgerData> reportDataList = new List<SMStockLedgerData>();

            foreach (var data in dataXEle.Elements())
            {
                n++;

                SMStockLedgerData reportData = GetReportData(data, formulaXEle);

                reportData.RNo = n;

                reportDataList.Add(reportData);
            }

            return reportDataList;
        }

        /// <summary>
        /// Date, VS, VN, MenuItemId, VoucherNo, Branch, Time, BaseUnit, RefBillNo, VoucherType and
        /// the four quantity and value attributes are read directly, so a row without any of them
        /// throws NullReferenceException; the other attributes are checked and left unset when
        /// absent.
        /// </summary>
        private SMStockLedgerData GetReportData(XElement reportDataXEle, XElement formulaXEle)
        {
            SMStockLedgerData data = new SMStockLedgerData();

            data.Date = reportDataXEle.Attribute("Date").Value;
            data.VS = reportDataXEle.Attribute("VS").Value;
            data.VN = reportDataXEle.Attribute("VN").Value;
            data.MenuItemId = Convert.ToInt32(reportDataXEle.Attribute("MenuItemId").Value);
            data.VoucherNo = reportDataXEle.Attribute("VoucherNo").Value;
            data.Branch = reportDataXEle.Attribute("Branch").Value;
            data.Time = reportDataXEle.Attribute("Time").Value;
            if (reportDataXEle.Attribute("UserName") != null)
                data.UserName = reportDataXEle.Attribute("UserName").Value;

            if (reportDataXEle.Attribute("BranchZone") != null)
            {
                data.BranchZone = reportDataXEle.Attribute("BranchZone").Value;
            }

            if (reportDataXEle.Attribute("Location") != null)
            {
                data.Location = reportDataXEle.Attribute("Location").Value;
            }

            if (reportDataXEle.Attribute("Party") != null)
            {
                data.Party = reportDataXEle.Attribute("Party").Value;
            }

            data.BaseUnit = reportDataXEle.Attribute("BaseUnit").Value;

            if (reportDataXEle.Attribute("StorageBin") != null)
            {
                data.StorageBin = reportDataXEle.Attribute("StorageBin").Value;
            }

            if (reportDataXEle.Attribute("Brand") != null)
            {
                data.Brand = reportDataXEle.Attribute("Brand").Value;
            }

            if (reportDataXEle.Attribute("Category") != null)
            {
                data.Category = reportDataXEle.Attribute("Category").Value;
            }

            if (reportDataXEle.Attribute("SubCategory") != null)
            {
                data.SubCategory = reportDataXEle.Attribute("SubCategory").Value;
            }

            data.RefBillNo = reportDataXEle.Attribute("RefBillNo").Value;
            data.VoucherType = reportDataXEle.Attribute("VoucherType").Value;

            // The source attributes use the short names RecQty, RecValue, IssQty and IssValue;
            // Convert.ToDecimal parses them with the current culture.
            data.ReceivedQty = Convert.ToDecimal(reportDataXEle.Attribute("RecQty").Value);
            data.ReceivedValue = Convert.ToDecimal(reportDataXEle.Attribute("RecValue").Value);

            data.IssuedQty = Convert.ToDecimal(reportDataXEle.Attribute("IssQty").Value);
            data.IssuedValue = Convert.ToDecimal(reportDataXEle.Attribute("IssValue").Value);

            return data;
        }

        /// <summary>
        /// Works in list order and changes the rows in place, returning the same list. For
        /// receipts/issues of 10/0, 0/4 and 5/2 the balances are 10, 6 and 9. An opening quantity
        /// is not included unless its row is already in the list.
        /// </summary>
        public List<SMStockLedgerData> UpdateBalances(List<SMStockLedgerData> list)
        {
            decimal balRecQty = 0;
            decimal balIssQty = 0;

            foreach (var repData in list)
            {
                balRecQty += repData.ReceivedQty;
                balIssQty += repData.IssuedQty;

                // The balance is taken from the cumulative totals rather than by adding to the
                // previous row, so each row's value depends only on the rows before it.
                decimal _balanceQty = balRecQty - balIssQty;

                repData.BalanceQty = _balanceQty;
            }

            return list;
        }

        /// <summary>
        /// Totals the received and issued quantities and values over the list, sets BalanceQty to
        /// receipts minus issues, then lets ListHelper add formula-driven figures into the same
        /// _summaryData object.
        /// </summary>
        public void UpdateSummaryData(List<SMStockLedgerData> list, XElement formulaXEle)
        {
            _summaryData.ReceivedQty = list.Sum(x => x.ReceivedQty);
            _summaryData.ReceivedValue = list.Sum(x => x.ReceivedValue);

            _summaryData.IssuedQty = list.Sum(x => x.IssuedQty);
            _summaryData.IssuedValue = list.Sum(x => x.IssuedValue);

            _summaryData.BalanceQty = _summaryData.ReceivedQty - _summaryData.IssuedQty;

            lh.GetSummaryDataForFormulaXEle(list, formulaXEle, _summaryData);
        }

        /// <summary>
        /// Same totals as the formula overload, without any formula handling.
        /// </summary>
        public void UpdateSummaryData(List<SMStockLedgerData> list)
        {
            _summaryData.ReceivedQty = list.Sum(x => x.ReceivedQty);
            _summaryData.ReceivedValue = list.Sum(x => x.ReceivedValue);

            _summaryData.IssuedQty = list.Sum(x => x.IssuedQty);
            _summaryData.IssuedValue = list.Sum(x => x.IssuedValue);

            _summaryData.BalanceQty = _summaryData.ReceivedQty - _summaryData.IssuedQty;            
        }

        /// <summary>
        /// With no opening rows, returns an empty opening row dated at the report start date.
        /// Otherwise each date is processed in turn and the quantities of all dates are added
        /// into one opening row.
        /// </summary>
        public SMStockLedgerData GetOpenReportDataList(List<XElement> xlist)
        {
            // In the non-empty branch this starting object is replaced by the row for the last
            // distinct date, so only that row's Date and VoucherNo survive into the result.
            SMStockLedgerData repData = new SMStockLedgerData();
                       
            // Distinct dates are taken in first-seen order, so each date is summed once even when
            // several elements share it.
            List<string> lstr = xlist.Attributes("Date").Select(x => x.Value).ToList();
            if(xlist.Count > 0)
            {
                decimal recQty = 0;
                decimal issQty = 0;
                // With elements A(in 5, out 1), A(in 2, out 0) and B(in 3, out 4), date A gives
                // 7/1 and B gives 3/4, so the opening row holds 10 received, 5 issued and a
                // balance of 5.
                foreach (string str in lstr.Distinct())
                {
                    repData = GetOpReportData(xlist, str);
                    recQty += repData.ReceivedQty;
                    issQty += repData.IssuedQty;
                }
                repData.ReceivedQty = recQty;
                repData.IssuedQty = issQty;
                repData.BalanceQty = recQty - issQty;
            }
            else
            {
                // With no opening elements the row carries the report start date and zero
                // quantities.
                repData.Date = _summaryData.FromDateAsyyyyMMdd;
                repData.VoucherNo = "Opening";
            }

            return repData;
        }

        /// <summary>
        /// Sums InputQty and OutputQty over the elements whose Date text equals str, passing
        /// through double, then string, then decimal; a missing Date, InputQty or OutputQty
        /// attribute throws.
        /// </summary>
        private SMStockLedgerData GetOpReportData(List<XElement> xlist, string str)
        {
            SMStockLedgerData data = new SMStockLedgerData();

            XElement dataXEle = new XElement("Data", xlist);

            foreach (XElement x in xlist)
            {
                // After the loop Date holds the last element of the whole list, not the last one
                // matching str, formatted with ToShortDateString in the current culture.
                data.Date = Convert.ToDateTime(x.Attribute("Date").Value).ToShortDateString();
            }

            data.VoucherNo = "Opening";
            string sumInQty = (xlist.Where(x => x.Attribute("Date").Value.Equals(str)).ToList().Sum(y => Convert.ToDouble(y.Attribute("InputQty").Value))).ToString();
            string sumOutQty = (xlist.Where(x => x.Attribute("Date").Value.Equals(str)).ToList().Sum(y => Convert.ToDouble(y.Attribute("OutputQty").Value))).ToString();

            data.ReceivedQty = Convert.ToDecimal(sumInQty);
            data.IssuedQty = Convert.ToDecimal(sumOutQty);
            data.BalanceQty = Convert.ToDecimal(data.ReceivedQty - data.IssuedQty);

            return data;
        }

        #endregion "ReportData Operation Methods..."

        #region ComboCheckBox Data Operation Methods...

        /// <summary>
        /// Set to an empty list by the constructor; GetComboCheckBoxBranchList returns a new list
        /// and does not assign it here.
        /// </summary>
        public List<ReportSelectionCommonMstData> ComboCheckBoxBranchList;

        /// <summary>
        /// Builds a fresh list headed by an "All" entry with id 0, followed by one entry per branch
        /// in BranchList order; BranchList must not be null.
        /// </summary>
        public List<ReportSelectionCommonMstData> GetComboCheckBoxBranchList()
        {
            List<ReportSelectionCommonMstData> branchList = new List<ReportSelectionCommonMstData>();
            branchList.Add(new ReportSelectionCommonMstData(0, "All"));

            foreach (CommonMstData md in BranchList)
            {
                ReportSelectionCommonMstData nd = new ReportSelectionCommonMstData(md.Id, md.Name);
                branchList.Add(nd);
            }

            return branchList;
        }

        #endregion "ComboCheckBox Data Operation Methods..."
    }
}
