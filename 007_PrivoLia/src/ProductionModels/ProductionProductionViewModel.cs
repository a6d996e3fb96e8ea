using TalleTor.DataModel;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace PrivoLia.ProductionModels
{
    /// <summary>
    /// The production voucher: header, finished goods (body), their BOM raw materials, scrap and
    /// adhoc components, the charges and the footers, with the consumption and cost figures that
    /// the rows ask for, worked out as the job work view model does them. In each grid the last
    /// row is the blank entry line.
    /// </summary>
    public class ProductionProductionViewModel
    {
        public ProductionProductionheaderData _headerData;
        public ObservableCollection<ProductionProductionBodyData> _bodyDataSource;
        public ObservableCollection<ProductionProductionBodyData> _bodyDataSourceForBOMProducts;
        public ObservableCollection<ProductionProductionBodyData> _bodyDataSourceForScrapProducts;
        public ObservableCollection<ProductionProductionBodyData> _bodyDataSourceForAdhocProducts;
        public ProductionProductionSummaryData _summaryData;
        public ObservableCollection<ProductionProductionSummaryData> _summaryDataSource;
        public ProductionProductionSummaryData _summaryDataForBOMProducts;
        public ProductionProductionSummaryData _summaryDataForScrapProducts;
        public ProductionProductionSummaryData _summaryDataForAdhocProducts;
        public ChargesDeductionData _chargesDeductionHeaderData;
        public ObservableCollection<ChargesDeductionData> _chargesDeductionDataSource;
        public int _menuItemId;
        public long _transId;
        public long _pendingId;
        public List<CommonMstData> BranchList = new List<CommonMstData>();
        public List<CommonMstData> ProductList = new List<CommonMstData>();
        public List<CommonMstData> GroupBasedProductList = new List<CommonMstData>();
        public List<MstType> ProductGroupList = new List<MstType>();
        public List<CommonMstData> LocationList;
        public List<CommonMstData> TranseCurrencyList;
        public List<CommonMstData> ExchangeRateTypeList;
        public List<CommonMstData> PriceList;
        public List<CommonMstData> VoucherTypeList;
        public List<CommonMstData> ExecutiveList;
        public List<CommonMstData> GradeList;

        public ProductionProductionViewModel(int menuItemId)
        {
            _menuItemId = menuItemId;
            _headerData = new ProductionProductionheaderData(this);
            _bodyDataSource = new ObservableCollection<ProductionProductionBodyData> { new ProductionProductionBodyData(this) };
            _bodyDataSourceForBOMProducts = new ObservableCollection<ProductionProductionBodyData> { new ProductionProductionBodyData(this) };
            _bodyDataSourceForScrapProducts = new ObservableCollection<ProductionProductionBodyData> { new ProductionProductionBodyData(this) };
            _bodyDataSourceForAdhocProducts = new ObservableCollection<ProductionProductionBodyData> { new ProductionProductionBodyData(this) };
            _summaryData = new ProductionProductionSummaryData(this);
            _summaryDataSource = new ObservableCollection<ProductionProductionSummaryData> { _summaryData };
            _summaryDataForBOMProducts = new ProductionProductionSummaryData(this);
            _summaryDataForScrapProducts = new ProductionProductionSummaryData(this);
            _summaryDataForAdhocProducts = new ProductionProductionSummaryData(this);
            _chargesDeductionHeaderData = new ChargesDeductionData(_headerData.Date, 1, new CommonMstData(), "3");
            _chargesDeductionDataSource = new ObservableCollection<ChargesDeductionData>();
            ListHelper lh = new ListHelper();
            LocationList = lh.GetCommonMstDataList(TalleTor.LandevelEnums.MstTypeId.Location);
            TranseCurrencyList = lh.GetCommonMstDataList(TalleTor.LandevelEnums.MstTypeId.Currency);
            ExchangeRateTypeList = lh.GetCommonMstDataList(TalleTor.LandevelEnums.MstTypeId.ExchangeRateType);
            PriceList = lh.GetCommonMstDataList(TalleTor.LandevelEnums.MstTypeId.PriceList);
            VoucherTypeList = lh.GetCommonMstDataList(TalleTor.LandevelEnums.MstTypeId.VoucherType);
            ExecutiveList = lh.GetCommonMstDataList(TalleTor.LandevelEnums.MstTypeId.SalesExecutive);
            GradeList = lh.GetCommonMstDataList(TalleTor.LandevelEnums.MstTypeId.ProductGrade);
        }

        public void AddNewRowToTheDataGridWithHeaderMstValues()
        {
            _bodyDataSource.Add(new ProductionProductionBodyData(this));
            GetTotalValuesOfTotalCostsAndLCostPerUnit();
        }

        public void AddNewRowToTheAdhocProductsGridWithHeaderMstValues()
        {
            _bodyDataSourceForAdhocProducts.Add(new ProductionProductionBodyData(this));
        }

        /// <summary>
        /// Empties every grid, each keeping its blank entry line.
        /// </summary>
        public void ClearBody()
        {
            _bodyDataSource.Clear();
            _bodyDataSourceForBOMProducts.Clear();
            _bodyDataSourceForScrapProducts.Clear();
            _bodyDataSourceForAdhocProducts.Clear();
            AddNewRowToTheDataGridWithHeaderMstValues();
            _bodyDataSourceForBOMProducts.Add(new ProductionProductionBodyData(this));
            _bodyDataSourceForScrapProducts.Add(new ProductionProductionBodyData(this));
            AddNewRowToTheAdhocProductsGridWithHeaderMstValues();
        }

        public void ClearingTextFields()
        {
            _headerData.Date = DateTime.Now;
            _headerData.RefBillDate = DateTime.Now;
            _headerData.RefBillNo = string.Empty;
            _headerData.Remarks = string.Empty;
            _headerData.FinishedProductQty = 0;
            _headerData.ElecUnits = 0;
        }

        /// <summary>
        /// Every row but the blank entry line needs a product and a quantity; false when there
        /// is no such row.
        /// </summary>
        public bool DoBodyValidation()
        {
            var rows = _bodyDataSource.Take(_bodyDataSource.Count - 1).ToList();
            return rows.Count > 0 && rows.All(x => x.Product.Id > 0 && x.Qty > 0);
        }

        /// <summary>
        /// Every footer total is the sum over its grid; the charges and deductions come from the
        /// charges grid.
        /// </summary>
        public void UpdateFooterData()
        {
            _summaryData.BOMQty = _bodyDataSource.Sum(x => x.BOMQty);
            _summaryData.PendingQty = _bodyDataSource.Sum(x => x.PendingQty);
            _summaryData.PendingBalanceQty = _bodyDataSource.Sum(x => x.PendingBalanceQty);
            _summaryData.Qty = _bodyDataSource.Sum(x => x.Qty);
            _summaryData.DamagedQty = _bodyDataSource.Sum(x => x.DamagedQty);
            _summaryData.ScrapQty = _bodyDataSource.Sum(x => x.ScrapQty);
            _summaryData.FinishedProductQty = _bodyDataSource.Sum(x => x.FinishedProductQty);
            _summaryData.Weight = _bodyDataSource.Sum(x => x.Weight);
            _summaryData.Gross = _bodyDataSource.Sum(x => x.Gross);
            _summaryData.TotalCost = _bodyDataSource.Sum(x => x.TotalCost);
            _summaryData.CostPerUnit = _bodyDataSource.Sum(x => x.CostPerUnit);
            _summaryData.AllocatedCharges = _bodyDataSource.Sum(x => x.AllocatedCharges);
            _summaryData.AllocatedDeduction = _bodyDataSource.Sum(x => x.AllocatedDeduction);
            _summaryData.FGCost = _bodyDataSource.Sum(x => x.FGCost);
            _summaryData.ConsumedElUnits = _bodyDataSource.Sum(x => x.ConsumedElUnits);
            _summaryData.ConsumedQty = _bodyDataSourceForBOMProducts.Sum(x => x.ConsumedQty);
            _summaryData.Charges = _chargesDeductionDataSource.Sum(x => x.Charges);
            _summaryData.Deductions = _chargesDeductionDataSource.Sum(x => x.Deductions);
            _summaryDataForBOMProducts.BOMQty = _bodyDataSourceForBOMProducts.Sum(x => x.BOMQty);
            _summaryDataForBOMProducts.BOMPercentage = _bodyDataSourceForBOMProducts.Sum(x => x.BOMPercentage);
            _summaryDataForBOMProducts.EffectiveQty = _bodyDataSourceForBOMProducts.Sum(x => x.EffectiveQty);
            _summaryDataForBOMProducts.ConsumedQty = _bodyDataSourceForBOMProducts.Sum(x => x.ConsumedQty);
            _summaryDataForBOMProducts.FGRMQty = _bodyDataSourceForBOMProducts.Sum(x => x.FGRMQty);
            _summaryDataForBOMProducts.DRMQty = _bodyDataSourceForBOMProducts.Sum(x => x.DRMQty);
            _summaryDataForBOMProducts.SRMQty = _bodyDataSourceForBOMProducts.Sum(x => x.SRMQty);
            _summaryDataForScrapProducts.SScrapQty = _bodyDataSourceForScrapProducts.Sum(x => x.SScrapQty);
            _summaryDataForScrapProducts.SDamagedQty = _bodyDataSourceForScrapProducts.Sum(x => x.SDamagedQty);
            _summaryDataForScrapProducts.ScrapProductQty = _bodyDataSourceForScrapProducts.Sum(x => x.ScrapProductQty);
            _summaryDataForAdhocProducts.WeightLoss = _bodyDataSourceForAdhocProducts.Sum(x => x.WeightLoss);
            _summaryDataForAdhocProducts.ConsumedWeight = _bodyDataSourceForAdhocProducts.Sum(x => x.ConsumedWeight);
            _summaryData.RowCount = _bodyDataSource.Count(x => x.Product.Id > 0);
        }

        /// <summary>
        /// Total cost = assessable value + allocated charges - allocated deductions, and cost per
        /// unit = total / Qty (0 without a quantity).
        /// </summary>
        public void GetTotalValuesOfTotalCostsAndLCostPerUnit()
        {
            foreach (var data in _bodyDataSource)
            {
                data.TotalCost = data.AssVal + data.AllocatedCharges - data.AllocatedDeduction;
                data.CostPerUnit = data.Qty > 0 ? data.TotalCost / data.Qty : 0;
            }
            UpdateFooterData();
        }

        /// <summary>
        /// The finished goods rows (all but the entry line) with a product, each with the lines of
        /// another grid that belong to it (by finished product name and row number).
        /// </summary>
        private void ForEachFinishedGoodLine(ObservableCollection<ProductionProductionBodyData> lines, Action<ProductionProductionBodyData, ProductionProductionBodyData> action)
        {
            foreach (ProductionProductionBodyData item in _bodyDataSource.Take(_bodyDataSource.Count - 1).Where(x => x.Product.Id > 0))
                foreach (ProductionProductionBodyData line in lines.Where(x => item.Product.Name == x.FinishedProduct && item.RNo == x.AgainestRNo))
                    action(item, line);
        }

        /// <summary>
        /// ConsumedQty of each BOM line = (Qty×W + Damaged×W + Scrap) × EffectiveQty / W, W being
        /// the finished good's base unit weight, to six places.
        /// </summary>
        public void GetConsumedQtyOfRamaterials()
        {
            ForEachFinishedGoodLine(_bodyDataSourceForBOMProducts, (item, bomProduct) =>
            {
                decimal weight = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(item.Product.Id).Weight;
                if (weight > 0 && bomProduct.Product.Id > 0)
                    bomProduct.ConsumedQty = Math.Round(((item.Qty * weight) + (item.DamagedQty * weight) + item.ScrapQty) * bomProduct.EffectiveQty / weight, 6);
            });
        }

        /// <summary>
        /// Splits each BOM line's consumption into good (FGRMQty), damaged (DRMQty) and scrap
        /// (SRMQty), the scrap being a weight.
        /// </summary>
        public void GetConsumedQtyOfFinishedGoodAndScrapRamaterials()
        {
            ForEachFinishedGoodLine(_bodyDataSourceForBOMProducts, (item, bomProduct) =>
            {
                decimal weight = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(item.Product.Id).Weight;
                if (weight > 0 && bomProduct.Product.Id > 0)
                {
                    bomProduct.FGRMQty = item.Qty * weight * bomProduct.EffectiveQty / weight;
                    bomProduct.DRMQty = item.DamagedQty * weight * bomProduct.EffectiveQty / weight;
                    bomProduct.SRMQty = item.ScrapQty * bomProduct.EffectiveQty / weight;
                }
            });
        }

        /// <summary>
        /// Copies each finished good's scrap figures onto its scrap lines of the same scrap.
        /// </summary>
        public void FillScrapQty()
        {
            ForEachFinishedGoodLine(_bodyDataSourceForScrapProducts, (item, scrapLine) =>
            {
                if (item.Scrap.Id == scrapLine.Scrap.Id)
                {
                    scrapLine.SScrapQty = item.ScrapQty;
                    scrapLine.SDamagedQty = item.Weight * item.DamagedQty;
                    scrapLine.ScrapProductQty = (item.Weight * item.DamagedQty) + item.ScrapQty;
                }
            });
        }

        /// <summary>
        /// Shares the header's electricity units across the rows in proportion to their produced
        /// weight (good plus damaged).
        /// </summary>
        public void GetConsumedElectricityUnits()
        {
            decimal sumQty = _bodyDataSource.Sum(x => (x.Qty * x.Weight) + (x.DamagedQty * x.Weight));
            foreach (ProductionProductionBodyData item in _bodyDataSource)
            {
                if (sumQty > 0)
                    item.ConsumedElUnits = ((item.Qty * item.Weight) + (item.DamagedQty * item.Weight)) * _headerData.ElecUnits / sumQty;
                else if (item.Qty == 0 && item.DamagedQty == 0)
                    item.ConsumedElUnits = 0;
            }
        }

        /// <summary>
        /// Consumed weight of each adhoc component = the finished good's Qty × its weight loss.
        /// </summary>
        public void GetConsumedWeightOfAdhoc()
        {
            ForEachFinishedGoodLine(_bodyDataSourceForAdhocProducts, (item, adhocProduct) =>
            {
                if (adhocProduct.WeightLoss != 0 && adhocProduct.Component.Id > 0 && new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(item.Product.Id).Weight > 0)
                    adhocProduct.ConsumedWeight = item.Qty * adhocProduct.WeightLoss;
            });
        }
    }
}
