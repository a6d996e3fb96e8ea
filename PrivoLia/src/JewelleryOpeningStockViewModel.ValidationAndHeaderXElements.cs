/*
 * Checks the rows, totals and options of a jewellery opening stock entry and turns its header and
 * stone rows into XML elements. The checks read the shared _bodyDataSource, _footerData,
 * _headerData, _billsAdjustmentsDataSource and LoginUserOptions. DoNotAllowDuplicateProducts also
 * renumbers rows and sets their error marks, and the negative stock check queries the database
 * once per serial number through GetBarcodeAvlQty. The header builders wrap one HeaderData element
 * in a Header element, and the stone builders emit one StoneDetailsBodyData element per stone.
 * Several loops stop one item short, so the last body row and the last stone of each row are never
 * checked or written.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using TalleTor.Constants;
using TalleTor.Helpers;
using System.Collections.Generic;
using TalleTor.FusilEnums;
using PrivoLia.TransactionsModel;
using TalleTor.DataModel;

namespace PrivoLia
{
    public partial class JewelleryOpeningStockViewModel
    {
        /// <summary>
        /// Returns false when a row's serial-number entries don't match its quantity, and true in
        /// every other case, including when RMA or both row-wise barcode options are off.
        /// </summary>
        private bool RMABodyValidation(JewelleryOpeningStockBodyData dgRowData)
        {
            var isValidated = false;
            // The base unit is looked up by the row's product id, and its IsSerialNoProduct flag
            // is what the two bvh checks below test.
            var baseUnitData = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(dgRowData.Product.Id);

            if (LoginUserOptions.EnableRMA && (LoginUserOptions.EnableRowWiseMultipleBarcodes || LoginUserOptions.EnableRowWiseSingleBarcode) && bvh.ValidationForAllBarcodeTypes(baseUnitData.IsSerialNoProduct))
            {
                // A unique serial row needs one RMA entry per unit, so a row with Qty 3 passes
                // only with exactly 3 entries in RMADataSource.
                if (bvh.ValidationForSerialAndManualBarcodeTypes(baseUnitData.IsSerialNoProduct) && dgRowData.IsUnique.Equals(1))
                {
                    if (dgRowData.Qty == dgRowData.RMADataSource.Count) isValidated = true;
                    else return false;
                }
                else
                {
                    // Any other barcoded row must carry exactly one RMA entry: zero or two or more
                    // entries fail.
                    if (dgRowData.RMADataSource.Count == 1) isValidated = true;
                    else return false;
                }
            }
            else isValidated = true;

            return isValidated;
        }

        /// <summary>
        /// Passes when Balance plus Adjusted covers the total of all bill adjustments. With Balance
        /// 100, Adjusted 20 and adjustments of 50 and 70, 120 &gt;= 120 passes, while a total of
        /// 130 fails. An empty adjustment list sums to 0.
        /// </summary>
        public bool AmountValidation()
        {
            if ((_footerData.Balance + _footerData.Adjusted) >= _billsAdjustmentsDataSource.Sum(x => x.Adjustments)) return true;
            return false;
        }

        /// <summary>
        /// Only a strictly positive bill value passes, so a value of 0 fails.
        /// </summary>
        public bool BillValueValidation()
        {
            if (_footerData.BillValue > 0) return true;
            return false;
        }

        /// <summary>
        /// When the option is on, returns false if any product appears in more than one row, and
        /// marks each repeated row. When the option is off, it returns true and leaves RNo and the
        /// error marks untouched.
        /// </summary>
        public bool DoNotAllowDuplicateProducts()
        {
            var isAllowed = true;
            if (LoginUserOptions.DoNotAllowDuplicateProductInPurchase)
            {
                int i = 0;
                foreach (var data in _bodyDataSource)
                {
                    // RNo is rewritten 1-based in list order during this pass. The first row
                    // holding a product always comes at or before the current row, so its RNo is
                    // already set when the tooltip reads it.
                    i = i + 1;
                    data.RNo = i;
                    // Rows are compared by Product.Id. Each duplicate group is re-marked once for
                    // every row in it, and the result is the same each time.
                    var sameProducts = _bodyDataSource.Where(x => x.Product.Id.Equals(data.Product.Id)).ToList();
                    if (sameProducts != null && sameProducts.Count() > 1)
                    {
                        for (var j = 0; j < sameProducts.Count(); j++)
                        {
                            // The first occurrence stays clear and every later one is flagged. For
                            // rows A, B, A the third row gets "*" and the tooltip "This Product
                            // already given in rowNo 1".
                            if (j.Equals(0))
                            {
                                sameProducts[j].ErrorLabel = string.Empty;
                                sameProducts[j].ToolTip = string.Empty;
                            }
                            else
                            {
                                sameProducts[j].ErrorLabel = "*";
                                sameProducts[j].ToolTip = "This Product already given in rowNo " + sameProducts[0].RNo;
                            }
                        }
                        isAllowed = false;
                    }
                    else
                    {
                        // Rows whose product is unique have marks left over from an earlier run
                        // cleared here.
                        data.ErrorLabel = string.Empty;
                        data.ToolTip = string.Empty;
                    }
                }
                return isAllowed;
            }
            return isAllowed;
        }

        /// <summary>
        /// Copies the footer's total quantity into every charge or deduction row. Any exception is
        /// swallowed, so rows handled before a failure keep the new value and the rest keep the old
        /// one.
        /// </summary>
        public void SetChargesValueBasedOnTotalQty()
        {
            try
            {
                foreach (var cData in _chargesDeductionDataSource) cData.TotalQty = _footerData.Qty;
            }
            catch { }
        }

        /// <summary>
        /// Collects the products whose stock would go short, but only when warnings or blocking are
        /// enabled; otherwise it returns an empty list. The caller decides whether the list is a
        /// warning or a stop.
        /// </summary>
        public List<NegativeBalancesData> DoNotAllowNegativeStockValidation()
        {
            var list = new List<NegativeBalancesData>();
            if (LoginUserOptions.EnableNegativeStockWarnings || LoginUserOptions.DoNotAllowNegativeStock)
            {
                int i = 0;
                foreach (var data in _bodyDataSource)
                {
                    i = i + 1;
                    // Only rows before the last one in _bodyDataSource are examined.
                    if (i < _bodyDataSource.Count)
                    {
                        // Rows whose PendingTypeId is Invoice are left out of the stock check.
                        if (!data.PendingTypeId.Equals(Convert.ToInt32(PendingType.Invoice)))
                        {
                            // Serial-tracked unique rows are checked one barcode at a time against
                            // the database instead of against a product balance.
                            if (LoginUserOptions.EnableRMA && (LoginUserOptions.EnableRowWiseMultipleBarcodes || LoginUserOptions.EnableRowWiseSingleBarcode) && bvh.ValidationForAllBarcodeTypes(data.IsSerialNoProduct) && data.IsUnique.Equals(1))
                            {
                                foreach (var rData in data.RMADataSource)
                                {
                                    var barcodeAvlQty = GetBarcodeAvlQty(data, rData.SerialNo);
                                    var rmaQty = GetRMAQty(data.IsUnique, data.Qty, data.Product);
                                    if (data.IsUnique.Equals(1))
                                    {
                                        // Each serial needs at least one unit between its barcode
                                        // stock and the RMA quantity. For example, 0 available
                                        // plus 0 RMA lists the product, and 1 plus 0 does not.
                                        if (barcodeAvlQty + rmaQty < 1)
                                        {
                                            // A product is listed at most once on this path,
                                            // matched by product name.
                                            if (list != null && list.Where(x => x.Product.Equals(data.Product.Name)).Count() == 0)
                                            {
                                                var productData = new NegativeBalancesData();
                                                productData.Product = data.Product.Name;
                                                productData.Description = data.Product.Description;
                                                list.Add(productData);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        if (barcodeAvlQty + rmaQty < data.Qty)
                                        {
                                            if (list != null && list.Where(x => x.Product.Equals(data.Product.Name)).Count() == 0)
                                            {
                                                var productData = new NegativeBalancesData();
                                                productData.Product = data.Product.Name;
                                                productData.Description = data.Product.Description;
                                                list.Add(productData);
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Stock is read for the header's branch, location and storage bin.
                                var productStockBalance = data.GetBarcodeProductBalanceByBranchAndLocation(_headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, data.Product);

                                decimal billedQty = 0, enteredQty = 0;
                                // With RMA on and a barcode type in use, only this row counts.
                                // Otherwise quantities are summed over every row of the same
                                // product, so split rows are checked together.
                                if (LoginUserOptions.EnableRMA && bvh.ValidationForAllBarcodeTypes(data.IsSerialNoProduct))
                                {
                                    enteredQty = data.Qty;
                                    billedQty = data.PendingRaisedQty;
                                }
                                else
                                {
                                    enteredQty = _bodyDataSource.Where(x => x.Product.Id.Equals(data.Product.Id)).Sum(x => x.Qty);
                                    billedQty = _bodyDataSource.Where(x => x.Product.Id.Equals(data.Product.Id)).Sum(x => x.PendingRaisedQty);
                                }

                                data.ReturnBalance = productStockBalance;

                                // When the selected bin equals EditBinId, the already raised
                                // quantity is added back. ReturnBalance gets the row's
                                // PendingRaisedQty and the balance gets billedQty, so that
                                // quantity counts as available.
                                if (_headerData.StorageBin != null && _headerData.StorageBin.Id == _headerData.EditBinId)
                                {
                                    data.ReturnBalance = data.ReturnBalance + data.PendingRaisedQty;
                                    productStockBalance = productStockBalance + billedQty;
                                }

                                // This first test compares the balance with the row's own quantity
                                // and adds without a name check, so a product can appear here more
                                // than once. Non-inventory rows are never listed.
                                if (!data.IsNonInventory && (productStockBalance < 0 || productStockBalance < data.Qty))
                                {
                                    var productData = new NegativeBalancesData();
                                    productData.Product = data.Product.Name;
                                    productData.Description = data.Product.Description;
                                    list.Add(productData);
                                }
                                else if (!data.IsNonInventory && (productStockBalance < 0 || (productStockBalance < enteredQty)))
                                {
                                    if (list != null && list.Where(x => x.Product.Equals(data.Product.Name)).Count() == 0)
                                    {
                                        var productData = new NegativeBalancesData();
                                        productData.Product = data.Product.Name;
                                        productData.Description = data.Product.Description;
                                        list.Add(productData);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Asks the database for the stock left under one barcode of a product in the header's
        /// storage bin, and returns 0 when nothing or a non-numeric value comes back.
        /// </summary>
        private decimal GetBarcodeAvlQty(JewelleryOpeningStockBodyData data, string barcodeStr)
        {
            decimal qty = 0;
            // The request is a BarcodeData element whose BinId, ProductId and Barcode attributes
            // are the parameters read by the FG_SP_RetrieveBarcodeAvlQty procedure.
            var barcodeAvlQtyXEle = new XElement("BarcodeData",
                new XAttribute("BinId", _headerData.StorageBin.Id),
                new XAttribute("ProductId", data.Product.Id),
                new XAttribute("Barcode", barcodeStr));
            var qtyStr = new DataConnHelper().GetResultFromDataBase(SPName.FG_SP_RetrieveBarcodeAvlQty.ToString(), barcodeAvlQtyXEle, TransType.SelectOne.ToString());
            if (!string.IsNullOrEmpty(qtyStr))
            {
                // decimal.TryParse uses the current culture, and a failed parse gives 0.
                if (decimal.TryParse(qtyStr, out qty)) return qty;
                else return 0;
            }
            return qty;
        }

        /// <summary>
        /// Builds the Header element holding a single HeaderData element whose attributes carry the
        /// entry's header values. Slots that this entry does not use are written as a fixed 0 or an
        /// empty string.
        /// </summary>
        public XElement GetHeaderDataXElement()
        {
            XElement headerXEle = new XElement("Header");
            XElement headerDataXEle = new XElement("HeaderData",
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("Date", _headerData.DateAsString),
                new XAttribute("DueDate", _headerData.DueDateAsString),
                new XAttribute("BranchId", _headerData.Branch.Id),
                new XAttribute("LocationId", _headerData.Location.Id),
                new XAttribute("WarehouseId", 0),
                new XAttribute("AccountId", _headerData.Account.Id),
                new XAttribute("ContraAccountId", _headerData.ContraAccount.Id),
                new XAttribute("VATAccountId", 0),
                new XAttribute("RoundoffAccountId", 0),
                new XAttribute("TaxTypeId", 0),
                new XAttribute("PriceListId", _headerData.PriceList.Id),
                new XAttribute("AgentId", _headerData.Agent.Id),
                new XAttribute("TransporterId", _headerData.Transporter.Id),
                new XAttribute("VoucherTypeId", _headerData.VoucherType.Id),
                new XAttribute("ExecutiveId", _headerData.Executive.Id),
                new XAttribute("DepartmentId", 0),
                new XAttribute("DivisionId", 0),
                new XAttribute("ProjectId", 0),
                new XAttribute("ProfitCentreId", _headerData.NonInventory),
                new XAttribute("CostCentreId", _headerData.CostCentre.Id),
                new XAttribute("AreaId", 0),
                new XAttribute("BeatId", 0),
                new XAttribute("RouteId", 0),
                new XAttribute("OrderVNoId", Convert.ToInt32(_headerData.Inclusive)),
                new XAttribute("MRVNoId", 0),
                new XAttribute("RefBillNo", _headerData.RefBillNo),
                new XAttribute("RefBillDate", _headerData.RefBillDateAsString),
                new XAttribute("LRNo", _headerData.LRNo),
                new XAttribute("LRDate", _headerData.LRDateAsString),
                new XAttribute("Remarks", _headerData.Remarks),
                new XAttribute("CSTAccountId", 0),
                new XAttribute("TaxClassId", _headerData.TaxClass.Id),
                new XAttribute("ServiceTaxAccountId", 0),
                new XAttribute("BEDAccountId", _headerData.BarcodePolicyData.BaseData.Id),
                new XAttribute("EdCessAccountId", 0),
                new XAttribute("SHEdCessAccountId", 0),
                new XAttribute("Broker", _headerData.Broker),
                new XAttribute("Waybill", _headerData.Waybill),
                new XAttribute("Vehicle", _headerData.Vehicle),
                new XAttribute("Driver", _headerData.Driver),
                new XAttribute("CurrencyId", _headerData.Currency.Id),
                new XAttribute("ExchangeRateTypeId", _headerData.ExchangeRateType.Id),
                new XAttribute("ExchangeRate", _headerData.ExchangeRate),
                new XAttribute("BinId", _headerData.StorageBin.Id),
                new XAttribute("BRSStatus", string.Empty),
                new XAttribute("BRSClearDate", LoginUserSession._defaultDate));
            headerXEle.Add(headerDataXEle);
            return headerXEle;
        }
        
        /// <summary>
        /// Same layout as GetHeaderDataXElement except for two attributes. AccountId comes from
        /// Party instead of Account, and MRVNoId carries MrVNo instead of 0.
        /// </summary>
        public XElement GetHeaderDataXElementForPV()
        {
            XElement headerXEle = new XElement("Header");
            XElement headerDataXEle = new XElement("HeaderData",
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("Date", _headerData.DateAsString),
                new XAttribute("DueDate", _headerData.DueDateAsString),
                new XAttribute("BranchId", _headerData.Branch.Id),
                new XAttribute("LocationId", _headerData.Location.Id),
                new XAttribute("WarehouseId", 0),
                new XAttribute("AccountId", _headerData.Party.Id),
                new XAttribute("ContraAccountId", _headerData.ContraAccount.Id),
                new XAttribute("VATAccountId", 0),
                new XAttribute("RoundoffAccountId", 0),
                new XAttribute("TaxTypeId", 0),
                new XAttribute("PriceListId", _headerData.PriceList.Id),
                new XAttribute("AgentId", _headerData.Agent.Id),
                new XAttribute("TransporterId", _headerData.Transporter.Id),
                new XAttribute("VoucherTypeId", _headerData.VoucherType.Id),
                new XAttribute("ExecutiveId", _headerData.Executive.Id),
                new XAttribute("DepartmentId", 0),
                new XAttribute("DivisionId", 0),
                new XAttribute("ProjectId", 0),
                new XAttribute("ProfitCentreId", _headerData.NonInventory),
                new XAttribute("CostCentreId", _headerData.CostCentre.Id),
                new XAttribute("AreaId", 0),
                new XAttribute("BeatId", 0),
                new XAttribute("RouteId", 0),
                new XAttribute("OrderVNoId", Convert.ToInt32(_headerData.Inclusive)),
                new XAttribute("MRVNoId", _headerData.MrVNo),
                new XAttribute("RefBillNo", _headerData.RefBillNo),
                new XAttribute("RefBillDate", _headerData.RefBillDateAsString),
                new XAttribute("LRNo", _headerData.LRNo),
                new XAttribute("LRDate", _headerData.LRDateAsString),
                new XAttribute("Remarks", _headerData.Remarks),
                new XAttribute("CSTAccountId", 0),
                new XAttribute("TaxClassId", _headerData.TaxClass.Id),
                new XAttribute("ServiceTaxAccountId", 0),
                new XAttribute("BEDAccountId", _headerData.BarcodePolicyData.BaseData.Id),
                new XAttribute("EdCessAccountId", 0),
                new XAttribute("SHEdCessAccountId", 0),
                new XAttribute("Broker", _headerData.Broker),
                new XAttribute("Waybill", _headerData.Waybill),
                new XAttribute("Vehicle", _headerData.Vehicle),
                new XAttribute("Driver", _headerData.Driver),
                new XAttribute("CurrencyId", _headerData.Currency.Id),
                new XAttribute("ExchangeRateTypeId", _headerData.ExchangeRateType.Id),
                new XAttribute("ExchangeRate", _headerData.ExchangeRate),
                new XAttribute("BinId", _headerData.StorageBin.Id),
                new XAttribute("BRSStatus", string.Empty),
                new XAttribute("BRSClearDate", LoginUserSession._defaultDate));
            headerXEle.Add(headerDataXEle);
            return headerXEle;
        }

        /// <summary>
        /// Builds one StoneDetailsBodyData element per stone, tagging each stone with its body row
        /// number and the row's first serial number.
        /// </summary>
        public XElement GetStoneDetailsBodyDataXElement()
        {
            XElement stoneDetailsBodyXEle = new XElement("StoneDetailsBody");
            int rNo = 0;
            foreach (var rRow in _bodyDataSource)
            {
                rNo = rNo + 1;
                // The last body row is skipped, so with 3 rows only rows 1 and 2 are written.
                if (rNo < _bodyDataSource.Count)
                {
                    int index = 0;
                    foreach (var sData in rRow.StonesDataSource)
                    {
                        index++;
                        // Within a row, the last stone is skipped too, so a row with 4 stones
                        // emits stones 1 to 3.
                        if (index < rRow.StonesDataSource.Count)
                        {
                            // Only the first RMA entry is used, because the loop breaks after one
                            // element. A row with no RMA entries writes no stones at all.
                            foreach (var rmaData in rRow.RMADataSource)
                            {
                                XElement stoneDetailsBodyDataXEle = new XElement("StoneDetailsBodyData",
                                    new XAttribute("MenuItemId", _menuItemId),
                                    new XAttribute("TransId", _transId),
                                    new XAttribute("RNo", index),
                                    new XAttribute("Item", sData.Stone.Id),
                                    new XAttribute("Weight", sData.StoneWeight),
                                    new XAttribute("NetWeight", sData.StoneCarat),
                                    new XAttribute("EligiblePercentage", 0),
                                    new XAttribute("EligibleAmount", sData.StoneCharge),
                                    new XAttribute("AmountGiven", sData.TotalValue),
                                    new XAttribute("CurrentRate", sData.StoneCF),
                                    new XAttribute("Selected", rNo),
                                    new XAttribute("Interest", 0),
                                    new XAttribute("ImagePath", rmaData.SerialNo),
                                    new XAttribute("AgainestTransId", 0),
                                    new XAttribute("PaidInterest", 0));
                                stoneDetailsBodyXEle.Add(stoneDetailsBodyDataXEle);
                                break;
                            }
                        }
                    }
                }
            }
            return stoneDetailsBodyXEle;
        }

        /// <summary>
        /// Same walk as GetStoneDetailsBodyDataXElement, with the same skipping of the last row and
        /// the last stone. The difference is that it needs no RMA entries and puts the row's
        /// LineInfo in ImagePath, so every counted stone is written.
        /// </summary>
        public XElement GetStoneDetailsBodyDataXElementForPurchaseReturns()
        {
            XElement stoneDetailsBodyXEle = new XElement("StoneDetailsBody");
            int rNo = 0;
            foreach (var rRow in _bodyDataSource)
            {
                rNo = rNo + 1;
                if (rNo < _bodyDataSource.Count)
                {
                    int index = 0;
                    foreach (var sData in rRow.StonesDataSource)
                    {
                        index++;
                        if (index < rRow.StonesDataSource.Count)
                        {
                            XElement stoneDetailsBodyDataXEle = new XElement("StoneDetailsBodyData",
                                    new XAttribute("MenuItemId", _menuItemId),
                                    new XAttribute("TransId", _transId),
                                    new XAttribute("RNo", index),
                                    new XAttribute("Item", sData.Stone.Id),
                                    new XAttribute("Weight", sData.StoneWeight),
                                    new XAttribute("NetWeight", sData.StoneCarat),
                                    new XAttribute("EligiblePercentage", 0),
                                    new XAttribute("EligibleAmount", sData.StoneCharge),
                                    new XAttribute("AmountGiven", sData.TotalValue),
                                    new XAttribute("CurrentRate", sData.StoneCF),
                                    new XAttribute("Selected", rNo),
                                    new XAttribute("Interest", 0),
                                    new XAttribute("ImagePath", rRow.LineInfo),
                                    new XAttribute("AgainestTransId", 0),
                                    new XAttribute("PaidInterest", 0));
                            stoneDetailsBodyXEle.Add(stoneDetailsBodyDataXEle);
                        }
                    }
                }
            }
            return stoneDetailsBodyXEle;
        }
    }
}
