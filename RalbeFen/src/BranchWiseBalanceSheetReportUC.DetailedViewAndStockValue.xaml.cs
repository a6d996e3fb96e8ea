/*
 * Builds the branch-wise detailed view of a balance sheet report and works out a FIFO stock value.
 * The detail button checks that one to ten branches are selected and calls
 * DataGridValuesGettingProcess once for each. It then runs GetBranches, GroupingAccounts and
 * LoadingTree, which turn branchWiseList into the ordered finalList that the grid shows.
 * GetStkValue reads the company's valuation setting and, for method 2, runs input and output
 * queries for the as-at date and stores the sum of quantity times price in stkValue.
 * GetFinalListData and its company-wise twin offset output quantities against input rows per
 * product, with GetFinalListData also splitting by bin.
 */
using DevExpress.Xpf.Grid;
using PrivoLia;
using PrivoLia.ReportsModel;
using GarlaRex;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for BranchWiseBalanceSheetReportUC.xaml
    /// </summary>
    public partial class BranchWiseBalanceSheetReportUC : UserControl, IReport
    {
        /// <summary>
        /// The steps run in a fixed order. Earlier values and branchWiseList are cleared before the
        /// branch loop, so rows from a previous run are not mixed with the new selection. Setting
        /// isSummary to false marks the non-summary mode for the other members of this class.
        /// </summary>
        private void btnDetailedView_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                ClearingValues();
                isSummary = false;
                branchWiseList.Clear();
                // This runs while _viewModel._reportDataSource still holds the previous report
                // rows, before the source is replaced below.
                UpdateSummaryData(_viewModel._reportDataSource, 0);

                // Only branches whose Selected flag is set in the combo check box list take part.
                var SelectedBranch = _viewModel.ComboCheckBoxBranchList.Where(x => x.Selected);

                List<ReportSelectionCommonMstData> branchList = SelectedBranch.ToList();
                if (branchList != null && branchList.Count() > 0)
                {
                    // Ten is the limit. With eleven or more, a message is shown and the report is
                    // cleared instead of loaded.
                    if (branchList.Count() <= 10)
                    {
                        // The counter is 1-based, so the first branch passes 1, the second 2, and
                        // so on, along with its Id.
                        int loopCount = 0;
                        foreach (var item in branchList)
                        {
                            loopCount = loopCount + 1;
                            DataGridValuesGettingProcess(loopCount, item.Id);
                        }

                        // When no rows were produced, one empty BalanceSheetReportData is added so
                        // the next block still builds the tree and grid around an empty row.
                        if (branchWiseList != null && branchWiseList.Count() == 0)
                        {
                            BalanceSheetReportData branchWiseItem = new BalanceSheetReportData();
                            branchWiseList.Add(branchWiseItem);
                        }

                        if (branchWiseList != null && branchWiseList.Count() > 0)
                        {
                            // GetBranches and GroupingAccounts run before LoadingTree, which
                            // clears finalList and refills it from branchWiseList. That list then
                            // becomes both the view model source and the grid source.
                            GetBranches();
                            GroupingAccounts();
                            LoadingTree();
                            _viewModel._reportDataSource = null;
                            _viewModel._reportDataSource = new List<BalanceSheetReportData>();
                            _viewModel._reportDataSource = finalList;
                            SetColors();
                            // LoadingTree refills the same finalList instance every time, so the
                            // ItemsSource is first set to null to make the grid bind again instead
                            // of keeping the old reference.
                            dynamicReport.dgReport.ItemsSource = null;
                            dynamicReport.dgReport.ItemsSource = _viewModel._reportDataSource;
                            GetFilterList(dynamicReport.dgReport, finalList, columnList);
                            // Totals are recalculated after the new source and filter list are in
                            // place.
                            dynamicReport.dgReport.UpdateTotalSummary();
                        }
                        else
                        {
                            ClearingReportValues();
                        }
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Info, "Selected Branches should not be greater than Ten.");
                        ClearingReportValues();
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Info, "Please Select Branch.");
                }
            }
            catch (Exception ex)
            {
                // Any exception in the sequence is shown as an info message with its text, and the
                // report is left in whatever state it had reached.
                msh.MessageBox(MessageType.Info, ex.Message);
            }
        }

        /// <summary>
        /// StockValuationMethod stays 0 unless a child element of the company info has a
        /// StkValuation attribute. The first such element wins. Convert.ToInt32 throws if that
        /// value is not numeric. Only method 2 computes anything, so for any other method stkValue
        /// keeps its earlier value.
        /// </summary>
        public void GetStkValue(long branchId)
        {
            int StockValuationMethod = 0;
            XElement companyInfo = GetCompanyInfoDataXEle();
            List<String> binList = new List<String>();
            foreach (XElement xml in companyInfo.Elements())
            {
                if (xml.Attribute("StkValuation") != null)
                {
                    StockValuationMethod = Convert.ToInt32(xml.Attribute("StkValuation").Value);
                    break;
                }
            }
            if (StockValuationMethod == 2)
            {
                // When company-wise valuation is enabled, branchId is ignored and the whole
                // company is valued.
                if (LoginUserOptions.EnableCompanyWiseStockValuation) GetStockValueCompanyWise(); else GetStockValue(branchId);
            }
        }

        /// <summary>
        /// The request sent is ReportData &gt; Options (AsAtDate as yyyy-MM-dd) &gt; OptionsData
        /// (BranchId). dpAsAt.SelectedDate.Value throws InvalidOperationException when no date is
        /// picked. The same XML drives both queries, which differ only in stored procedure and
        /// transaction type.
        /// </summary>
        private void GetStockValue(long branchId)
        {
            XElement _xDoc = new XElement("ReportData");

            XElement _xOptions = new XElement("Options", new XAttribute("AsAtDate", dpAsAt.SelectedDate.Value.ToString("yyyy-MM-dd")));
            new StockValuationFIFOHelper().InputMenuXELementPreparation(_xOptions);

            XElement _xOptData = new XElement("OptionsData", new XAttribute("BranchId", branchId));

            _xOptions.Add(_xOptData);

            _xDoc.Add(_xOptions);

            //Getting data from DB
            List<StockValuationReportData> inputFilterList = (dch.GetReportDataList(SPName.SpReportStockValuationFIFOTemp.ToString(), _xDoc, TransType.StoreRpt.ToString(), new StockValuationReportData()) as List<object>).Cast<StockValuationReportData>().ToList();
            //Getting data from DB
            List<StockValuationReportData> outputFilterList = (dch.GetReportDataList(SPName.SpReportStockValuationFIFOOutputTemp.ToString(), _xDoc, TransType.StkMgmt.ToString(), new StockValuationReportData()) as List<object>).Cast<StockValuationReportData>().ToList();


            // If there are no input rows, List stays empty and stkValue is not touched. If there
            // are inputs but outputFilterList is null, the helper is skipped and List also stays
            // empty.
            List<StockValuationReportData> List = new List<StockValuationReportData>();
            if (inputFilterList != null && inputFilterList.Count > 0)
            {
                if (outputFilterList != null)
                {
                    List = new StockValuationFIFOHelper().GetFinalListDataByBalance(inputFilterList, outputFilterList);
                }
                if (List != null && List.Count > 0)
                {
                    // The Select carries a side effect, and ToList forces it to run for every row.
                    // For example, InputQty 5 at Price 12.50 gives Value 62.50. stkValue is
                    // overwritten with the total, not added to.
                    List.Select(x => { x.Value = (x.InputQty * x.Price); return x; }).ToList();
                    stkValue = List.Sum(x => x.Value);
                }
            }
        }

        /// <summary>
        /// Same flow as GetStockValue, but with no OptionsData/BranchId. One stored procedure
        /// serves both queries, told apart only by the StoreRpt or StkMgmt transaction type. The
        /// local finalList hides the class field, so the balance sheet tree is not affected.
        /// </summary>
        private void GetStockValueCompanyWise()
        {
            XElement _xDoc = new XElement("ReportData");

            XElement _xOptions = new XElement("Options", new XAttribute("AsAtDate", dpAsAt.SelectedDate.Value.ToString("yyyy-MM-dd")));
            new StockValuationFIFOHelper().InputMenuXELementPreparation(_xOptions);
            _xDoc.Add(_xOptions);

            //Getting data from DB
            List<StockValuationReportData> inputFilterList = (dch.GetReportDataList(SPName.SpReportStockValuationFIFOCompanyWise.ToString(), _xDoc, TransType.StoreRpt.ToString(), new StockValuationReportData()) as List<object>).Cast<StockValuationReportData>().ToList();
            //Getting data from DB
            List<StockValuationReportData> outputFilterList = (dch.GetReportDataList(SPName.SpReportStockValuationFIFOCompanyWise.ToString(), _xDoc, TransType.StkMgmt.ToString(), new StockValuationReportData()) as List<object>).Cast<StockValuationReportData>().ToList();

            List<StockValuationReportData> finalList = new List<StockValuationReportData>();
            if (inputFilterList != null && inputFilterList.Count > 0)
            {

                if (outputFilterList != null)
                {
                    finalList = finalList = new StockValuationFIFOHelper().GetCompanyWiseFinalListDataByBalance(inputFilterList, outputFilterList);
                }
                if (finalList != null && finalList.Count > 0)
                {
                    finalList.Select(x => { x.Value = (x.InputQty * x.Price); return x; }).ToList();
                    stkValue = finalList.Sum(x => x.Value);
                }
            }
        }

        /// <summary>
        /// Sends an empty CompanyInfo element and parses the returned XML, which throws if the text
        /// is malformed. On a null or empty result it returns that childless element, so
        /// GetStkValue finds no StkValuation and computes nothing.
        /// </summary>
        private XElement GetCompanyInfoDataXEle()
        {
            XElement inXml = new XElement("CompanyInfo");
            string outXml = dch.GetResultFromDataBase(SPName.GetEnableCompanyWiseStkValuationReport.ToString(), inXml, TransType.Fetch.ToString());

            if (!string.IsNullOrEmpty(outXml))
            {
                return XElement.Parse(outXml);
            }
            return inXml;
        }

        /// <summary>
        /// FIFO offset per product and bin. The output quantity comes from the first matching
        /// output row only and is consumed against the input rows in list order. Example: output 7,
        /// inputs 5 then 4. The first input is used up and 2 remain. The second input is reduced by
        /// 2, keeping InputBalQty 2, and it alone is returned. Bins come only from input rows, so
        /// output rows in a bin that no input row uses are never visited.
        /// </summary>
        public List<StockValuationReportData> GetFinalListData(List<StockValuationReportData> inputFilterList, List<StockValuationReportData> outputFilterList)
        {
            List<StockValuationReportData> finalList = new List<StockValuationReportData>();
            List<String> binList = inputFilterList.Select(x => x.StorageBin).Distinct().ToList();
            List<String> productList = inputFilterList.Select(x => x.Product).Distinct().ToList();
            List<String> outputProductList = outputFilterList.Select(x => x.Product).Distinct().ToList();
            productList.AddRange(outputProductList);
            List<String> finalProductList = productList.Distinct().ToList();
            foreach (var product in finalProductList)
            {
                // If there are no output rows at all, the input list is returned as it is on the
                // first product. If there are no products at all, the result is an empty list.
                if (outputFilterList.Count > 0)
                {
                    foreach (string bin in binList)
                    {
                        List<StockValuationReportData> inputList = inputFilterList.Where(x => x.Product.Equals(product) && x.StorageBin.Equals(bin)).ToList();
                        if (inputList != null && inputList.Count > 0)
                        {
                            List<StockValuationReportData> outputList = outputFilterList.Where(x => x.Product.Equals(product) && x.StorageBin.Equals(bin)).ToList();
                            if (outputList != null && outputList.Count > 0)
                            {
                                decimal outputtempqty = outputList[0].Qty;
                                foreach (StockValuationReportData item in inputList)
                                {
                                    if (outputtempqty > item.InputQty)
                                    {
                                        item.ReducedQty = item.InputQty;
                                        item.InputBalQty = 0;
                                        item.OutputBalQty = (outputtempqty - item.InputQty);
                                        outputtempqty = item.OutputBalQty;
                                    }
                                    else if (outputtempqty < item.InputQty)
                                    {
                                        item.ReducedQty = outputtempqty;
                                        item.InputBalQty = (item.InputQty - outputtempqty);
                                        item.OutputBalQty = 0;
                                        item.InputQty = item.InputBalQty;
                                        outputtempqty = item.OutputBalQty;

                                    }
                                    else if (outputtempqty == item.InputQty)
                                    {
                                        item.ReducedQty = item.InputQty;
                                        item.InputBalQty = 0;
                                        item.OutputBalQty = 0;
                                        outputtempqty = item.OutputBalQty;
                                    }
                                }

                                List<StockValuationReportData> tempList = new List<StockValuationReportData>();
                                tempList = inputList.Where(x => !x.InputBalQty.Equals(0)).ToList();
                                // When every input row is used up but output remains, the stock is
                                // negative. For example, output 10 against inputs 5 and 4 leaves
                                // 1. Every input row gets InputBalQty and InputQty of -1, and only
                                // the first row is added. An exact match leaves 0, and nothing is
                                // added.
                                if (tempList.Count == 0)
                                {
                                    if (outputtempqty != 0)
                                    {
                                        inputList.Select(x => { x.InputBalQty = -outputtempqty; return x; }).ToList();
                                        inputList.Select(x => { x.InputQty = x.InputBalQty; return x; }).ToList();
                                        finalList.Add(inputList[0]);
                                    }
                                }
                                else
                                {
                                    finalList.AddRange(tempList);
                                }
                            }
                            else
                            {
                                // When the product and bin have no output rows, all of their input
                                // rows are kept unchanged.
                                finalList.AddRange(inputList);
                            }
                        }

                        // When a product has output but no input in this bin, a negative row is
                        // built instead. Every matching output row is rewritten, for example Qty 3
                        // becomes InputBalQty and InputQty -3, but only the first row is added.
                        if (inputList.Count == 0)
                        {
                            List<StockValuationReportData> tempOutList = outputFilterList.Where(x => x.Product.Equals(product) && x.StorageBin.Equals(bin)).ToList();
                            if (tempOutList != null && tempOutList.Count > 0)
                            {
                                tempOutList.Select(x => { x.InputBalQty = -x.Qty; return x; }).ToList();
                                tempOutList.Select(x => { x.InputQty = x.InputBalQty; return x; }).ToList();
                                finalList.Add(tempOutList[0]);
                            }
                        }
                    }
                }
                else
                {
                    return inputFilterList;
                }
            }
            return finalList;
        }

        /// <summary>
        /// Same offset rules as GetFinalListData, applied to each product across all bins. Because
        /// of that, one product's quantities are netted together no matter where they are stored.
        /// An empty output list again returns the input list unchanged.
        /// </summary>
        public List<StockValuationReportData> GetFinalListDataForCompanywiseStockValuation(List<StockValuationReportData> inputFilterList, List<StockValuationReportData> outputFilterList)
        {
            List<StockValuationReportData> finalList = new List<StockValuationReportData>();
            List<String> productList = inputFilterList.Select(x => x.Product).Distinct().ToList();
            List<String> outputProductList = outputFilterList.Select(x => x.Product).Distinct().ToList();
            productList.AddRange(outputProductList);
            List<String> finalProductList = productList.Distinct().ToList();
            foreach (var product in finalProductList)
            {
                if (outputFilterList.Count > 0)
                {
                    List<StockValuationReportData> inputList = inputFilterList.Where(x => x.Product.Equals(product)).ToList();
                    if (inputList != null && inputList.Count > 0)
                    {
                        List<StockValuationReportData> outputList = outputFilterList.Where(x => x.Product.Equals(product)).ToList();
                        if (outputList != null && outputList.Count > 0)
                        {
                            decimal outputtempqty = outputList[0].Qty;
                            foreach (StockValuationReportData item in inputList)
                            {
                                if (outputtempqty > item.InputQty)
                                {
                                    item.ReducedQty = item.InputQty;
                                    item.InputBalQty = 0;
                                    item.OutputBalQty = (outputtempqty - item.InputQty);
                                    outputtempqty = item.OutputBalQty;
                                }
                                else if (outputtempqty < item.InputQty)
                                {
                                    item.ReducedQty = outputtempqty;
                                    item.InputBalQty = (item.InputQty - outputtempqty);
                                    item.OutputBalQty = 0;
                                    item.InputQty = item.InputBalQty;
                                    outputtempqty = item.OutputBalQty;

                                }
                                else if (outputtempqty == item.InputQty)
                                {
                                    item.ReducedQty = item.InputQty;
                                    item.InputBalQty = 0;
                                    item.OutputBalQty = 0;
                                    outputtempqty = item.OutputBalQty;
                                }
                            }
                            List<StockValuationReportData> tempList = new List<StockValuationReportData>();
                            tempList = inputList.Where(x => !x.InputBalQty.Equals(0)).ToList();
                            if (tempList.Count == 0)
                            {
                                if (outputtempqty != 0)
                                {
                                    inputList.Select(x => { x.InputBalQty = -outputtempqty; return x; }).ToList();
                                    inputList.Select(x => { x.InputQty = x.InputBalQty; return x; }).ToList();
                                    finalList.Add(inputList[0]);
                                }
                            }
                            else
                            {
                                finalList.AddRange(tempList);
                            }
                        }
                        else
                        {
                            finalList.AddRange(inputList);
                        }
                    }

                    // A product found only in the output rows is added once, as the negated
                    // quantity of its first output row.
                    if (inputList.Count == 0)
                    {
                        List<StockValuationReportData> tempOutList = outputFilterList.Where(x => x.Product.Equals(product)).ToList();
                        if (tempOutList != null && tempOutList.Count > 0)
                        {
                            tempOutList.Select(x => { x.InputBalQty = -x.Qty; return x; }).ToList();
                            tempOutList.Select(x => { x.InputQty = x.InputBalQty; return x; }).ToList();
                            finalList.Add(tempOutList[0]);
                        }
                    }
                }
                else
                {
                    return inputFilterList;
                }
            }
            return finalList;
        }

        /// <summary>
        /// finalList is cleared and rebuilt only when branchWiseList has rows. The Asset tree is
        /// added first, then the Liability tree, which sets the order the grid shows them in.
        /// </summary>
        private void LoadingTree()
        {
            if (branchWiseList != null && branchWiseList.Count() > 0)
            {
                finalList.Clear();
                ListFiltering(Convert.ToInt32(MstTypeId.Asset));//Asset..
                ListFiltering(Convert.ToInt32(MstTypeId.Liability));//Liabilities..
            }
        }

        /// <summary>
        /// Appends the row or rows whose account Id equals parentId, then each direct child with
        /// Inactive 0. Each such child is followed by what AddingChildItemsToParentItem adds to
        /// tempList for its own children. Root rows are added whatever their Inactive value.
        /// Inactive children are skipped, and their children are not looked up here.
        /// </summary>
        public void ListFiltering(int parentId)
        {
            List<BalanceSheetReportData> tempList = new List<BalanceSheetReportData>();
            finalList.AddRange(branchWiseList.Where(x => x.Account.Id.Equals(parentId)).ToList());
            List<BalanceSheetReportData> parents = branchWiseList.Where(x => x.Account.ParentId.Equals(parentId)).ToList();
            foreach (var parentItem in parents)
            {
                if (parentItem.Account.Inactive == 0)
                {
                    // The parent goes into tempList before its children are passed on, so in the
                    // final order each parent comes ahead of its children.
                    tempList.Add(parentItem);
                    List<BalanceSheetReportData> childs = branchWiseList.Where(x => x.Account.ParentId.Equals(parentItem.Account.Id)).ToList();
                    if (childs != null && childs.Count > 0)
                    {
                        AddingChildItemsToParentItem(parentItem, childs, tempList);
                    }
                }
            }
            finalList.AddRange(tempList);
        }
    }
}
