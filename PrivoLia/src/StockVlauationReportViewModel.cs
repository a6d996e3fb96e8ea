/*
 * Turns rows of stock valuation XML into StockValuationReportData records and totals them for a
 * report. Three row readers cover different layouts: GetReportData derives unit cost from input
 * value over input quantity, GetReportWhtAvgData copies costs and values already on the row, and
 * GetRateWiseReportData reads balance, rate and value directly. Each reader has a list builder
 * that numbers rows from 1. The SummaryData overloads write totals into _summaryData, the one
 * record placed in _summaryDataSource, and then pass it to ListHelper for formula totals. The
 * filter builders produce ReportData/Options request XML, and small helpers supply a branch
 * selection list and barcode type names.
 */
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace PrivoLia
{
    public class StockVlauationReportViewModel
    {
        /// <summary>
        /// Shared summary record. Both SummaryData overloads overwrite its fields on each call
        /// instead of creating a new record.
        /// </summary>
        public StockValuationReportData _summaryData;
        public List<StockValuationReportData> _reportDataSource;
        public List<StockValuationReportData> _summaryDataSource;
        public List<CommonMstData> BranchList;
        public List<CommonMstData> LocationList;
        /// <summary>
        /// The constructor replaces this initializer's empty list with ListHelper's price-list
        /// master entries.
        /// </summary>
        public List<CommonMstData> PriceList = new List<CommonMstData>();

        ListHelper lh;
        public StockVlauationReportViewModel()
        {
            lh = new ListHelper();
            _summaryData = new StockValuationReportData();
            _reportDataSource = new List<StockValuationReportData>();
            _summaryDataSource = new List<StockValuationReportData>();
            _summaryDataSource.Add(_summaryData);
            BranchList = new List<CommonMstData>();
            PriceList = lh.GetCommonMstDataList(MstTypeId.PriceList);
        }

        /// <summary>
        /// Calls GetReportData for each child of dataXEle in document order and sets RNo to 1, 2, 3
        /// and so on. An element with no children gives an empty list.
        /// </summary>
        public List<StockValuationReportData> GetReportDataList(XElement dataXEle, XElement formulaXEle)
        {
            var dataList = new List<StockValuationReportData>();
            int RNo = 0;
            foreach (var xele in dataXEle.Elements())
            {
                RNo++;
                var data = GetReportData(xele);
                data.RNo = RNo;
                dataList.Add(data);
            }

            return dataList;
        }

        /// <summary>
        /// Numbers rows the same way as GetReportDataList, but each row goes through
        /// GetReportWhtAvgData, so no cost is recalculated.
        /// </summary>
        public List<StockValuationReportData> GetReportDataListForWhtAvg(XElement dataXEle, XElement formulaXEle)
        {
            var dataList = new List<StockValuationReportData>();
            int RNo = 0;
            foreach (var xele in dataXEle.Elements())
            {
                RNo++;
                var data = GetReportWhtAvgData(xele);
                data.RNo = RNo;
                dataList.Add(data);
            }

            return dataList;
        }

       
        /// <summary>
        /// Numbers rows the same way again, using GetRateWiseReportData for each row.
        /// </summary>
        public List<StockValuationReportData> GetRateWiseReportDataList(XElement dataXEle, XElement formulaXEle)
        {
            var dataList = new List<StockValuationReportData>();
            int RNo = 0;
            foreach (var xele in dataXEle.Elements())
            {
                RNo++;
                var data = GetRateWiseReportData(xele);
                data.RNo = RNo;
                dataList.Add(data);
            }

            return dataList;
        }

        /// <summary>
        /// Product, Balance, InputQty and InputValue are read without a null check, so every row
        /// must carry them. The other attributes are optional and stay at their defaults when
        /// absent. Numeric text is parsed with Convert.ToDecimal under the current culture.
        /// </summary>
        public StockValuationReportData GetReportData(XElement xele)
        {
            var data = new StockValuationReportData();   
            data.Product = xele.Attribute("Product").Value;
            if (xele.Attribute("ProductGroup") != null)
            {
                data.ProductGroup = xele.Attribute("ProductGroup").Value;
            }
            if (xele.Attribute("ProductHSN") != null)
            {
                data.ProductHSN = xele.Attribute("ProductHSN").Value;
            }
            if (xele.Attribute("BBranch") != null)
            {
                data.BBranch = xele.Attribute("BBranch").Value;
            }
            if (xele.Attribute("BLocation") != null)
            {
                data.BLocation = xele.Attribute("BLocation").Value;
            }
            if (xele.Attribute("StorageBin") != null)
            {
                data.StorageBin = xele.Attribute("StorageBin").Value;
            }

            if (xele.Attribute("Description") != null)
            {
                data.Description = xele.Attribute("Description").Value;
            }
            if (xele.Attribute("Code") != null)
            {
                data.Code = xele.Attribute("Code").Value;
            }
            if (xele.Attribute("CostCentre") != null)
            {
                data.CostCentre = xele.Attribute("CostCentre").Value;
            }
            data.Balance = Convert.ToDecimal(xele.Attribute("Balance").Value);
            var inputQty = Convert.ToDecimal(xele.Attribute("InputQty").Value);
            var inputValue = Convert.ToDecimal(xele.Attribute("InputValue").Value);

            if (xele.Attribute("ExchangeRate") != null)
            {
                data.ExchangeRate = Convert.ToDecimal(xele.Attribute("ExchangeRate").Value);
            }

            // Guards the division: when InputQty is 0, unit cost is not set here. Example:
            // InputQty 10 and InputValue 250 give UnitCost 25. With Balance 4, Value is 100, and
            // ExchangeRate 0.5 then gives UnitCostInCC 12.5 and ValueInCC 50.
            if (inputQty != 0)
            {
                data.UnitCost = inputValue / inputQty;
            }

            data.Value = data.Balance * data.UnitCost;

            // If the row has no ExchangeRate attribute, the converted figures use whatever
            // ExchangeRate the new record already holds.
            data.UnitCostInCC = data.UnitCost * data.ExchangeRate;
            data.ValueInCC = data.Value * data.ExchangeRate;
            if (xele.Attribute("CostCentre") != null) data.CostCentre = xele.Attribute("CostCentre").Value;
            return data;
        }

        /// <summary>
        /// Every attribute except Product is optional here. Cost and value figures are copied from
        /// the row as given, not derived from quantities.
        /// </summary>
        public StockValuationReportData GetReportWhtAvgData(XElement xele)
        {
            var data = new StockValuationReportData();
            data.Product = xele.Attribute("Product").Value;
            if (xele.Attribute("ProductGroup") != null)
            {
                data.ProductGroup = xele.Attribute("ProductGroup").Value;
            }
            if (xele.Attribute("StorageBin") != null)
            {
                data.StorageBin = xele.Attribute("StorageBin").Value;
            }
            if (xele.Attribute("ProductAlias") != null)
            {
                data.ProductAlias = xele.Attribute("ProductAlias").Value;
            }
           
            if (xele.Attribute("BaseUnit") != null)
            {
                data.BaseUnit = xele.Attribute("BaseUnit").Value;
            }
            if (xele.Attribute("Description") != null)
            {
                data.Description = xele.Attribute("Description").Value;
            }
            if (xele.Attribute("ProductHSN") != null)
            {
                
                data.ProductHSN = xele.Attribute("ProductHSN").Value;
            }
            if (xele.Attribute("Balance") != null) data.Balance = Convert.ToDecimal(xele.Attribute("Balance").Value);

            if (xele.Attribute("UnitCost") != null) data.UnitCost = Convert.ToDecimal(xele.Attribute("UnitCost").Value);
            if (xele.Attribute("UnitCostInCC") != null) data.UnitCostInCC = Convert.ToDecimal(xele.Attribute("UnitCostInCC").Value);

            if (xele.Attribute("Value") != null) data.Value = Convert.ToDecimal(xele.Attribute("Value").Value);

            if (xele.Attribute("ValueInCC") != null) data.ValueInCC = Convert.ToDecimal(xele.Attribute("ValueInCC").Value);
            if (xele.Attribute("SalesRate") != null) data.SalesRate = Convert.ToDecimal(xele.Attribute("SalesRate").Value);

            // Sale value is computed only for a non-zero rate. Example: Balance 4 and SalesRate 30
            // give SaleValue 120. With no SalesRate attribute, SaleValue stays unset.
            if (data.SalesRate != 0) data.SaleValue =  data.Balance*data.SalesRate;
            if (xele.Attribute("CostCentre") != null) data.CostCentre = xele.Attribute("CostCentre").Value;
            return data;
        }

        /// <summary>
        /// Product, Balance, Rate and Value must be present. Value is taken from the row rather
        /// than computed as Balance times Rate, so the two need not agree.
        /// </summary>
        public StockValuationReportData GetRateWiseReportData(XElement xele)
        {
            var data = new StockValuationReportData();
            data.Product = xele.Attribute("Product").Value;
            if (xele.Attribute("StorageBin") != null)
            {
                data.StorageBin = xele.Attribute("StorageBin").Value;
            }
            if (xele.Attribute("Description") != null)
            {
                data.Description = xele.Attribute("Description").Value;
            }
            if (xele.Attribute("Brand") != null)
            {
                data.Brand = xele.Attribute("Brand").Value;
            }
            if (xele.Attribute("Category") != null)
            {
                data.Category = xele.Attribute("Category").Value;
            }
            if (xele.Attribute("SubCategory") != null)
            {
                data.SubCategory = xele.Attribute("SubCategory").Value;
            }
            if (xele.Attribute("SubType") != null)
            {
                data.SubType = xele.Attribute("SubType").Value;
            }
            if (xele.Attribute("Style") != null)
            {
                data.Style = xele.Attribute("Style").Value;
            }
            if (xele.Attribute("Variant") != null)
            {
                data.Variant = xele.Attribute("Variant").Value;
            }
            if (xele.Attribute("Code") != null)
            {
                data.Code = xele.Attribute("Code").Value;
            }
            if (xele.Attribute("ProductGroup") != null)
            {
                data.ProductGroup = xele.Attribute("ProductGroup").Value;
            }
            if (xele.Attribute("Supplier") != null)
            {
                data.Supplier = xele.Attribute("Supplier").Value;
            }
            data.Balance = Convert.ToDecimal(xele.Attribute("Balance").Value);
            data.Rate = Convert.ToDecimal(xele.Attribute("Rate").Value);

            data.Value = Convert.ToDecimal(xele.Attribute("Value").Value);
            return data;
        }

       
        /// <summary>
        /// Overload for a plain list of rows. Balance is input minus output, and unlike the other
        /// list builders this one does not assign RNo.
        /// </summary>
        public List<StockValuationReportData> GetReportDataList(List<XElement> dataXEleList, XElement formulaXEle)
        {
            var dataList = new List<StockValuationReportData>();
            foreach (var xele in dataXEleList)
            {
                var data = new StockValuationReportData();
                data.Product = xele.Attribute("Product").Value;

                // The storage bin name is looked up from BinId when that attribute is present.
                if (xele.Attribute("BinId") != null)
                {
                    data.StorageBin = lh.GetCommonMstData(xele.Attribute("BinId").Value).Name;
                }
                if (xele.Attribute("Description") != null)
                {
                    data.Description = xele.Attribute("Description").Value;
                }
                var inputQty = Convert.ToDecimal(xele.Attribute("InputQty").Value);
                var outputQty = Convert.ToDecimal(xele.Attribute("OutputQty").Value);
                var inputValue = Convert.ToDecimal(xele.Attribute("InputValue").Value);

                // Example: InputQty 10, OutputQty 6 and InputValue 250 give UnitCost 25, Balance 4
                // and Value 100. When InputQty is 0, unit cost is not set here, so Value uses the
                // record's existing unit cost.
                if (inputQty != 0)
                {
                    data.UnitCost = inputValue / inputQty;
                }
                data.Balance = inputQty - outputQty;
                data.Value = data.Balance * data.UnitCost;
                dataList.Add(data);
            }

            return dataList;
        }

        /// <summary>
        /// The report layout chooses which columns get totals. Each grandchild of bodyXEle marked
        /// Total="1" names, through its Binding attribute, a property to sum across list. A null
        /// bodyXEle goes straight to the formula step.
        /// </summary>
        public void SummaryData(List<StockValuationReportData> list, XElement bodyXEle, XElement formulaXEle)
        {
            if (bodyXEle != null)
            {
                foreach (var xele in bodyXEle.Elements().Elements())
                {
                    if (xele.Attribute("Total") != null)
                    {
                        // Total must be integer text, because Convert.ToInt32 throws on anything
                        // else. Values other than 1 add no total.
                        var totFlag = Convert.ToInt32(xele.Attribute("Total").Value);
                        if (totFlag == 1)
                        {
                            if (xele.Attribute("Binding") != null)
                            {
                                var bind = xele.Attribute("Binding").Value;
                                PropertyInfo prop = _summaryData.GetType().GetProperty(bind);
                                // A Binding that names no property of the summary record is
                                // ignored. The named property is read from each row, converted
                                // with Convert.ToDecimal and summed, and the decimal sum is
                                // written back, so the property must accept a decimal. Example:
                                // Binding "Value" over rows holding 100 and 50 sets
                                // _summaryData.Value to 150; an empty list gives 0.
                                if (prop != null)
                                {
                                    _summaryData.GetType().GetProperty(bind).SetValue(_summaryData, list.Sum(x => Convert.ToDecimal(x.GetType().GetProperty(bind).GetValue(x, null))), null);                                   
                                }

                            }
                        }
                    }
                }
            }

            // Formula totals are applied last, to the same record, after any binding totals have
            // been written.
            lh.GetSummaryDataForFormulaXEle(list, formulaXEle, _summaryData);
        }

        /// <summary>
        /// asAtDate is written to the FromDate attribute. The result is a ReportData root with one
        /// Options child.
        /// </summary>
        public XElement GetReportFilterXElement(int menuItemId, string asAtDate)
        {
            var filterXEle = new XElement("ReportData",
                       new XElement("Options",
                       new XAttribute("MenuItemId", menuItemId),
                       new XAttribute("FromDate", asAtDate)
                       ));
            return filterXEle;
        }

        /// <summary>
        /// Fixed-total variant: Balance, Value and ValueInCC are always summed, whatever the layout
        /// says, before the formula step runs.
        /// </summary>
        public void SummaryData(List<StockValuationReportData> list, XElement formulaXEle)
        {
            _summaryData.Balance = list.Sum(x => x.Balance);
            _summaryData.Value = list.Sum(x => x.Value);
            _summaryData.ValueInCC = list.Sum(x => x.ValueInCC);

            lh.GetSummaryDataForFormulaXEle(list, formulaXEle, _summaryData);
        }

        /// <summary>
        /// Puts an "All" entry with id 0 first, followed by every BranchList entry in list order.
        /// An empty BranchList yields only the "All" entry.
        /// </summary>
        public List<ReportSelectionCommonMstData> GetComboCheckBoxBranchList()
        {
            var comboList = new List<ReportSelectionCommonMstData>();
            var all = new ReportSelectionCommonMstData(0, "All");
            comboList.Add(all);
            foreach (var mstData in BranchList)
            {

                var comboMstData = new ReportSelectionCommonMstData(mstData.Id, mstData.Name);
                comboList.Add(comboMstData);
            }
            return comboList;
        }

        public List<ReportSelectionCommonMstData> ComboCheckBoxBranchList;

        /// <summary>
        /// Replaces the numeric code in BarcodeType with the description of the matching
        /// BarcodeTypeId member. "0" becomes an empty string, and any code not listed, including
        /// null, leaves the value unchanged.
        /// </summary>
        public void GetBarcodeType(StockValuationReportData data)
        {
            switch (data.BarcodeType)
            {
                case "0":
                    data.BarcodeType = String.Empty;
                    break;
                case "1":
                    data.BarcodeType = LoginUserSession.GetEnumDescription(BarcodeTypeId.Code128);

                    break;

                case "2":
                    data.BarcodeType = LoginUserSession.GetEnumDescription(BarcodeTypeId.Code39);

                    break;
                case "3":
                    data.BarcodeType = LoginUserSession.GetEnumDescription(BarcodeTypeId.Code128C);

                    break;
                case "4":
                    data.BarcodeType = LoginUserSession.GetEnumDescription(BarcodeTypeId.Code128AB);

                    break;
                case "5":
                    data.BarcodeType = LoginUserSession.GetEnumDescription(BarcodeTypeId.Code128BC);

                    break;
                case "6":
                    data.BarcodeType = LoginUserSession.GetEnumDescription(BarcodeTypeId.Code128ABC);

                    break;
                case "9":
                    data.BarcodeType = LoginUserSession.GetEnumDescription(BarcodeTypeId.GTIN);

                    break;
                case "13":
                    data.BarcodeType = LoginUserSession.GetEnumDescription(BarcodeTypeId.EAN0);

                    break;
            }
        }

        /// <summary>
        /// Same ReportData/Options shape as GetReportFilterXElement, but it carries month, year,
        /// branch and price-list ids instead of a date.
        /// </summary>
        public XElement GetReportFilterXElementForMonthlyStockDifference(int menuitemid,long month,long year,long branch,long pricelist)
        {
            var filterXEle = new XElement("ReportData",
                       new XElement("Options",
                       new XAttribute("MenuItemId", menuitemid),
                       new XAttribute("MonthId", month),
                       new XAttribute("Year", year),
                       new XAttribute("BranchId", branch),
                       new XAttribute("PriceListId", pricelist)
                       ));
            return filterXEle;
        }
    }
}
