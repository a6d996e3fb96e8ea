/*
 * Checks the rows of a purchase voucher and turns the view model's header, footer, cost, margin
 * and attachment data into XElement fragments for saving. Every method reads shared state:
 * `_bodyDataSource`, the three cost collections, `_headerData`, `_footerData`, `_menuItemId` and
 * `_transId`. Each validation or row builder that walks a collection stops before its final item,
 * because its running count is compared against `Count`. The margin builder also writes row
 * numbers back into the body rows, so it changes `_bodyDataSource` as well as reading it. The
 * header, summary and attachment builders each produce at most one data row under a fixed root
 * element.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using TalleTor;
using BrivaVio;
using TalleTor.Constants;
using PrivoLia.TransactionsModel;
using TalleTor.Helpers;

namespace PrivoLia
{
    public partial class ProductionFENTAZAPurchaseViewModel
    {
        #region Transaction Validations

        /// <summary>
        /// Returns true only when at least one checked row has a product, and every checked row
        /// with a product has a positive `Product.Id`, a non-zero `ProCategory.Id` and a non-empty
        /// `_vendorDataSource`. For example, take three rows: a valid product with vendors, a row
        /// with a null product, and a last row. That gives true, because the null row is ignored
        /// and the last row is never examined. A body with one row or none gives false.
        /// </summary>
        public bool DoBodyTransactionValidationForPrefferedVendor()
        {
            // Stays false unless some checked row passes, so a body whose checked rows all lack a
            // product returns false rather than true.
            bool finalFlag = false;


            if (_bodyDataSource.Count > 0)
            {
                Int32 rowCount = 0;
                foreach (var item in _bodyDataSource)
                {
                    rowCount++;
                    // On the final item `rowCount` equals `Count`, so the last row is never
                    // validated, whatever it holds.
                    if (rowCount < _bodyDataSource.Count)
                    {
                        // Rows without a product neither fail nor pass the check; they leave
                        // `finalFlag` unchanged.
                        if (item.Product != null)
                        {
                            if (item.Product.Id > 0 && item.ProCategory.Id != 0)
                            {
                                if (item._vendorDataSource.Count > 0)
                                {
                                    finalFlag = true;
                                }
                                else
                                {
                                    // The first failing row ends the method at once, and later
                                    // rows are not inspected.
                                    return false;
                                }
                            }
                            else
                            {
                                return false;
                            }
                        }
                    }
                }

            }
            return finalFlag;
        }

        /// <summary>
        /// This function is used to check the valid mandatory info through view model for purchase transaction vouchers
        /// </summary>
        /// <returns></returns>
        public bool DoBodyTransactionValidationForPurchaseReturn()
        {
            // Same scheme as the preferred-vendor check, but a row only counts when both `Product`
            // and `ContraAccount` are set. A row missing either is skipped rather than rejected.
            bool finalFlag = false;
            if (_bodyDataSource.Count > 0)
            {
                Int32 rowCount = 0;
                foreach (var item in _bodyDataSource)
                {
                    rowCount++;
                    if (rowCount < _bodyDataSource.Count)
                    {
                        if ((item.Product != null) && (item.ContraAccount != null))
                        {
                            // `Qty != 0` accepts negative quantities; only a zero quantity, or a
                            // non-positive product or contra account id, fails the row.
                            if (item.Product.Id > 0 && item.ContraAccount.Id > 0 && item.Qty != 0)
                            {
                                finalFlag = true;
                            }
                            else
                            {
                                return false;
                            }
                        }
                    }
                }

            }
            return finalFlag;
        }

        public bool AmountValidation()
        {
            // Sums `Adjustments` over every row of `_billsAdjustmentsDataSource`, including the
            // last one, unlike the row checks above. An empty collection sums to 0. For example,
            // Balance 300 plus Adjusted 200 gives 500, which is at least adjustments of 150 + 250
            // = 400, so the result is true.
            if ((_footerData.Balance + _footerData.Adjusted) >= _billsAdjustmentsDataSource.Sum(x => x.Adjustments))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        #endregion

        /// <summary>
        /// This Function is used for to create XML For OtherCosts Data at the time saving
        /// </summary>
        /// <returns></returns>
        public XElement GetOtherCostsXElement()
        {
            // Builds one `OtherCostsData` element per cost row, excluding the last row. If the
            // source has zero or one item, the returned `OtherCosts` element has no children.
            XElement otherCostsRows = new XElement("OtherCosts");
            Int32 rowCount = 0;
            foreach (var item in _otherCostsDataSource)
            {
                rowCount++;
                // With four items, rows 1 to 3 are written with `RNo` 1, 2 and 3, and the fourth
                // is dropped.
                if (rowCount < _otherCostsDataSource.Count)
                {
                    // `item.Account` and `item.Executive` are dereferenced directly, so both must
                    // be set on every written row. `IsVAT`, `IsBasis` and `TabId` are always 0
                    // here.
                    XElement row = new XElement("OtherCostsData",
                            new XAttribute("MenuItemId", _menuItemId),
                            new XAttribute("TransId", _transId),
                            new XAttribute("RNo", rowCount),
                            new XAttribute("AccountId", item.Account.Id),
                            new XAttribute("Amount", item.Amount),
                            new XAttribute("AmountInCC", item.AmountInCC),
                            new XAttribute("ExecutiveId", item.Executive.Id),
                            new XAttribute("LineInfo", item.LineInfo),
                            new XAttribute("IsVAT", 0),
                            new XAttribute("IsBasis", 0),
                            new XAttribute("TabId",0));
                    otherCostsRows.Add(row);
                }
            }

            return otherCostsRows;
        }

        public XElement GetAllocatedCostsXElement()
        {
            // Same row scheme as other costs, with a different column mapping. `ExecutiveId` is
            // fixed at 0 and `LineInfo` is empty. `IsVAT` and `IsBasis` come from each row instead
            // of being zero.
            XElement allocatedCostsRows = new XElement("AllocatedCosts");
            Int32 rowCount = 0;
            foreach (var item in _allocatedCostsDataSource)
            {
                rowCount++;
                
                // Excludes the final allocated-cost item, exactly as the other cost builders do.
                if (rowCount < _allocatedCostsDataSource.Count)
                {
                    XElement row = new XElement("AllocatedCostsData",
                            new XAttribute("MenuItemId", _menuItemId),
                            new XAttribute("TransId", _transId),
                            new XAttribute("RNo", rowCount),
                            new XAttribute("AccountId", item.Account.Id),
                            new XAttribute("Amount", item.Amount),
                            new XAttribute("AmountInCC",item.AmountInCC),
                            new XAttribute("ExecutiveId", 0),
                            new XAttribute("LineInfo", ""),
                            new XAttribute("IsVAT", item.IsVAT),
                            new XAttribute("IsBasis", item.IsBasis),
                            new XAttribute("TabId",0));
                    allocatedCostsRows.Add(row);
                }
            }

            return allocatedCostsRows;
        }

        public XElement GetImportCostsXElement()
        {
            // Third variant of the cost row builder. `ExecutiveId` here carries the row's
            // `ContraAccount.Id`, and `TabId` is 1 rather than the 0 used by the other two.
            XElement importCostsRows = new XElement("ImportCosts");
            Int32 rowCount = 0;
            foreach (var item in _importCostsDataSource)
            {
                rowCount++;
                // The last import-cost item is skipped; `item.Account` and `item.ContraAccount`
                // must be non-null on all earlier items.
                if (rowCount < _importCostsDataSource.Count)
                {
                    XElement row = new XElement("ImportCostsData",
                            new XAttribute("MenuItemId", _menuItemId),
                            new XAttribute("TransId", _transId),
                            new XAttribute("RNo", rowCount),
                            new XAttribute("AccountId", item.Account.Id),
                            new XAttribute("Amount", item.Amount),
                            new XAttribute("AmountInCC", item.AmountInCC),
                            new XAttribute("ExecutiveId", item.ContraAccount.Id),
                            new XAttribute("LineInfo", string.Empty),
                            new XAttribute("IsVAT", 0),
                            new XAttribute("IsBasis", 0),
                            new XAttribute("TabId", 1));
                    importCostsRows.Add(row);
                }
            }

            return importCostsRows;
        }

        public XElement GetProductsBarcodeDataXElementRowWiseForMarginDetailsOfPurhaseVouchers()
        {
            // Produces one margin element per body row except the last, and delegates building
            // each element to `VoucherDataHelper.GetProductMarginsXelementData`.
            VoucherDataHelper voucherDataHelper = new VoucherDataHelper();
            XElement allocatedCostsRows = new XElement("ProductsMarginDetails");
            Int32 rowCount = 0;
            foreach (var item in _bodyDataSource)
            {
                // The count is tested before it is incremented, and against `Count - 1`, which
                // selects the same first `Count - 1` rows as the other loops. For example, with
                // `Count` 4 the test passes for counts 0, 1 and 2, giving row numbers 1, 2 and 3.
                if (rowCount < _bodyDataSource.Count - 1)
                {
                    rowCount++;
                    // Writes the 1-based row number into the body item itself, so each written
                    // row's `RNo` matches the number sent in its margin element. The skipped last
                    // row keeps whatever `RNo` it had before.
                    item.RNo = rowCount;
                    XElement row = voucherDataHelper.GetProductMarginsXelementData(
                        _menuItemId,
                        _transId,
                        rowCount,
                        string.Empty,
                        0,
                        0,
                        item.PRate,
                        item.SalesRate,
                        item.ProfitPerc,
                        item.SalesRateInCC,
                        item.RatioWithVAT,
                        item.RatioWithoutVAT,
                        0,
                        0);
                    // The root is named `ProductsMarginDetails` even though the local variable is
                    // named after allocated costs.
                    allocatedCostsRows.Add(row);
                }
            }
            return allocatedCostsRows;
        }

        /// <summary>
        /// This Function is used to create XML for Footer Data at the time saving
        /// </summary>
        /// <returns></returns>
        public XElement GetSummaryDataXElement()
        {
            // Produces a single `SummaryData` row from the footer totals, wrapped in a `Summary`
            // root.
            XElement summaryRows = new XElement("Summary");
            // Most values come straight from `_footerData`, but not all. `BED` and `AddlVAT` take
            // `RatioWithVAT` and `RatioWithoutVAT` from `_allocatedCostsSummaryData`. `AddlDisc`
            // is fixed at 0, and `_footerData.RoundoffType` must be non-null for `RoundoffTypeId`.
            XElement summaryDataRow = new XElement("SummaryData",
                    new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("Qty", _footerData.Qty),
                new XAttribute("QtyInBase", _footerData.QtyInBase),
                new XAttribute("Gross", _footerData.Gross),
                new XAttribute("Disc", _footerData.Disc),
                new XAttribute("AddlDisc", 0),
                new XAttribute("GrossMinusDisc", _footerData.GrossMinusDisc),
                new XAttribute("AssVal", _footerData.AssVal),
                new XAttribute("ServiceTax", _footerData.ST),
                new XAttribute("BED", _allocatedCostsSummaryData.RatioWithVAT),
                new XAttribute("EdCess", _footerData.EdCess),
                new XAttribute("SHEdCess", _footerData.SHEdCess),
                new XAttribute("CST", _footerData.CST),
                new XAttribute("VAT", _footerData.VAT),
                new XAttribute("AddlVAT", _allocatedCostsSummaryData.RatioWithoutVAT),
                new XAttribute("Net", _footerData.Net),
                new XAttribute("Charges", _footerData.Charges),
                new XAttribute("Deductions", _footerData.Deductions),
                new XAttribute("RoundoffTypeId", _footerData.RoundoffType.Id),
                new XAttribute("Roundoff", _footerData.Roundoff),
                new XAttribute("BillValue", _footerData.BillValue),
                new XAttribute("Adjusted", _footerData.Adjusted),
                new XAttribute("Payment", _footerData.Payments),
                new XAttribute("Balance", _footerData.Balance),
                new XAttribute("BillDiscRate", _footerData.BillDiscRate),
                new XAttribute("BillDisc", _footerData.BillDisc),
                new XAttribute("TDS", _footerData.TDSAmounttoDeduct),
                new XAttribute("OtherCosts", _footerData.OtherCosts));
            summaryRows.Add(summaryDataRow);
            return summaryRows;
        }

        /// <summary>
        /// This Function is used to create XML for Header Data at the time saving
        /// </summary>
        /// <returns></returns>
        public XElement GetHeaderDataXElement()
        {
            // Produces a single `HeaderData` row under a `Header` root. Every lookup object read
            // here, such as Branch, Party, TaxType, CostCentre, TransitBin and StorageBin, must be
            // non-null.
            XElement headerRows = new XElement("Header");
            // Several attributes take fields whose names differ. `RouteId` comes from
            // `TransitBin`, and `OrderVNoId` is `_headerData.Inclusive` passed through
            // `Convert.ToInt32`. `BEDAccountId` comes from `BarcodePolicyData.BaseData.Id`.
            // `BRSClearDate` is the session's `_defaultDate`. Warehouse, department, division,
            // project, profit centre, area, beat, MRV and both cess account ids are fixed at 0.
            XElement headerDataRow = new XElement("HeaderData",
                    new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("Date", _headerData.DateAsString),
                new XAttribute("DueDate", _headerData.DueDateAsString),
                new XAttribute("BranchId", _headerData.Branch.Id),
                new XAttribute("LocationId", _headerData.Location.Id),
                new XAttribute("WarehouseId", 0),
                new XAttribute("AccountId", _headerData.Party.Id),
                new XAttribute("ContraAccountId", _headerData.ContraAccount.Id),
                new XAttribute("VATAccountId", _headerData.VATAccount.Id),
                new XAttribute("RoundoffAccountId", _headerData.RoundoffAccount.Id),
                new XAttribute("TaxTypeId", _headerData.TaxType.Id),
                new XAttribute("PriceListId", _headerData.PriceList.Id),
                new XAttribute("AgentId", _headerData.Agent.Id),
                new XAttribute("TransporterId", _headerData.Transporter.Id),
                new XAttribute("VoucherTypeId", _headerData.VoucherType.Id),
                new XAttribute("ExecutiveId", _headerData.Executive.Id),
                new XAttribute("DepartmentId", 0),
                new XAttribute("DivisionId", 0),
                new XAttribute("ProjectId", 0),
                new XAttribute("ProfitCentreId", 0),
                new XAttribute("CostCentreId", _headerData.CostCentre.Id),
                new XAttribute("AreaId", 0),
                new XAttribute("BeatId", 0),
                new XAttribute("RouteId", _headerData.TransitBin.Id),
                new XAttribute("OrderVNoId", Convert.ToInt32(_headerData.Inclusive)),
                new XAttribute("MRVNoId", 0),
                new XAttribute("RefBillNo", _headerData.RefBillNo),
                new XAttribute("RefBillDate", _headerData.RefBillDateAsString),
                new XAttribute("LRNo", _headerData.LRNo),
                new XAttribute("LRDate", _headerData.LRDateAsString),
                new XAttribute("Remarks", _headerData.Remarks),
                new XAttribute("CSTAccountId", _headerData.CSTAccount.Id),
                new XAttribute("TaxClassId", _headerData.TaxClass.Id),
                new XAttribute("ServiceTaxAccountId", _headerData.STAccount.Id),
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
                new XAttribute("BinId",_headerData.StorageBin.Id),
                new XAttribute("BRSStatus",string.Empty),
                new XAttribute("BRSClearDate",LoginUserSession._defaultDate));
            headerRows.Add(headerDataRow);
            return headerRows;
        }

        public XElement GetDocumentAttachmentsDataXElement()
        {
            // Returns an empty `VoucherDocuments` element when all three document paths are null
            // or empty. Otherwise it returns exactly one `VoucherDocumentsData` row, with empty
            // strings for any missing path.
            XElement documentRows=new XElement("VoucherDocuments");
            if ((!string.IsNullOrEmpty(_documentAttachmentsData.DocumentPath1))
                    ||(!string.IsNullOrEmpty(_documentAttachmentsData.DocumentPath2))
                    ||(!string.IsNullOrEmpty(_documentAttachmentsData.DocumentPath3)))
            {

                // Each stored path is made relative by cutting off as many leading characters as
                // the application base directory has. For example, a base of `C:\App\` (7
                // characters) turns `C:\App\Docs\a.pdf` into `Docs\a.pdf`.
                string directoryPath = AppDomain.CurrentDomain.BaseDirectory;

                string _Path1 = string.Empty;
                if (!string.IsNullOrEmpty(_documentAttachmentsData.DocumentPath1))
                {
                    // `Remove` cuts by length and does not check that the path actually starts
                    // with the base directory. A path shorter than the base directory makes
                    // `Remove` throw `ArgumentOutOfRangeException`.
                    _Path1 = _documentAttachmentsData.DocumentPath1.Remove(0, directoryPath.Length);
                }

                string _Path2 = string.Empty;
                if (!string.IsNullOrEmpty(_documentAttachmentsData.DocumentPath2))
                {
                    _Path2 = _documentAttachmentsData.DocumentPath2.Remove(0, directoryPath.Length);
                }

                string _Path3 = string.Empty;
                if (!string.IsNullOrEmpty(_documentAttachmentsData.DocumentPath3))
                {
                    _Path3 = _documentAttachmentsData.DocumentPath3.Remove(0, directoryPath.Length);
                }

                // The three `DocumentPhoto` attributes are always empty strings; only the trimmed
                // paths carry data.
                XElement documentRow = new XElement("VoucherDocumentsData",
                               new XAttribute("MenuItemId", _menuItemId),
                               new XAttribute("TransId", _transId),
                               new XAttribute("DocumentPath1", _Path1),
                               new XAttribute("DocumentPhoto1", ""),
                               new XAttribute("DocumentPath2", _Path2),
                               new XAttribute("DocumentPhoto2", ""),
                               new XAttribute("DocumentPath3", _Path3),
                               new XAttribute("DocumentPhoto3", ""));
                documentRows.Add(documentRow);
            }
            return documentRows;
        }

        public XElement GetHeaderDataXElementForRSHO()
        {
            // Same header layout as `GetHeaderDataXElement`, with three differences. `TaxTypeId`
            // carries `_headerData.ToBranch.Id`, and `CostCentreId` and `BEDAccountId` are fixed
            // at 0. A change to the shared attribute list has to be made in both builders.
            XElement headerRows = new XElement("Header");
            XElement headerDataRow = new XElement("HeaderData",
                    new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("Date", _headerData.DateAsString),
                new XAttribute("DueDate", _headerData.DueDateAsString),
                new XAttribute("BranchId", _headerData.Branch.Id),
                new XAttribute("LocationId", _headerData.Location.Id),
                new XAttribute("WarehouseId", 0),
                new XAttribute("AccountId", _headerData.Party.Id),
                new XAttribute("ContraAccountId", _headerData.ContraAccount.Id),
                new XAttribute("VATAccountId", _headerData.VATAccount.Id),
                new XAttribute("RoundoffAccountId", _headerData.RoundoffAccount.Id),
                new XAttribute("TaxTypeId", _headerData.ToBranch.Id),
                new XAttribute("PriceListId", _headerData.PriceList.Id),
                new XAttribute("AgentId", _headerData.Agent.Id),
                new XAttribute("TransporterId", _headerData.Transporter.Id),
                new XAttribute("VoucherTypeId", _headerData.VoucherType.Id),
                new XAttribute("ExecutiveId", _headerData.Executive.Id),
                new XAttribute("DepartmentId", 0),
                new XAttribute("DivisionId", 0),
                new XAttribute("ProjectId", 0),
                new XAttribute("ProfitCentreId", 0),
                new XAttribute("CostCentreId", 0),
                new XAttribute("AreaId", 0),
                new XAttribute("BeatId", 0),
                new XAttribute("RouteId", _headerData.TransitBin.Id),
                new XAttribute("OrderVNoId", Convert.ToInt32(_headerData.Inclusive)),
                new XAttribute("MRVNoId", 0),
                new XAttribute("RefBillNo", _headerData.RefBillNo),
                new XAttribute("RefBillDate", _headerData.RefBillDateAsString),
                new XAttribute("LRNo", _headerData.LRNo),
                new XAttribute("LRDate", _headerData.LRDateAsString),
                new XAttribute("Remarks", _headerData.Remarks),
                new XAttribute("CSTAccountId", _headerData.CSTAccount.Id),
                new XAttribute("TaxClassId", _headerData.TaxClass.Id),
                new XAttribute("ServiceTaxAccountId", _headerData.STAccount.Id),
                new XAttribute("BEDAccountId", 0),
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
            headerRows.Add(headerDataRow);
            return headerRows;
        }
    }
}
