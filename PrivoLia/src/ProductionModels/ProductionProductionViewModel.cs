using TalleTor.DataModel;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Linq;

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
            _bodyDataSourceForInvoicePending = new ObservableCollection<ProductionProductionBodyData> { new ProductionProductionBodyData(this) };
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
            _bodyDataSourceForInvoicePending.Clear();
            _bodyDataSourceForInvoicePending.Add(new ProductionProductionBodyData(this));
            _powerConsumptionBodyDataSource.Clear();
            _powerConsumptionBodyDataSource.Add(new ProductionPowerConsumptionBodyData());
            _logSheetBodyDataSource.Clear();
            _logSheetBodyDataSource.Add(new ProductionLogSheetBodyData());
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

        /// <summary>
        /// The production order header in the shared transaction header layout (the attribute
        /// names the job work voucher writes): the plant goes in LocationId and the finished
        /// product in VATAccountId; slots this screen does not use are 0 or empty.
        /// </summary>
        public XElement GetHeaderDataXElement()
        {
            XElement _objXElementHeader = new XElement("Header");
            XElement _xElementHeaderData = new XElement("HeaderData",
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("Date", _headerData.DateAsyyyyMMdd),
                new XAttribute("DueDate", DateTime.Now),
                new XAttribute("BranchId", _headerData.Branch.Id),
                new XAttribute("LocationId", _headerData.Plant.Id),
                new XAttribute("WarehouseId", 0),
                new XAttribute("AccountId", 0),
                new XAttribute("ContraAccountId", 0),
                new XAttribute("VATAccountId", _headerData.FinishedProduct.Id),
                new XAttribute("RoundoffAccountId", 0),
                new XAttribute("TaxTypeId", 0),
                new XAttribute("PriceListId", _headerData.PriceList.Id),
                new XAttribute("AgentId", 0),
                new XAttribute("TransporterId", 0),
                new XAttribute("VoucherTypeId", _headerData.VoucherType.Id),
                new XAttribute("ExecutiveId", _headerData.Executive.Id),
                new XAttribute("DepartmentId", 0),
                new XAttribute("DivisionId", 0),
                new XAttribute("ProjectId", 0),
                new XAttribute("ProfitCentreId", 0),
                new XAttribute("CostCentreId", 0),
                new XAttribute("AreaId", 0),
                new XAttribute("BeatId", 0),
                new XAttribute("RouteId", 0),
                new XAttribute("OrderVNoId", 0),
                new XAttribute("MRVNoId", 0),
                new XAttribute("RefBillNo", _headerData.RefBillNo),
                new XAttribute("RefBillDate", _headerData.RefBillDateAsString),
                new XAttribute("LRNo", string.Empty),
                new XAttribute("LRDate", DateTime.Now.ToString("yyyy-MM-dd")),
                new XAttribute("Remarks", _headerData.Remarks),
                new XAttribute("CSTAccountId", 0),
                new XAttribute("TaxClassId", 0),
                new XAttribute("ServiceTaxAccountId", 0),
                new XAttribute("BEDAccountId", 0),
                new XAttribute("EdCessAccountId", 0),
                new XAttribute("SHEdCessAccountId", 0),
                new XAttribute("Broker", string.Empty),
                new XAttribute("Waybill", string.Empty),
                new XAttribute("Vehicle", string.Empty),
                new XAttribute("Driver", string.Empty),
                new XAttribute("CurrencyId", _headerData.Currency.Id),
                new XAttribute("ExchangeRateTypeId", _headerData.ExchangeRateType.Id),
                new XAttribute("ExchangeRate", _headerData.ExchangeRate),
                new XAttribute("BinId", 0),
                new XAttribute("BRSStatus", string.Empty),
                new XAttribute("BRSClearDate", DateTime.Now.ToString("yyyy-MM-dd"))
                );
            _objXElementHeader.Add(_xElementHeaderData);
            return _objXElementHeader;
        }

        /// <summary>
        /// One ProductsData line per order row (the blank entry line left out), numbered from 1
        /// (the number is written back to the row); the grade goes in SizeId.
        /// </summary>
        public XElement GetProductsDataXElementRowWise()
        {
            XElement xEle2 = new XElement("Products");
            int rNo = 0;
            foreach (ProductionProductionBodyData row in _bodyDataSource.Take(_bodyDataSource.Count - 1).ToList())
            {
                rNo += 1;
                row.RNo = rNo;
                xEle2.Add(new XElement("ProductsData",
                    new XAttribute("MenuItemId", _menuItemId),
                    new XAttribute("TransId", _transId),
                    new XAttribute("RNo", rNo),
                    new XAttribute("PendingId", row.PendingId),
                    new XAttribute("ProductId", row.Product.Id),
                    new XAttribute("ContraAccountId", 0),
                    new XAttribute("UnitId", row.Unit.Id),
                    new XAttribute("Qty", row.Qty),
                    new XAttribute("CF", row.CF),
                    new XAttribute("FreeUnitId", 0),
                    new XAttribute("FreeCF", 0),
                    new XAttribute("FreeQty", 0),
                    new XAttribute("MRP", 0),
                    new XAttribute("MRPAmount", 0),
                    new XAttribute("Rate", row.Rate),
                    new XAttribute("Gross", row.Gross),
                    new XAttribute("DiscRate", 0),
                    new XAttribute("Disc", 0),
                    new XAttribute("AddlDiscRate", 0),
                    new XAttribute("AddlDisc", 0),
                    new XAttribute("GrossMinusDisc", 0),
                    new XAttribute("AssVal", row.AssVal),
                    new XAttribute("ServiceTaxRate", 0),
                    new XAttribute("ServiceTax", 0),
                    new XAttribute("BEDRate", 0),
                    new XAttribute("BED", 0),
                    new XAttribute("EdCessRate", 0),
                    new XAttribute("EdCess", 0),
                    new XAttribute("SHEdCessRate", 0),
                    new XAttribute("SHEdCess", 0),
                    new XAttribute("CSTRate", 0),
                    new XAttribute("CST", 0),
                    new XAttribute("VATRate", 0),
                    new XAttribute("VAT", 0),
                    new XAttribute("Net", 0),
                    new XAttribute("LocationId", _headerData.Plant.Id),
                    new XAttribute("WarehouseId", 0),
                    new XAttribute("AgentId", 0),
                    new XAttribute("TransporterId", 0),
                    new XAttribute("ExecutiveId", 0),
                    new XAttribute("DepartmentId", 0),
                    new XAttribute("DivisionId", 0),
                    new XAttribute("ProjectId", 0),
                    new XAttribute("ProfitCentreId", 0),
                    new XAttribute("CostCentreId", 0),
                    new XAttribute("BinId", 0),
                    new XAttribute("AreaId", 0),
                    new XAttribute("BeatId", 0),
                    new XAttribute("RouteId", 0),
                    new XAttribute("LineInfo", row.LineInfo ?? string.Empty),
                    new XAttribute("SizeId", row.Grade.Id),
                    new XAttribute("ColorId", 0),
                    new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
                    new XAttribute("Narration1", string.Empty),
                    new XAttribute("Narration2", string.Empty),
                    new XAttribute("Narration3", string.Empty),
                    new XAttribute("Narration4", string.Empty),
                    new XAttribute("Narration5", string.Empty),
                    new XAttribute("Date1", DateTime.Now.ToString("yyyy-MM-dd")),
                    new XAttribute("Date2", DateTime.Now.ToString("yyyy-MM-dd")),
                    new XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd")),
                    new XAttribute("CustomsDutyRate", 0),
                    new XAttribute("CustomsDuty", 0),
                    new XAttribute("AddlDutyRate", 0),
                    new XAttribute("AddlDuty", 0),
                    new XAttribute("TypeId", 0),
                    new XAttribute("SubTypeId", 0),
                    new XAttribute("StyleId", 0),
                    new XAttribute("VariantId", 0),
                    new XAttribute("MarginRate", 0),
                    new XAttribute("SDiscRate", 0),
                    new XAttribute("RackId", 0),
                    new XAttribute("StyleNo", string.Empty),
                    new XAttribute("UPLUG", 0)
                    ));
            }
            return xEle2;
        }

        /// <summary>
        /// One general production order pending line per order row (the blank entry line left
        /// out): the ordered quantity of the product, kept against the plant, for the material
        /// receipts against the order to draw down.
        /// </summary>
        public XElement GetPendingBalanceDataXElement()
        {
            XElement xelementPending = new XElement("Pending");
            int rNo = 0;
            foreach (ProductionProductionBodyData row in _bodyDataSource.Take(_bodyDataSource.Count - 1).ToList())
            {
                rNo += 1;
                _pendingId += 1;
                xelementPending.Add(new XElement("PendingData",
                    new XAttribute("PendingId", _pendingId),
                    new XAttribute("MenuItemId", _menuItemId),
                    new XAttribute("TransId", _transId),
                    new XAttribute("RNo", rNo),
                    new XAttribute("PendingTypeId", Convert.ToInt32(TalleTor.LandevelEnums.PendingType.GeneralProductionOrder)),
                    new XAttribute("PendingBranchId", _headerData.Branch.Id),
                    new XAttribute("PendingBaseId", _headerData.Plant.Id),
                    new XAttribute("PendingItemId", row.Product.Id),
                    new XAttribute("PendingValue", row.Qty),
                    new XAttribute("PendingToBranchId", 0)
                    ));
            }
            return xelementPending;
        }

        /// <summary>
        /// A production order needs a branch, and the executive and voucher type that its voucher
        /// series is built from.
        /// </summary>
        public bool DoHeaderValidationForProductionOrder()
        {
            return _headerData.Branch != null && _headerData.Branch.Id > 0 && _headerData.Executive != null && _headerData.VoucherType != null;
        }

        /// <summary>
        /// Loads a stored voucher (the Header and Products sections two levels down, as the
        /// header and rows above write them): the stored identity and date only when editing,
        /// the rows replacing the grid when requiredClear, each grid keeping its blank entry line.
        /// </summary>
        public void FillValuesOfTheTransactionForTheEditedVoucherNo(XElement editedDataXEle, bool requiredClear, bool editMode)
        {
            ListHelper lh = new ListHelper();
            foreach (XElement XEle in editedDataXEle.Elements().Elements())
            {
                if (XEle.Name.ToString() == "Header" && requiredClear)
                {
                    foreach (XElement h in XEle.Elements())
                    {
                        _transId = editMode ? Convert.ToInt64(h.Attribute("TransId").Value) : 0;
                        _headerData.Date = editMode ? Convert.ToDateTime(h.Attribute("Date").Value) : DateTime.Now;
                        if (h.Attribute("BranchId") != null)
                            _headerData.Branch = lh.ValidateWithGivenIdAndList(lh.GetMasterDataFromDataBaseUsingMstId(h.Attribute("BranchId").Value), BranchList);
                        if (h.Attribute("LocationId") != null)
                            _headerData.Plant = lh.GetCommonMstData(h.Attribute("LocationId").Value);
                        if (h.Attribute("VATAccountId") != null)
                            _headerData.FinishedProduct = lh.GetMasterDataFromDataBaseUsingMstId(h.Attribute("VATAccountId").Value);
                        if (h.Attribute("PriceListId") != null)
                            _headerData.PriceList = lh.GetCommonMstData(h.Attribute("PriceListId").Value);
                        if (h.Attribute("VoucherTypeId") != null)
                            _headerData.VoucherType = lh.GetCommonMstData(h.Attribute("VoucherTypeId").Value);
                        if (h.Attribute("ExecutiveId") != null)
                            _headerData.Executive = lh.GetCommonMstData(h.Attribute("ExecutiveId").Value);
                        if (h.Attribute("CurrencyId") != null)
                            _headerData.Currency = lh.GetCommonMstData(h.Attribute("CurrencyId").Value);
                        if (h.Attribute("ExchangeRateTypeId") != null)
                            _headerData.ExchangeRateType = lh.GetCommonMstData(h.Attribute("ExchangeRateTypeId").Value);
                        if (h.Attribute("ExchangeRate") != null)
                            _headerData.ExchangeRate = Convert.ToDecimal(h.Attribute("ExchangeRate").Value);
                        if (h.Attribute("RefBillNo") != null)
                            _headerData.RefBillNo = h.Attribute("RefBillNo").Value;
                        if (h.Attribute("RefBillDate") != null)
                            _headerData.RefBillDate = Convert.ToDateTime(h.Attribute("RefBillDate").Value);
                        if (h.Attribute("Remarks") != null)
                            _headerData.Remarks = h.Attribute("Remarks").Value;
                    }
                }
                else if (XEle.Name.ToString() == "Products")
                {
                    if (requiredClear)
                        _bodyDataSource.Clear();
                    else if (_bodyDataSource.Count > 0)
                        _bodyDataSource.RemoveAt(_bodyDataSource.Count - 1);
                    foreach (XElement p in XEle.Elements())
                    {
                        ProductionProductionBodyData data = new ProductionProductionBodyData(this);
                        data.Product = lh.GetMasterDataFromDataBaseUsingMstId(p.Attribute("ProductId").Value);
                        data.Unit = lh.GetCommonMstData(p.Attribute("UnitId").Value);
                        data.CF = Convert.ToDecimal(p.Attribute("CF").Value);
                        data.Qty = Convert.ToDecimal(p.Attribute("Qty").Value);
                        data.Rate = Convert.ToDecimal(p.Attribute("Rate").Value);
                        data.Gross = Convert.ToDecimal(p.Attribute("Gross").Value);
                        data.AssVal = Convert.ToDecimal(p.Attribute("AssVal").Value);
                        data.Grade = lh.GetCommonMstData(p.Attribute("SizeId").Value);
                        data.LineInfo = p.Attribute("LineInfo").Value;
                        if (p.Attribute("PendingId") != null)
                            data.PendingId = Convert.ToInt64(p.Attribute("PendingId").Value);
                        _bodyDataSource.Add(data);
                    }
                    AddNewRowToTheDataGridWithHeaderMstValues();
                }
            }
        }

        // The material receipts against a production order (RalbeFen's
        // MaterialReceiptsAgainstProductionOrderUC): its invoice pending, power consumption and
        // log sheet grids and the sections of its save, in the job work view model's layout.
        public ObservableCollection<ProductionProductionBodyData> _bodyDataSourceForInvoicePending;
        public ObservableCollection<ProductionPowerConsumptionBodyData> _powerConsumptionBodyDataSource = new ObservableCollection<ProductionPowerConsumptionBodyData> { new ProductionPowerConsumptionBodyData() };
        public ObservableCollection<ProductionLogSheetBodyData> _logSheetBodyDataSource = new ObservableCollection<ProductionLogSheetBodyData> { new ProductionLogSheetBodyData() };

        public bool DoHeaderValidationForMaterialIssueAndMaterialReceipts()
        {
            return _headerData.Branch != null && _headerData.Location != null && _headerData.StorageBin != null
                && _headerData.Branch.Id > 0 && _headerData.Location.Id > 0 && _headerData.StorageBin.Id > 0;
        }

        public void UpdateChargedDeductionsSummary()
        {
            _summaryData.Charges = _chargesDeductionDataSource.Sum(x => x.Charges);
            _summaryData.Deductions = _chargesDeductionDataSource.Sum(x => x.Deductions);
        }

        /// <summary>
        /// The raw materials consumed per finished good row (rows without a product left out).
        /// </summary>
        public XElement GetProductsDataXElementRowWiseForBOMProducts()
        {
            XElement xEle = new XElement("BOMProducts");
            int rNo = 0;
            foreach (ProductionProductionBodyData row in _bodyDataSourceForBOMProducts.Where(x => x.Product != null && x.Product.Id > 0).ToList())
            {
                rNo += 1;
                row.RNo = rNo;
                xEle.Add(new XElement("BOMProductsData",
                    new XAttribute("MenuItemId", _menuItemId),
                    new XAttribute("TransId", _transId),
                    new XAttribute("RNo", rNo),
                    new XAttribute("AgainestRNo", row.AgainestRNo),
                    new XAttribute("ProductId", row.Product.Id),
                    new XAttribute("SizeId", row.Grade != null ? row.Grade.Id : 0),
                    new XAttribute("BOMQty", row.BOMQty),
                    new XAttribute("BOMPercentage", row.BOMPercentage),
                    new XAttribute("EffectiveQty", row.EffectiveQty),
                    new XAttribute("ConsumedQty", row.ConsumedQty)
                    ));
            }
            return xEle;
        }

        /// <summary>
        /// One production invoice pending line per invoice pending row (the blank entry line left
        /// out), with the row's quantity as the pending value.
        /// </summary>
        public XElement GetInvoicePendingBalanceDataXElement()
        {
            XElement pending = new XElement("Pending");
            int rNo = 0;
            foreach (ProductionProductionBodyData row in _bodyDataSourceForInvoicePending.Take(_bodyDataSourceForInvoicePending.Count - 1).ToList())
            {
                rNo += 1;
                row.RNo = rNo;
                _pendingId += 1;
                pending.Add(new XElement("PendingData",
                    new XAttribute("MenuItemId", _menuItemId),
                    new XAttribute("TransId", _transId),
                    new XAttribute("PendingId", _pendingId),
                    new XAttribute("RNo", rNo),
                    new XAttribute("PendingTypeId", Convert.ToInt32(TalleTor.LandevelEnums.PendingType.ProductionInvoicePendings)),
                    new XAttribute("PendingBranchId", _headerData.Branch.Id),
                    new XAttribute("PendingBaseId", 0),
                    new XAttribute("PendingItemId", row.Product.Id),
                    new XAttribute("PendingValue", row.Qty),
                    new XAttribute("PendingToBranchId", 0)
                    ));
            }
            return pending;
        }

        /// <summary>
        /// Sets off the production order lines that the received rows were drawn from.
        /// </summary>
        public XElement GetPendingSetoffDataXElementForMaterialReceiptAgainestProductionOrder()
        {
            XElement setoffsData = new XElement("PendingSetoff");
            int rNo = 0;
            foreach (ProductionProductionBodyData row in _bodyDataSource.Where(x => x.PendingId > 0).ToList())
            {
                rNo += 1;
                setoffsData.Add(new XElement("PendingSetoffData",
                    new XAttribute("PendingId", row.PendingId),
                    new XAttribute("MenuItemId", _menuItemId),
                    new XAttribute("TransId", _transId),
                    new XAttribute("RNo", rNo),
                    new XAttribute("PendingSetoffValue", row.Qty)
                    ));
            }
            return setoffsData;
        }

        public XElement GetAddToCostValuesDataXEle()
        {
            return new XElement("AddToCostValues", new XElement("AddToCostValuesData",
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("CDByValue", _chargesDeductionHeaderData.ByValue),
                new XAttribute("CDByQty", _chargesDeductionHeaderData.ByQty),
                new XAttribute("OCByValue", 0),
                new XAttribute("OCByQty", 0)));
        }

        /// <summary>
        /// Per finished good row (the blank entry line left out): the good into the finished goods bin,
        /// its scrap (loose scrap plus the weight of the damaged pieces) into the scrap bin, and
        /// its consumed BOM raw materials and adhoc components out of the raw material and adhoc bins.
        /// </summary>
        public XElement GetStockLedgerDataXElementRowWiseForInputForMaterialReceiptAgainestPO()
        {
            XElement ledger = new XElement("StockLedger");
            VoucherDataHelper vdh = new VoucherDataHelper();
            int rNo = 0;
            foreach (ProductionProductionBodyData item in _bodyDataSource.Take(_bodyDataSource.Count - 1).ToList())
            {
                rNo += 1;
                if (item.Product.Id > 0 && item.QtyInBase > 0)
                    ledger.Add(vdh.GetStockLedgerDataXElementForProduction(_menuItemId, _transId, rNo, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Location.Id, item.Product.Id, item.QtyInBase, item.Gross, 0, 0, item.Grade.Id, 0, _headerData.ToStorageBin.Id, 0, "", 0));
                if (item.Scrap != null && item.Scrap.Id > 0)
                {
                    MstBaseUnitData baseunit = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(item.Product.Id);
                    decimal scrapValue = item.ScrapQty + (baseunit.Weight * item.DamagedQty);
                    if (scrapValue > 0)
                        ledger.Add(vdh.GetStockLedgerDataXElementForProduction(_menuItemId, _transId, rNo, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Location.Id, item.Scrap.Id, scrapValue, item.Gross, 0, 0, item.Grade.Id, 0, _headerData.ScrapBin.Id, 0, "", 0));
                }
                foreach (ProductionProductionBodyData bom in _bodyDataSourceForBOMProducts.Where(x => x.Product != null && x.Product.Id > 0 && x.FinishedProduct == item.Product.Name && x.AgainestRNo == item.RNo && x.ConsumedQty > 0))
                    ledger.Add(vdh.GetStockLedgerDataXElementForProduction(_menuItemId, _transId, rNo, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Location.Id, bom.Product.Id, 0, 0, bom.ConsumedQty, item.Gross, bom.Grade.Id, 0, _headerData.StorageBin.Id, 0, "", 0));
                foreach (ProductionProductionBodyData adhoc in _bodyDataSourceForAdhocProducts.Where(x => x.Component != null && x.Component.Id > 0 && x.FinishedProduct == item.Product.Name && x.AgainestRNo == item.RNo && x.ConsumedWeight > 0))
                    ledger.Add(vdh.GetStockLedgerDataXElementForProduction(_menuItemId, _transId, rNo, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Location.Id, adhoc.Component.Id, 0, 0, adhoc.ConsumedWeight, item.Gross, item.Grade.Id, 0, _headerData.AdhocBin.Id, 0, "", 0));
            }
            return ledger;
        }

        /// <summary>
        /// The power consumption rows (the blank entry line left out).
        /// </summary>
        public XElement GetPowerConsumptionDataXElementForMaterialReceiptAgainestPO()
        {
            XElement xEle = new XElement("PowerConsumption");
            int rNo = 0;
            foreach (ProductionPowerConsumptionBodyData row in _powerConsumptionBodyDataSource.Take(_powerConsumptionBodyDataSource.Count - 1).ToList())
            {
                rNo += 1;
                xEle.Add(new XElement("PowerConsumptionData",
                    new XAttribute("MenuItemId", _menuItemId),
                    new XAttribute("TransId", _transId),
                    new XAttribute("RNo", rNo),
                    new XAttribute("MachineId", row.Machine != null ? row.Machine.Id : 0),
                    new XAttribute("ProductId", row.Product != null ? row.Product.Id : 0),
                    new XAttribute("UnitsConsumed", row.UnitsConsumed),
                    new XAttribute("KWH", row.KWH),
                    new XAttribute("KVAH", row.KVAH),
                    new XAttribute("KVA", row.KVA),
                    new XAttribute("Narration", row.Narration ?? string.Empty)
                    ));
            }
            return xEle;
        }

        /// <summary>
        /// The log sheet rows (the blank entry line left out).
        /// </summary>
        public XElement GetLogSheetDataXElementForMaterialReceiptAgainestPO()
        {
            XElement xEle = new XElement("LogSheet");
            int rNo = 0;
            foreach (ProductionLogSheetBodyData row in _logSheetBodyDataSource.Take(_logSheetBodyDataSource.Count - 1).ToList())
            {
                rNo += 1;
                xEle.Add(new XElement("LogSheetData",
                    new XAttribute("MenuItemId", _menuItemId),
                    new XAttribute("TransId", _transId),
                    new XAttribute("RNo", rNo),
                    new XAttribute("MachineId", row.Machine != null ? row.Machine.Id : 0),
                    new XAttribute("ProductId", row.Product != null ? row.Product.Id : 0),
                    new XAttribute("FromTime", row.FromTime ?? string.Empty),
                    new XAttribute("ToTime", row.ToTime ?? string.Empty),
                    new XAttribute("Qty", row.Qty),
                    new XAttribute("AvgWeight", row.AvgWeight),
                    new XAttribute("TotalRawMaterialsUsed", row.TotalRawMaterialsUsed),
                    new XAttribute("AcceptedQty", row.AcceptedQty),
                    new XAttribute("AcceptedWeight", row.AcceptedWeight),
                    new XAttribute("RejectedQty", row.RejectedQty),
                    new XAttribute("RejectedWeight", row.RejectedWeight),
                    new XAttribute("Narration", row.Narration ?? string.Empty)
                    ));
            }
            return xEle;
        }

        /// <summary>
        /// The consumed quantities saved with an edited voucher, put back on its BOM rows (matched
        /// by finished good row and product).
        /// </summary>
        public void FillingValuesOfBOMProducts(XElement editedDataXEle, bool editMode)
        {
            foreach (XElement saved in editedDataXEle.Descendants("BOMProductsData"))
            {
                foreach (ProductionProductionBodyData bom in _bodyDataSourceForBOMProducts.Where(x => x.Product != null
                    && x.Product.Id == Convert.ToInt64(saved.Attribute("ProductId").Value)
                    && x.AgainestRNo == Convert.ToInt32(saved.Attribute("AgainestRNo").Value)))
                    bom.ConsumedQty = Convert.ToDecimal(saved.Attribute("ConsumedQty").Value);
            }
            UpdateFooterData();
        }
    }
}
