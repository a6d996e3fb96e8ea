/*
 * Builds and post-processes the data behind a jewellery stock ledger report. Filter XElements are
 * built from a product, a date range, and either the session user or the branches in BranchList.
 * Ledger rows that come back as XML are parsed into StockLedgerJewelleryData objects and numbered
 * in order. Running balances are then recomputed, and totals are written into one summary object
 * that summaryDataSource shares. The branch, location and storage-bin selection lists cascade:
 * each builder refills the list the next one reads, so they must be called in that order once
 * BranchList holds branches.
 */
using DevExpress.Xpf.Grid;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
namespace RalbeFen.Reports.StockLedgerReports
{
    public class StockLedgerJewelleryViewModel
    {
        /// <summary>
        /// Totals row; the constructor places this same instance in summaryDataSource, so
        /// UpdateSummaryData changes what that list shows without re-adding it.
        /// </summary>
        public StockLedgerJewelleryData _summaryData;
        public List<StockLedgerJewelleryData> reportDataSource;
        public List<StockLedgerJewelleryData> summaryDataSource;
        public List<CommonMstData> ProductsList;
        public List<CommonMstData> ProductsListOnlyInventory;
        /// <summary>
        /// Starts empty and is only read here, so it must be filled from outside before the
        /// branch-wise filter or the selection lists are built.
        /// </summary>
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

        public List<ReportSelectionCommonMstData> ComboCheckBoxBranchList;
        public List<ReportSelectionCommonMstData> ComboCheckBoxLocationList;
        public List<ReportSelectionCommonMstData> ComboCheckBoxStorageBinhList;
        /// <summary>
        /// Products are loaded for both finished-product types, once with MasterType.Master and
        /// once with MasterType.Inventory, while attribute masters such as brand and size are
        /// loaded by their type id.
        /// </summary>
        public StockLedgerJewelleryViewModel()
        {
            _summaryData = new StockLedgerJewelleryData();
            reportDataSource = new List<StockLedgerJewelleryData>();
            summaryDataSource = new List<StockLedgerJewelleryData>();
            summaryDataSource.Add(_summaryData);
            lh = new ListHelper();
            tvh = new TrailVersionHelper();
            BranchList = new List<CommonMstData>();
            LocationList = new List<CommonMstData>();
            StorageBinList = new List<CommonMstData>();
            ComboCheckBoxBranchList = new  List<ReportSelectionCommonMstData>();
            List<int> idList = new List<int>();
            idList.Add(Convert.ToInt32(MstTypeId.MstTypeIdMultiFinishedProduct));
            idList.Add(Convert.ToInt32(MstTypeId.MstTypeIdSingleFinishedProduct));
            ProductsList = lh.GetTop50MastersFromDataBase(idList, MasterType.Master);
            ProductsListOnlyInventory = lh.GetTop50MastersFromDataBase(idList, MasterType.Inventory);
            BrandList = lh.GetCommonMstDataList(MstTypeId.MstTypeIdBrand);
            CategoryList = lh.GetCommonMstDataList(MstTypeId.MstTypeIdCategory);
            SubCategoryList = lh.GetCommonMstDataList(MstTypeId.MstTypeIdSubCategory);
            ColorList = lh.GetCommonMstDataList(MstTypeId.MstTypeIdColor);
            SizeList = lh.GetCommonMstDataList(MstTypeId.MstTypeIdSize);
        }

        /// <summary>
        /// The fromDate and toDate strings go into the attributes unchanged, so the caller decides
        /// their format; the session user id is added alongside them.
        /// </summary>
        public XElement GetReportFilterXElement(long productId, string fromDate, string toDate)
        {
            XElement reportDataXEle = new XElement("ReportData",
                new XElement("Options",
                new XAttribute("ProductId", productId),
                new XAttribute("FromDate", fromDate),
                new XAttribute("ToDate", toDate),
                new XAttribute("UserId", LoginUserSession._userId)));
            return reportDataXEle;
        }

        /// <summary>
        /// Unlike GetReportFilterXElement, this omits UserId and instead adds one OptionsData child
        /// per branch, e.g. BranchList ids 3 and 7 give two children with BranchId 3 and 7; an
        /// empty or null BranchList leaves only Options.
        /// </summary>
        public XElement GetReportFilterXElementForUserApplicableBranchWise(long productId, string fromDate, string toDate)
        {
            XElement reportDataXEle = new XElement("ReportData",
                new XElement("Options",
                new XAttribute("ProductId", productId),
                new XAttribute("FromDate", fromDate),
                new XAttribute("ToDate", toDate)));
            if (BranchList != null && BranchList.Count > 0)
            {
                foreach (var item in BranchList)
                {
                    XElement optionsDataXEle = new XElement("OptionsData",
                        new XAttribute("BranchId", item.Id));
                    reportDataXEle.Add(optionsDataXEle);
                }
            }
            return reportDataXEle;
        }

      
        /// <summary>
        /// Each child element of dataXEle becomes one row, and RNo is set to its 1-based position
        /// in document order, so the first element gets 1.
        /// </summary>
        public List<StockLedgerJewelleryData> GetReportDataListForJewellery(XElement dataXEle, XElement formulaXEle)
        {
            var RNo = 0;
            List<StockLedgerJewelleryData> list = new List<StockLedgerJewelleryData>();
            foreach (var reportDataXEle in dataXEle.Elements())
            {
                RNo = RNo + 1;
                StockLedgerJewelleryData obj = GetReportDataforjewellery(reportDataXEle, formulaXEle);
                obj.RNo = RNo;
                list.Add(obj);
            }
            return list;
        }
        /// <summary>
        /// Date, Branch, VoucherNo, BaseUnit, RecQty, RecValue, Qty, RawWeight, GrossWeight,
        /// TransId, RNo, MenuItemId, IssQty, IssValue and BalanceQty are read without null checks,
        /// so a missing one throws NullReferenceException. Location, StorageBin, Party,
        /// StonesWeight and TotalWeight keep their defaults when absent. Numeric text is parsed
        /// with the current culture.
        /// </summary>
        private StockLedgerJewelleryData GetReportDataforjewellery(XElement reportDataXEle, XElement formulaXEle)
        {
            StockLedgerJewelleryData obj = new StockLedgerJewelleryData();
            obj.Date = reportDataXEle.Attribute("Date").Value;
            obj.Branch = reportDataXEle.Attribute("Branch").Value;
            if (reportDataXEle.Attribute("Location")!= null)
            {
                obj.Location = reportDataXEle.Attribute("Location").Value;
            }
            if(reportDataXEle.Attribute("StorageBin")!=null)
            {
                obj.StorageBin = reportDataXEle.Attribute("StorageBin").Value;
            }
            obj.VoucherNo = reportDataXEle.Attribute("VoucherNo").Value;
            if(reportDataXEle.Attribute("Party")!=null)
            {
                obj.Party = reportDataXEle.Attribute("Party").Value;
            }
            obj.BaseUnit = reportDataXEle.Attribute("BaseUnit").Value;
            obj.ReceivedQty = Convert.ToDecimal(reportDataXEle.Attribute("RecQty").Value);
            obj.ReceivedValue = Convert.ToDecimal(reportDataXEle.Attribute("RecValue").Value);
            obj.Qty = Convert.ToDecimal(reportDataXEle.Attribute("Qty").Value);
            obj.RawWeight = Convert.ToDecimal(reportDataXEle.Attribute("RawWeight").Value);
            if(reportDataXEle.Attribute("StonesWeight") != null)
            obj.StonesWeight = Convert.ToDecimal(reportDataXEle.Attribute("StonesWeight").Value);
            obj.GrossWeight = Convert.ToDecimal(reportDataXEle.Attribute("GrossWeight").Value);
            obj.TransId = Convert.ToInt64(reportDataXEle.Attribute("TransId").Value);
            // The XML's RNo attribute is stored as TransRNO, so it is kept apart from the display
            // row number that GetReportDataListForJewellery assigns afterwards.
            obj.TransRNO = Convert.ToInt32(reportDataXEle.Attribute("RNo").Value);
            obj.MenuItemId = Convert.ToInt32(reportDataXEle.Attribute("MenuItemId").Value);
            if (reportDataXEle.Attribute("TotalWeight") != null)
            {
                obj.TotalWeight = Convert.ToDecimal(reportDataXEle.Attribute("TotalWeight").Value);
            }            
            obj.IssuedQty = Convert.ToDecimal(reportDataXEle.Attribute("IssQty").Value);
            obj.IssuedValue = Convert.ToDecimal(reportDataXEle.Attribute("IssValue").Value);
            // BalanceQty is taken from the XML here, but UpdateBalances overwrites it whenever it
            // is run on the list.
            obj.BalanceQty = Convert.ToDecimal(reportDataXEle.Attribute("BalanceQty").Value);
            return obj;
        }

        /// <summary>
        /// Works in place and returns the same list, so each row's BalanceQty is the cumulative
        /// received minus cumulative issued up to that row in list order. For example, received 10,
        /// 0, 5 and issued 0, 4, 2 give balances 10, 6, 9.
        /// </summary>
        public List<StockLedgerJewelleryData> UpdateBalances(List<StockLedgerJewelleryData> list)
        {
            decimal receivedTotal = 0;
            decimal issuedTotal = 0;
            foreach (var item in list)
            {
                receivedTotal = receivedTotal + item.ReceivedQty;
                issuedTotal = issuedTotal + item.IssuedQty;
                decimal balance = receivedTotal - issuedTotal;
                item.BalanceQty = balance;
            }
            return list;
        }



        /// <summary>
        /// BalanceQty is derived from the two quantity totals rather than summed, so it matches the
        /// last running balance only when no opening row is excluded from the list.
        /// </summary>
        public void UpdateSummaryData(List<StockLedgerJewelleryData> list, XElement formulaXEle)
        {
            _summaryData.ReceivedQty = list.Sum(x => x.ReceivedQty);
            _summaryData.ReceivedValue = list.Sum(x => x.ReceivedValue);
            _summaryData.IssuedQty = list.Sum(x => x.IssuedQty);
            _summaryData.IssuedValue = list.Sum(x => x.IssuedValue);
            _summaryData.BalanceQty = _summaryData.ReceivedQty - _summaryData.IssuedQty;
            // The summary object is passed to the list helper together with the formula element,
            // after the four totals are set.
            lh.GetSummaryDataForFormulaXEle(list, formulaXEle, _summaryData);
        }

        /// <summary>
        /// When xlist is empty, the returned row has zero quantities, the summary's from-date, and
        /// VoucherNo "Opening".
        /// </summary>
        public StockLedgerJewelleryData GetOpenReportDataList(List<XElement> xlist)
        {
            StockLedgerJewelleryData openModel = new StockLedgerJewelleryData();
              List<string> strList = xlist.Attributes("Date").Select(x => x.Value).ToList();
                 // The quantities of every Date value in xlist are added into one opening row.
                 if (xlist.Count > 0)
                 {
                     decimal recQty = 0;
                     decimal issQty = 0;
                     foreach(var str in strList.Distinct())
                     {
                       // openModel is replaced on each pass, so the returned row keeps the Date
                       // and VoucherNo of the last call, and only its quantities are overwritten
                       // with the sums gathered below.
                       openModel = GetOpReportData(xlist, str);
                       recQty += openModel.ReceivedQty;
                       issQty += openModel.IssuedQty;
                     }                 
                     openModel.ReceivedQty = recQty;
                     openModel.IssuedQty = issQty;
                     openModel.BalanceQty = recQty - issQty;
                 }                  
                else
                { 
                    openModel.Date = _summaryData.FromDateAsyyyyMMdd;
                    openModel.VoucherNo = "Opening";
                }
            return openModel;
        }

        /// <summary>
        /// Every element in xlist must carry Date, InputQty and OutputQty, or the reads below
        /// throw.
        /// </summary>
        private StockLedgerJewelleryData GetOpReportData(List<XElement> xlist, string str)
        {
            StockLedgerJewelleryData model = new StockLedgerJewelleryData();
            XElement data = new XElement("Data", xlist);
          

            // Each pass overwrites Date, so the row ends up with the last element's Date,
            // reformatted as a short date string.
            foreach (var xe in xlist)
            {
                model.Date = Convert.ToDateTime(xe.Attribute("Date").Value).ToShortDateString();
            }
            model.VoucherNo = "Opening";
            // Only elements whose raw Date text exactly equals str are summed, e.g. InputQty 3 and
            // 2 under that date give a ReceivedQty of 5. The sum is made in double, turned into
            // text, and then parsed into decimal.
            string receivedTotal = xlist.Where(x=>x.Attribute("Date").Value.Equals(str)).ToList().Sum(y => Convert.ToDouble(y.Attribute("InputQty").Value)).ToString();
            string issuedTotal = xlist.Where(x => x.Attribute("Date").Value.Equals(str)).ToList().Sum(y => Convert.ToDouble(y.Attribute("OutputQty").Value)).ToString();
            model.ReceivedQty = Convert.ToDecimal(receivedTotal);
            model.IssuedQty = Convert.ToDecimal(issuedTotal);
            model.BalanceQty = Convert.ToDecimal(model.ReceivedQty - model.IssuedQty);
            return model;
        }

        /// <summary>
        /// Gathers the grid's visible non-group rows in visible order, recomputes their running
        /// balances, and reads the display text of the given column. Passing count - 1 as the row
        /// argument leads to that cell, whose text must parse as a decimal or Convert throws. With
        /// no visible data rows the result is 0.
        /// </summary>
        public decimal GetFilterList(DevExpGridControl dgReport, List<StockLedgerJewelleryData> list, string column)
        {
            list = new List<StockLedgerJewelleryData>();
            decimal openingBalance;
            int count;
           

            for (int i = 0; i < dgReport.VisibleRowCount; i++)
            {
                int rowHandle = dgReport.GetRowHandleByVisibleIndex(i);
                if (!dgReport.IsGroupRowHandle(rowHandle))
                    list.Add(dgReport.GetRow(rowHandle) as StockLedgerJewelleryData);
            }
            UpdateBalances(list);
            count = list.Count;
            if (count > 0)
            {
                openingBalance = Convert.ToDecimal(dgReport.GetCellDisplayText(count - 1, column));                
            }
            else
            {
                openingBalance = 0;
            }
            return openingBalance;
        }

        /// <summary>
        /// Uses the same three attribute names that GetReportDataforjewellery reads from each
        /// ledger row, plus the session user id.
        /// </summary>
        public XElement GetStoneDeatilsDataXElement(int menuItemId, long transId, int rNo)
        {
            XElement StonetDataXEle = new XElement("StonetData",
                 new XAttribute("MenuItemId", menuItemId),
                 new XAttribute("TransId", transId),
                 new XAttribute("RNo", rNo),
                 new XAttribute("UserId", LoginUserSession._userId)
                 );
            return StonetDataXEle;
        }

        /// <summary>
        /// Each list starts with an entry (0, "All") and then one entry per branch. LocationList is
        /// rebuilt from the locations of every branch, which GetComboCheckBoxLocationList then
        /// reads.
        /// </summary>
        public List<ReportSelectionCommonMstData> GetComboCheckBoxBranchList()
        {
            LocationList = new List<CommonMstData>();
            var ComboCheckBoxList = new List<ReportSelectionCommonMstData>();
            ComboCheckBoxList.Add(new ReportSelectionCommonMstData(0, "All"));
            foreach (var item in BranchList)
            {
                ReportSelectionCommonMstData obj = new ReportSelectionCommonMstData(item.Id, item.Name);
                ComboCheckBoxList.Add(obj);
                LocationList.AddRange(new ConfigurationHelper().GetLocationsListToARequiredBranch(item.Id));                
            }
            return ComboCheckBoxList;
        }

        /// <summary>
        /// Reads the LocationList built by GetComboCheckBoxBranchList and rebuilds StorageBinList
        /// from the bins of each location, so calling it first uses whatever LocationList held
        /// before.
        /// </summary>
        public List<ReportSelectionCommonMstData> GetComboCheckBoxLocationList()
        {
            StorageBinList = new List<CommonMstData>();
            var ComboCheckBoxList = new List<ReportSelectionCommonMstData>();
            ComboCheckBoxList.Add(new ReportSelectionCommonMstData(0, "All"));
            foreach (var item in LocationList)
            {
                ReportSelectionCommonMstData obj = new ReportSelectionCommonMstData(item.Id, item.Name);
                ComboCheckBoxList.Add(obj);
                StorageBinList.AddRange(new ConfigurationHelper().GetStorageBinsListToARequiredBranchAndLocation(item.Id));
            }
            return ComboCheckBoxList;
        }

        /// <summary>
        /// Reads StorageBinList as the previous builder left it and adds the "All" entry ahead of
        /// one entry per bin.
        /// </summary>
        public List<ReportSelectionCommonMstData> GetComboCheckBoxStorageBinList()
        {
            var ComboCheckBoxList = new List<ReportSelectionCommonMstData>();
            ComboCheckBoxList.Add(new ReportSelectionCommonMstData(0, "All"));
            foreach (var item in StorageBinList)
            {
                ReportSelectionCommonMstData obj = new ReportSelectionCommonMstData(item.Id, item.Name);
                ComboCheckBoxList.Add(obj);   
            }
            return ComboCheckBoxList;
        }
    }
}
