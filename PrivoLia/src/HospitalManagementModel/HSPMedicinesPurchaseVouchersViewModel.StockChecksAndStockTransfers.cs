/*
 * Checks purchase voucher rows for stock shortfalls and repeated products, recomputes charge
 * amounts from the footer quantity, and builds the XML fragments (Header, Products, Pending,
 * StockLedger, StockValuation) for a stock transfer to another branch. The checks read the shared
 * `_bodyDataSource` and write error labels, tooltips, row numbers and return balances straight
 * onto the rows. The XML builders all tag their output with `_transId` and the pharmacy purchase
 * menu item, and take values from `_headerData` and a caller-supplied row list. The pending
 * builder advances the shared `_pendingId` counter, so repeated calls keep producing new ids.
 */
using TalleTor;
using TalleTor.DataModel;
using TalleTor.Helpers;
using PrivoLia.TransactionsModel;
using BrivaVio;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Xml.Linq;

namespace PrivoLia.HospitalManagementModel
{
    public partial class HSPMedicinesPurchaseVouchersViewModel
    {
        #region Methods

        /// <summary>
        /// Returns one entry per flagged product, with name and description, whose stock at the
        /// header's branch, location and bin would not cover the voucher quantity. The list is
        /// empty when neither negative-stock option is on, so the caller can check its count in
        /// both cases.
        /// </summary>
        public List<NegativeBalancesData> DoNotAllowNegativeStockValidation()
        {
            List<NegativeBalancesData> tempNegativeItems = new List<NegativeBalancesData>();
            if (TalleTor.Constants.LoginUserOptions.EnableNegativeStockWarnings == true
                || TalleTor.Constants.LoginUserOptions.DoNotAllowNegativeStock == true)
            {
                // The counter stops the last row of `_bodyDataSource` from being checked, because
                // `i < Count` is false on that row.
                int i = 0;
                foreach (MedicinesPurchaseVouchersBodyData bodyData in _bodyDataSource)
                {
                    i++;
                    if (i < _bodyDataSource.Count)
                    {
                        // Charge/deduction rows hold no stock, so they are never checked.
                        if (bodyData.PendingTypeId != Convert.ToInt32(LandevelEnums.PendingType.ChargesDeduction))
                        {
                            // Serial-tracked rows with row-wise barcodes are checked one serial at
                            // a time. Other rows are checked against the product balance in the
                            // else branch.
                            if (TalleTor.Constants.LoginUserOptions.EnableRMA == true
                                && (TalleTor.Constants.LoginUserOptions.EnableRowWiseMultipleBarcodes == true || TalleTor.Constants.LoginUserOptions.EnableRowWiseSingleBarcode == true)
                                && bvh.ValidationForAllBarcodeTypes(bodyData.IsSerialNoProduct)
                                && bodyData.IsUnique == 1)
                            {
                                foreach (RMAData rMAData in bodyData.RMADataSource)
                                {
                                    // Each serial is checked on its own available quantity, plus
                                    // the RMA quantity worked out from the row's uniqueness flag,
                                    // quantity and product.
                                    decimal availableQty = GetBarcodeAvlQty(bodyData, rMAData.SerialNo);
                                    decimal totalQty = GetRMAQty(bodyData.IsUnique, bodyData.Qty, bodyData.Product);
                                    if (bodyData.IsUnique == 1)
                                    {
                                        // A unique serial needs at least one unit in total. For
                                        // example, available 0 and RMA 0 gives 0 < 1, so the
                                        // product is flagged.
                                        if (availableQty + totalQty < 1)
                                        {
                                            // Entries are keyed by product name, so a product with
                                            // several short serials is listed only once.
                                            if (tempNegativeItems != null && tempNegativeItems.Where(x => x.Product.Equals(bodyData.Product.Name)).Count() == 0)
                                            {
                                                NegativeBalancesData nbd = new NegativeBalancesData();
                                                nbd.Product = bodyData.Product.Name;
                                                nbd.Description = bodyData.Product.Description;
                                                tempNegativeItems.Add(nbd);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        if (availableQty + totalQty < bodyData.Qty)
                                        {
                                            if (tempNegativeItems != null && tempNegativeItems.Where(x => x.Product.Equals(bodyData.Product.Name)).Count() == 0)
                                            {
                                                NegativeBalancesData nbd = new NegativeBalancesData();
                                                nbd.Product = bodyData.Product.Name;
                                                nbd.Description = bodyData.Product.Description;
                                                tempNegativeItems.Add(nbd);
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // The balance is read for the header's branch, location and
                                // storage bin. This happens before the null check on `StorageBin`
                                // a few lines below.
                                decimal balanceQty = bodyData.GetBarcodeProductBalanceByBranchAndLocation(_headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, bodyData.Product);
                                decimal totalInvoiceQty = default(decimal);
                                decimal validationQty = default(decimal);
                                // For serial-tracked RMA rows, only this row's quantity counts.
                                // Otherwise the quantities of every row with the same product id
                                // are added up, so split rows are judged together.
                                if (TalleTor.Constants.LoginUserOptions.EnableRMA == true && bvh.ValidationForAllBarcodeTypes(bodyData.IsSerialNoProduct))
                                {
                                    validationQty = bodyData.Qty;
                                    totalInvoiceQty = bodyData.PendingRaisedQty;
                                }
                                else
                                {
                                    validationQty = _bodyDataSource.Where(x => x.Product.Id.Equals(bodyData.Product.Id)).Sum(x => x.Qty);
                                    totalInvoiceQty = _bodyDataSource.Where(x => x.Product.Id.Equals(bodyData.Product.Id)).Sum(x => x.PendingRaisedQty);
                                }
                                // `ReturnBalance` keeps the stock found for this row, so it can be
                                // shown next to the row.
                                bodyData.ReturnBalance = balanceQty;
                                // When the current bin matches `EditBinId`, the row's
                                // `PendingRaisedQty` is added back to `ReturnBalance`. The summed
                                // or single `totalInvoiceQty` is added back to the balance. For
                                // example, balance 4 plus 6 raised gives 10.
                                if (_headerData.StorageBin != null && _headerData.StorageBin.Id == _headerData.EditBinId)
                                {
                                    bodyData.ReturnBalance = bodyData.ReturnBalance + bodyData.PendingRaisedQty;
                                    balanceQty = balanceQty + totalInvoiceQty;
                                }
                                // Non-inventory rows are never flagged. A single row over the
                                // balance is added here without the name check, so one product can
                                // appear more than once if several of its rows are short.
                                if (bodyData.IsNonInventory == false && (balanceQty < 0 || balanceQty < bodyData.Qty))
                                {
                                    NegativeBalancesData nbd = new NegativeBalancesData();
                                    nbd.Product = bodyData.Product.Name;
                                    nbd.Description = bodyData.Product.Description;
                                    tempNegativeItems.Add(nbd);
                                }
                                else if (bodyData.IsNonInventory == false && (balanceQty < 0 || balanceQty < validationQty))
                                {
                                    if (tempNegativeItems != null && tempNegativeItems.Where(x => x.Product.Equals(bodyData.Product.Name)).Count() == 0)
                                    {
                                        NegativeBalancesData nbd = new NegativeBalancesData();
                                        nbd.Product = bodyData.Product.Name;
                                        nbd.Description = bodyData.Product.Description;
                                        tempNegativeItems.Add(nbd);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return tempNegativeItems;
        }

        /// <summary>
        /// Returns false when any product id appears on more than one row. It also marks every
        /// repeat row with "*" and a tooltip naming the row where the product first appears.
        /// </summary>
        public bool DoNotAllowDuplicateProducts()
        {
            // Stays true when the option is off, so the check never blocks in that case.
            bool returnType = true;
            if (TalleTor.Constants.LoginUserOptions.DoNotAllowDuplicateProductInPurchase == true)
            {
                int i = 0;
                foreach (MedicinesPurchaseVouchersBodyData ros in _bodyDataSource)
                {
                    i++;
                    // Rows are renumbered from 1 as the loop goes. When a product's first
                    // occurrence is reached, its own `RNo` has just been set, so
                    // `duplicateProducts[0].RNo` is right for the tooltip.
                    ros.RNo = i;
                    // The match is on product id across all rows, including the last one. For
                    // example, with rows A, B, A, row 1 finds [row 1, row 3], and row 3 gets "*"
                    // and "rowNo 1".
                    List<MedicinesPurchaseVouchersBodyData> duplicateProducts = _bodyDataSource.Where(x => x.Product.Id.Equals(ros.Product.Id)).ToList();
                    if (duplicateProducts != null && duplicateProducts.Count() > 1)
                    {
                        for (int j = 0; j < duplicateProducts.Count(); j++)
                        {
                            // The first occurrence is cleared so that only the later copies show
                            // the error. The same marks are written again when the loop reaches
                            // each later copy.
                            if (j == 0)
                            {
                                duplicateProducts[j].ErrorLabel = String.Empty;
                                duplicateProducts[j].ToolTip = String.Empty;
                            }
                            else
                            {
                                duplicateProducts[j].ErrorLabel = "*";
                                duplicateProducts[j].ToolTip = "This Product already given in rowNo " + duplicateProducts[0].RNo;
                            }
                        }
                        returnType = false;
                    }
                    else
                    {
                        // A row with a unique product has any earlier duplicate mark cleared, so
                        // removing a copy clears its label on the next run.
                        ros.ErrorLabel = String.Empty;
                        ros.ToolTip = String.Empty;
                    }
                }
            }
            return returnType;
        }

        /// <summary>
        /// Copies the footer's total quantity and the header's `COTQ` onto every charge/deduction
        /// row. It recomputes the amount for percentage-based charges.
        /// </summary>
        public void SetChargesValueBasedOnTotalQty()
        {
            try
            {
                foreach (ChargesDeductionData chargesDeductionData in _chargesDeductionDataSource)
                {
                    chargesDeductionData.TotalQty = _footerData.Qty;
                    chargesDeductionData.COTQ = _headerData.COTQ;
                    // Only when `COTQ` is non-zero and the charge has a positive percentage is the
                    // amount replaced, as quantity × percentage ÷ 100. For example, 200 × (5 /
                    // 100) = 10. Other charges keep their current amount.
                    if (_headerData.COTQ != 0)
                    {
                        if (chargesDeductionData.Percentage > 0)
                            chargesDeductionData.Charges = chargesDeductionData.TotalQty * (chargesDeductionData.Percentage / 100);
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Builds the single `HeaderData` element for the transfer. Several generic columns carry
        /// transfer values: `DepartmentId` holds the destination location, `ProjectId` holds the
        /// given `pvTransId`, `BeatId` holds `IsBSD` as 0/1, `RouteId` holds the transit bin,
        /// `TaxTypeId` holds the first row's destination branch, and `MRVNoId` holds `IsTBDisable`.
        /// `finalList` must have at least one row, or the `[0]` index throws.
        /// </summary>
        public XElement GetHeaderDataXElementForStockTransferToBranch(List<MedicinesPurchaseVouchersBodyData> finalList, long pvTransId)
        {
            XElement tables = new XElement("Header");
            XElement tableData = new XElement("HeaderData",
                new XAttribute("MenuItemId", Convert.ToInt32(LandevelEnums.MenuItemId.HospitalManagementPharmacyPurchase)),
                new XAttribute("TransId", _transId),
                new XAttribute("Date", _headerData.DateAsString),
                new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
                new XAttribute("BranchId", _headerData.Branch.Id),
                new XAttribute("LocationId", _headerData.Location.Id),
                new XAttribute("WarehouseId", 0),
                new XAttribute("AccountId", 0),
                new XAttribute("ContraAccountId", _headerData.ContraAccount.Id),
                new XAttribute("VATAccountId", 0),
                new XAttribute("RoundoffAccountId", 0),
                new XAttribute("VoucherTypeId", 0),
                new XAttribute("ExecutiveId", _headerData.Executive.Id),
                new XAttribute("DepartmentId", _headerData.ToLocation.Id),
                new XAttribute("DivisionId", 0),
                new XAttribute("ProjectId", pvTransId),
                new XAttribute("ProfitCentreId", 0),
                new XAttribute("CostCentreId", 0),
                new XAttribute("AreaId", 0),
                new XAttribute("BeatId", Convert.ToInt32(_headerData.IsBSD)),
                new XAttribute("RouteId", _headerData.TransitBin.Id),
                new XAttribute("TaxTypeId", finalList[0].ToBranch.Id),
                new XAttribute("PriceListId", _headerData.PriceList.Id),
                new XAttribute("AgentId", 0),
                new XAttribute("TransporterId", 0),
                new XAttribute("OrderVNoId", 0),
                new XAttribute("MRVNoId", _headerData.IsTBDisable),
                new XAttribute("RefBillNo", _headerData.RefBillNo),
                new XAttribute("RefBillDate", _headerData.RefBillDateAsString),
                new XAttribute("LRNo", _headerData.LRNo),
                new XAttribute("LRDate", _headerData.LRDateAsString),
                new XAttribute("Remarks", _headerData.Remarks),
                new XAttribute("CSTAccountId", 0),
                new XAttribute("TaxClassId", _headerData.TaxClass.Id),
                new XAttribute("ServiceTaxAccountId", 0),
                new XAttribute("BEDAccountId", 0),
                new XAttribute("EdCessAccountId", 0),
                new XAttribute("SHEdCessAccountId", 0),
                new XAttribute("Broker", String.Empty),
                new XAttribute("Waybill", String.Empty),
                new XAttribute("Vehicle", String.Empty),
                new XAttribute("Driver", String.Empty),
                new XAttribute("CurrencyId", _headerData.Currency.Id),
                new XAttribute("ExchangeRateTypeId", _headerData.ExchangeRateType.Id),
                new XAttribute("ExchangeRate", _headerData.ExchangeRate),
                new XAttribute("BinId", _headerData.StorageBin.Id),
                new XAttribute("BRSStatus", String.Empty),
                new XAttribute("BRSClearDate", TalleTor.Constants.LoginUserSession._defaultDate));

            // The element is wrapped in a `Header` root so that it sits beside the other fragments
            // built here.
            tables.Add(tableData);
            return tables;
        }

        /// <summary>
        /// Builds one `ProductsData` element per row, numbered from 1. It writes the same number
        /// back to each row's `RNo`, so later lookups by row number match the XML.
        /// </summary>
        public XElement GetProductsDataXElementRowWiseForStockTransfers(List<MedicinesPurchaseVouchersBodyData> finalList)
        {
            XElement tables = new XElement("Products");
            int i = 0;
            foreach (MedicinesPurchaseVouchersBodyData mpvbd in finalList)
            {
                i++;
                mpvbd.RNo = i;
                // Many columns are reused for other fields: `FreeUnitId` holds the currency id,
                // `BEDRate` holds the exchange rate, Area/Beat/Route hold
                // brand/category/subcategory, and `Narration2`/`Narration3` hold part number and
                // consignment number. The `CustomsDuty` and `AddlDuty` columns carry the VAT
                // ratios, purchase rate and sales rate. `BinId` is the row's transit bin, and
                // `Date2`/`Date3`/`DueDate` are today's date.
                XElement tableData = new XElement("ProductsData",
                    new XAttribute("MenuItemId", Convert.ToInt32(LandevelEnums.MenuItemId.HospitalManagementPharmacyPurchase)),
                    new XAttribute("TransId", _transId),
                    new XAttribute("RNo", i),
                    new XAttribute("PendingId", 0),
                    new XAttribute("ProductId", mpvbd.Product.Id),
                    new XAttribute("ContraAccountId", 0),
                    new XAttribute("UnitId", mpvbd.Unit.Id),
                    new XAttribute("Qty", mpvbd.Qty),
                    new XAttribute("CF", mpvbd.CF),
                    new XAttribute("FreeUnitId", mpvbd.CurrencyId),
                    new XAttribute("FreeQty", 0),
                    new XAttribute("FreeCF", 0),
                    new XAttribute("MRP", mpvbd.MRP),
                    new XAttribute("MRPAmount", 0),
                    new XAttribute("Rate", mpvbd.Rate),
                    new XAttribute("Gross", mpvbd.Gross),
                    new XAttribute("DiscRate", 0),
                    new XAttribute("Disc", 0),
                    new XAttribute("AddlDiscRate", 0),
                    new XAttribute("AddlDisc", 0),
                    new XAttribute("GrossMinusDisc", 0),
                    new XAttribute("AssVal", 0),
                    new XAttribute("ServiceTaxRate", 0),
                    new XAttribute("ServiceTax", 0),
                    new XAttribute("BEDRate", mpvbd.ExchangeRate),
                    new XAttribute("BED", 0),
                    new XAttribute("EdCessRate", 0),
                    new XAttribute("EdCess", 0),
                    new XAttribute("SHEdCessRate", 0),
                    new XAttribute("SHEdCess", 0),
                    new XAttribute("CSTRate", 0),
                    new XAttribute("CST", 0),
                    new XAttribute("VATRate", mpvbd.VATRate),
                    new XAttribute("VAT", mpvbd.VAT),
                    new XAttribute("Net", mpvbd.Net),
                    new XAttribute("ExecutiveId", mpvbd.Executive.Id),
                    new XAttribute("DepartmentId", 0),
                    new XAttribute("DivisionId", 0),
                    new XAttribute("ProjectId", 0),
                    new XAttribute("ProfitCentreId", 0),
                    new XAttribute("CostCentreId", 0),
                    new XAttribute("BinId", mpvbd.TransitBin.Id),
                    new XAttribute("WarehouseId", 0),
                    new XAttribute("AreaId", mpvbd.Brand.Id),
                    new XAttribute("BeatId", mpvbd.Category.Id),
                    new XAttribute("RouteId", mpvbd.SubCategory.Id),
                    new XAttribute("LocationId", 0),
                    new XAttribute("AgentId", 0),
                    new XAttribute("TransporterId", 0),
                    new XAttribute("LineInfo", mpvbd.LineInfo),
                    new XAttribute("SizeId", mpvbd.Size.Id),
                    new XAttribute("ColorId", mpvbd.Color.Id),
                    new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
                    new XAttribute("Narration1", mpvbd.Narration1),
                    new XAttribute("Narration2", mpvbd.PartNo2),
                    new XAttribute("Narration3", mpvbd.ConsignmentNo),
                    new XAttribute("Narration4", mpvbd.Narration4),
                    new XAttribute("Narration5", mpvbd.Narration5),
                    new XAttribute("Date1", mpvbd.ExpiryDateAsString),
                    new XAttribute("Date2", DateTime.Now.ToString("yyyy-MM-dd")),
                    new XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd")),
                    new XAttribute("CustomsDutyRate", mpvbd.RatioWithVAT),
                    new XAttribute("CustomsDuty", mpvbd.PRate),
                    new XAttribute("AddlDutyRate", mpvbd.RatioWithoutVAT),
                    new XAttribute("AddlDuty", mpvbd.SalesRate),
                    new XAttribute("TypeId", mpvbd.Type.Id),
                    new XAttribute("SubTypeId", mpvbd.SubType.Id),
                    new XAttribute("StyleId", mpvbd.Style.Id),
                    new XAttribute("VariantId", mpvbd.Variant.Id),
                    new XAttribute("MarginRate", mpvbd.MarginPercentage),
                    new XAttribute("SDiscRate", mpvbd.SaleDiscPercentage),
                    new XAttribute("RackId", mpvbd.Rack.Id),
                    new XAttribute("StyleNo", mpvbd.StyleNo),
                    new XAttribute("UPLUG", 0));

                tables.Add(tableData);
            }
            return tables;
        }

        /// <summary>
        /// Builds one pending entry per row with the given pending type. Each entry records the
        /// row's product and quantity against the header branch and the row's destination branch.
        /// </summary>
        public XElement GetPendingDataXElementForSTB(LandevelEnums.PendingType pendingType, List<MedicinesPurchaseVouchersBodyData> finalList)
        {
            XElement pending = new XElement("Pending");
            int i = 0;
            foreach (MedicinesPurchaseVouchersBodyData pvbd in finalList)
            {
                i++;
                // `_pendingId` is advanced before use, so ids carry on from the field's last value
                // and stay unique across calls. For example, starting at 7 with two rows gives 8
                // and 9.
                ++_pendingId;
                XElement pendingData = new XElement("PendingData",
                    new XAttribute("PendingId", _pendingId),
                    new XAttribute("MenuItemId", Convert.ToInt32(LandevelEnums.MenuItemId.HospitalManagementPharmacyPurchase)),
                    new XAttribute("TransId", _transId),
                    new XAttribute("RNo", i),
                    new XAttribute("PendingTypeId", Convert.ToInt32(pendingType)),
                    new XAttribute("PendingBranchId", _headerData.Branch.Id),
                    new XAttribute("PendingBaseId", _headerData.Branch.Id),
                    new XAttribute("PendingItemId", pvbd.Product.Id),
                    new XAttribute("PendingValue", pvbd.Qty),
                    new XAttribute("PendingToBranchId", pvbd.ToBranch.Id));
                pending.Add(pendingData);
            }
            return pending;
        }

        /// <summary>
        /// Builds stock ledger entries for the outgoing transfer, with one or two entries per row
        /// that share the row's number.
        /// </summary>
        public XElement GetStockLedgerDataXElementRowWiseForOutputSTB(List<MedicinesPurchaseVouchersBodyData> finalList)
        {
            XElement stockLedger = new XElement("StockLedger");
            int i = 0;
            foreach (MedicinesPurchaseVouchersBodyData bodyData in finalList)
            {
                i++;
                // The first entry records the row's base quantity and assessable value at the
                // header storage bin. They go in the positions after the two leading zero
                // arguments.
                XElement sl = new VoucherDataHelper().GetStockLedgerDataXElement(Convert.ToInt32(LandevelEnums.MenuItemId.HospitalManagementPharmacyPurchase),
                    _transId,
                    i,
                    _headerData.DateAsString,
                    _headerData.Branch.Id,
                    _headerData.Location.Id,
                    bodyData.Product.Id,
                    0,
                    0,
                    bodyData.QtyInBase,
                    bodyData.AssVal,
                    0,
                    0,
                    _headerData.StorageBin.Id,
                    0,
                    String.Empty,
                    0);
                stockLedger.Add(sl);
                // When `IsTBDisable` is 0, a second entry at the transit bin mirrors the first,
                // with quantity and value moved to the first pair of positions. A non-zero flag
                // leaves only the storage-bin entry.
                if (_headerData.IsTBDisable.Equals(0))
                {
                    XElement sl1 = new VoucherDataHelper().GetStockLedgerDataXElement(Convert.ToInt32(LandevelEnums.MenuItemId.HospitalManagementPharmacyPurchase),
                        _transId,
                        i,
                        _headerData.DateAsString,
                        _headerData.Branch.Id,
                        _headerData.Location.Id,
                        bodyData.Product.Id,
                        bodyData.QtyInBase,
                        bodyData.AssVal,
                        0,
                        0,
                        0,
                        0,
                        _headerData.TransitBin.Id,
                        0,
                        String.Empty,
                        0);
                    stockLedger.Add(sl1);
                }
            }
            return stockLedger;
        }

        /// <summary>
        /// Builds stock valuation entries the same way as the ledger: one at the storage bin, plus
        /// a mirrored one at the transit bin when `IsTBDisable` is 0.
        /// </summary>
        public XElement GetStockValuationDataXElementRowWiseForOutputSTB(List<MedicinesPurchaseVouchersBodyData> finalList)
        {
            XElement stockValuation = new XElement("StockValuation");
            int i = 0;
            foreach (MedicinesPurchaseVouchersBodyData bodyData in finalList)
            {
                i++;
                // The base-currency value is the assessable value times the header exchange rate.
                // For example, 50 × 3.5 = 175. The currency id and rate are passed along beside
                // it.
                XElement sv = new VoucherDataHelper().GetStockValuationDataXElement(Convert.ToInt32(LandevelEnums.MenuItemId.HospitalManagementPharmacyPurchase),
                    _transId,
                    i,
                    _headerData.DateAsString,
                    _headerData.StorageBin.Id,
                    bodyData.Product.Id,
                    0,
                    0,
                    0,
                    bodyData.QtyInBase,
                    bodyData.AssVal,
                    bodyData.AssVal * _headerData.ExchangeRate,
                    _headerData.Currency.Id,
                    _headerData.ExchangeRate,
                    0);
                stockValuation.Add(sv);
                if (_headerData.IsTBDisable.Equals(0))
                {
                    // The transit-bin entry puts quantity, value and converted value in the
                    // earlier positions and zeros in the later ones, the reverse of the
                    // storage-bin entry.
                    XElement sv1 = new VoucherDataHelper().GetStockValuationDataXElement(Convert.ToInt32(LandevelEnums.MenuItemId.HospitalManagementPharmacyPurchase),
                        _transId,
                        i,
                        _headerData.DateAsString,
                        _headerData.TransitBin.Id,
                        bodyData.Product.Id,
                        bodyData.QtyInBase,
                        bodyData.AssVal,
                        bodyData.AssVal * _headerData.ExchangeRate,
                        0,
                        0,
                        0,
                        _headerData.Currency.Id,
                        _headerData.ExchangeRate,
                        0);
                    stockValuation.Add(sv1);
                }
            }
            return stockValuation;
        }

        #endregion
    }
}
